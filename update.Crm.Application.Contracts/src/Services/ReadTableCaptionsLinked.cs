namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Represents the ReadTableCaptionsLinked request option class.
  /// </summary>
  public class ReadTableCaptionsLinked : ReadTableCaptionsBase
  {
    /// <summary>
    /// Record whose linked records get captions.
    /// </summary>
    public RecordUid Uid { get; set; }

    public string LinkName { get; set; }

  }
}
