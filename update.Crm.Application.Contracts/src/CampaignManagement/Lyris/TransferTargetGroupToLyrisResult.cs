namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of Target Group transfer to Lyris.
  /// </summary>
  public enum TransferTargetGroupToLyrisResult
  {
    /// <summary>
    /// Target Group transferred successfully.
    /// </summary>
    Success,

    /// <summary>
    /// Target Group has been partially transferred (there were some contacts which could not be
    /// transferred).
    /// </summary>
    PartiallyTransferred,

    /// <summary>
    /// Target Group could not be transferred at all.
    /// </summary>
    NotTransferred,

    /// <summary>
    /// Errors during retrieving demographics.
    /// </summary>
    ErrorDuringRetrievingDemographics
  }
}
