namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Changes the state of one contact, identified by email, within a mailing list.
  /// </summary>
  public class LyrisUpdateContactStateRequest
  {
    public string ContactEmail { get; set; }

    public LyrisContactState LyrisContactState { get; set; }

    /// <summary>
    /// Gets or sets the mailing list id.
    /// </summary>
    /// <value>
    /// The mailing list id.
    /// </value>
    public string MailingListId { get; set; }
  }
}
