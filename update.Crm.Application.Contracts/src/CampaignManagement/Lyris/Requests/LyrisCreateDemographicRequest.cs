namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object representing a Lyris demographic creation request.
  /// </summary>
  public class LyrisCreateDemographicRequest
  {
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the type of the demographic.
    /// </summary>
    /// <value>
    /// The type of the demographic.
    /// </value>
    public LyrisDemographicType DemographicType { get; set; }

    /// <summary>
    /// Gets or sets the options.
    /// </summary>
    /// <value>
    /// The options.
    /// </value>
    public string[] Options { get; set; }

    /// <summary>Gets or sets the mailingListId.
    /// <value>
    /// The mailingListId.
    /// </value>
    public string MailingListId { get; set; }

    /// <summary>Gets or sets a value indicating whether [enabled].</summary>
    /// <value>
    ///   <c>true</c> if [enabled]; otherwise, <c>false</c>.
    /// </value>
    public bool Enabled { get; set; }
  }
}
