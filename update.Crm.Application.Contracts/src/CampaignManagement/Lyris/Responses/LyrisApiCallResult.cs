namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  /// <summary>
  /// Represents the result of a Lyris API call.
  /// </summary>
  public enum LyrisApiCallResult
  {
    /// <summary>
    /// The call completed as requested.
    /// </summary>
    Success,
    /// <summary>
    /// A create failed because the contact already exists.
    /// </summary>
    ContactExists,
    Error
  }
}
