namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object representing a Lyris get demographics request.
  /// </summary>
  public class LyrisGetDemographicsRequest
  {
    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public LyrisGetDemographicsType Type { get; set; }

    /// <summary>
    /// Gets or sets the mailing list id.
    /// </summary>
    /// <value>
    /// The mailing list id.
    /// </value>
    public string MailingListId { get; set; }
  }
}
