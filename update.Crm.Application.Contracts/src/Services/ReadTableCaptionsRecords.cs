/*
 * Table caption read request that lists each record to read together with its own caption names.
 */
using update.Lib.Contracts.Web.Json;

namespace update.Crm.Contracts.Services {

  public class ReadTableCaptionsRecords: ReadTableCaptionsBase {
    public UidAndTableCaptionName[] Records { get; set; }
  }

}
