/*
 * Pairs one field identifier with its localized label for a data model editor.
 */
namespace update.Crm.Contracts.Services
{
  public class DataModelFieldEditorModel
  {
    public update.Crm.Contracts.FieldUid Field { get; set; }
    public LocalizedTexts Label { get; set; }
  }
}
