namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object representing a Lyris message creation request.
  /// </summary>
  public class LyrisUpdateMessageRequest : LyrisMessageRequestBase
  {
    /// <summary>
    /// Gets or sets the message id.
    /// </summary>
    /// <value>
    /// The message id.
    /// </value>
    public string MessageId { get; set; }
  }
}
