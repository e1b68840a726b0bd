using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Choices for reading utilization items and how their rows are sorted.
  /// </summary>
  public class ReadUtilizationItemOptions
  {
    public bool ReadTicketUid { get; set; }
    /// <summary>
    /// Unused in query, used in query preparation to get the month qp result with the correct options
    /// </summary>
    public Dictionary<string, ReadUtilizationItemRootTicketOptions> ReadTicketUidOptions {get; set; }
    public string[] ParentInfoAreaIds { get; set; }
    public string TableCaptionPostfix { get; set; }
    public FieldUid[] SortFields { get; set; }
  }
}
