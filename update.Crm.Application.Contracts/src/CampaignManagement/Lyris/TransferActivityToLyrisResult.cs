namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Specifies the result of the activity transfer to Lyris.
  /// </summary>
  public enum TransferActivityToLyrisResult
  {
    /// <summary>
    /// Everything went OK.
    /// </summary>
    Success,

    /// <summary>
    /// Lyris message could not be created.
    /// </summary>
    MessageCreationError,

    /// <summary>
    /// There is no mailing list linked to the activity.
    /// </summary>
    NoMailingListAttached
  }
}
