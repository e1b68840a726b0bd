namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Specifies how to get demographics from Lyris.
  /// </summary>
  public enum LyrisGetDemographicsType
  {
    /// <summary>
    /// Retrieves all the information of the demographics, including disabled ones.
    /// </summary>
    AllWithoutDetails,

    /// <summary>
    /// Retrieves all the information of enabled demographics.
    /// </summary>
    OnlyEnabledWithoutDetails,

    /// <summary>
    /// Retrieves all the information of enabled demographics including details.
    /// </summary>
    OnlyEnabledWithDetails,
  }
}
