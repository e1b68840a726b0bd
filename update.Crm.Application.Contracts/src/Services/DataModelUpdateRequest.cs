/*
 * Top of the update request tree: a list of info area requests, each holding its own field
 * requests.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
  public class DataModelUpdateRequest
  {
    public IList<DataModelInfoAreaUpdateRequest> InfoAreas { get; set; }
  }
}
