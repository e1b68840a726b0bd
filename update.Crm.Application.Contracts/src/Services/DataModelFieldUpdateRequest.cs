/*
 * Describes one change to a field, addressed by integer id: the operation to apply and a localized
 * label.
 */
using system = System;

namespace update.Crm.Contracts.Services
{
  public class DataModelFieldUpdateRequest
  {
    public int FieldId { get; set; }
    public update.Crm.Core.Contracts.DataModel.UpdateOperation Operation { get; set; }
    public LocalizedTexts Label { get; set; }
  }
}
