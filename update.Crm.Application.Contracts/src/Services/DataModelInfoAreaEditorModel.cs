/*
 * Bundles an info area id, a count of texts and an array of field editor models.
 */
namespace update.Crm.Contracts.Services
{
  public class DataModelInfoAreaEditorModel
  {
    public string InfoAreaId { get; set; }
    public int NumberOfTexts { get; set; }
    public DataModelFieldEditorModel[] Fields { get; set; }
  }
}
