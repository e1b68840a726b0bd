namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Provides a set of informations about an activity and its attached target group
  /// which is useful to decide whether a target group can be transferred to Lyris or not.
  /// </summary>
  public class TransferTargetGroupToLyrisOverview
  {
    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    /// <value>
    /// The status.
    /// </value>
    public TransferTargetGroupToLyrisPreconditionStatus Status { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [segment has been created].
    /// </summary>
    /// <value>
    /// <c>true</c> if [segment has been created]; otherwise, <c>false</c>.
    /// </value>
    public bool SegmentHasBeenCreated { get; set; }

    /// <summary>
    /// Gets or sets the target group entities to be transferred.
    /// </summary>
    /// <value>
    /// The target group entities to be transferred.
    /// </value>
    public int TargetGroupEntitiesToBeTransferred { get; set; }
  }
}
