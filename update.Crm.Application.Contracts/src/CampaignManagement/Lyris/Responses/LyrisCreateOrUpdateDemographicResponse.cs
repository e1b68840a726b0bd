namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  /// <summary>
  /// Object containing the result of the creation or update of a Lyris demographic.
  /// </summary>
  public class LyrisCreateOrUpdateDemographicResponse : LyrisResponseBase
  {
    /// <summary>
    /// Gets or sets the demographic id.
    /// </summary>
    /// <value>
    /// The demographic id.
    /// </value>
    public string DemographicId { get; set; }
  }
}
