namespace update.Crm.Contracts.Services
{

  /// <summary>
  /// Represents the ReadTableCaptionsLinkName request option class.
  /// </summary>
  public class ReadTableCaptionsLinkName : ReadTableCaptionsBase
  {
    /// <summary>
    /// Record the named link starts from.
    /// </summary>
    public RecordUid LinkUid { get; set; }

    public string LinkName { get; set; }
  }
}
