namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object for sending request of a single demographic.
  /// </summary>
  public class LyrisGetSingleDemographicRequest
  {
    /// <summary>
    /// Gets or sets the demographic id.
    /// </summary>
    /// <value>
    /// The demographic id.
    /// </value>
    public string DemographicId { get; set; }

    /// <summary>
    /// Gets or sets the mailing list id.
    /// </summary>
    /// <value>
    /// The mailing list id.
    /// </value>
    public string MailingListId { get; set; }
  }
}
