namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Specifies whether a Target Group can be transfered to Lyris.
  /// </summary>
  public enum TransferTargetGroupToLyrisPreconditionStatus
  {
    /// <summary>
    /// Target group can be transferred to Lyris.
    /// </summary>
    CanBeStarted = 0,

    /// <summary>
    /// Related activity does not exist in Lyris yet.
    /// </summary>
    ActivityDoesNotExistInLyris,

    /// <summary>
    /// Target group does not contain any person with email.
    /// </summary>
    NoTargetGroupEligibleToBeTransferred,

    /// <summary>
    /// Transfer has been already started.
    /// </summary>
    AlreadyScheduled,

    /// <summary>
    /// Segment has not been created yet.
    /// </summary>
    SegmentHasNotBeenCreated,
  }
}
