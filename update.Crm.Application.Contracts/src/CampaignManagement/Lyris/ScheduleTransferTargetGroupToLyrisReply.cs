namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of a schedule transfer Target Group to Lyris request.
  /// </summary>
  public class ScheduleTransferTargetGroupToLyrisReply
  {
    /// <summary>
    /// Gets or sets a value indicating whether this is success.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>
    /// The error message.
    /// </value>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Gets or sets the scheduled to do UID.
    /// </summary>
    /// <value>
    /// The scheduled to do UID.
    /// </value>
    public RecordUid? ScheduledToDoUid { get; set; }
  }
}
