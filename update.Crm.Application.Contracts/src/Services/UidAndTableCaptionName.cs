/*
 * Pairs one record uid with a table caption name and alternative caption names;
 * ReadTableCaptionsRecords holds an array of these.
 */
using update.Lib.Contracts.Web.Json;

namespace update.Crm.Contracts.Services
{
  public class UidAndTableCaptionName
  {
    public RecordUid Uid { get; set; }
    public string TableCaptionName { get; set; }
    public string[] AlternativeTableCaptionNames { get; set; }
  }
}
