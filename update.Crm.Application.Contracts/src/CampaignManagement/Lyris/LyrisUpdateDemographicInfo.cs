namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using update.Crm.Contracts.CampaignManagement.Lyris.Requests;

  /// <summary>
  /// Represents a LyrisDemographic that has a LyrisDemographicMapping as additional information
  /// </summary>
  public class LyrisUpdateDemographicInfo : LyrisDemographic
  {
    /// <summary>
    /// Gets or sets the mapping.
    /// </summary>
    /// <value>
    /// The mapping.
    /// </value>
    public LyrisDemographicMapping Mapping { get; set; }

    /// <summary>
    /// Gets or sets the type of the options update.
    /// </summary>
    /// <value>
    /// The type of the options update.
    /// </value>
    public LyrisMultiSelectDemographicOptionsUpdateType OptionsUpdateType { get; set; }
  }
}
