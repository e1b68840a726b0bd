/*
 * Describes a change to one info area: the operation to apply to it and a list of per-field update
 * requests, each carrying its own operation.
 */
using System.Collections.Generic;
using system = System;

namespace update.Crm.Contracts.Services
{
  public class DataModelInfoAreaUpdateRequest
  {
    public string InfoAreaId { get; set; }
    public update.Crm.Core.Contracts.DataModel.UpdateOperation Operation { get; set; }
    public IList<DataModelFieldUpdateRequest> Fields { get; set; }
  }
}
