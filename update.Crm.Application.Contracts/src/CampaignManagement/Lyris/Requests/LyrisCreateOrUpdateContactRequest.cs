namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object representing a Lyris create or update contact request.
  /// </summary>
  public abstract class LyrisCreateOrUpdateContactRequest
  {
    /// <summary>
    /// Gets or sets the mailing list id.
    /// </summary>
    /// <value>
    /// The mailing list id.
    /// </value>
    public string MailingListId { get; set; }

    /// <summary>
    /// Gets or sets the contact.
    /// </summary>
    /// <value>
    /// The contact.
    /// </value>
    public LyrisContact Contact { get; set; }

    /// <summary>
    /// Gets or sets the type of the options update.
    /// </summary>
    /// <value>
    /// The type of the options update.
    /// </value>
    public LyrisMultiSelectDemographicOptionsUpdateType OptionsUpdateType { get; set; }
  }
}
