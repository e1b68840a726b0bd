namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  /// <summary>
  /// Demographics returned for the requested mailing list and retrieval type.
  /// </summary>
  public class LyrisGetDemographicsResponse : LyrisResponseBase
  {
    /// <summary>
    /// Gets or sets the demographics.
    /// </summary>
    /// <value>
    /// The demographics.
    /// </value>
    public virtual LyrisDemographic[] Demographics { get; set; }
  }
}
