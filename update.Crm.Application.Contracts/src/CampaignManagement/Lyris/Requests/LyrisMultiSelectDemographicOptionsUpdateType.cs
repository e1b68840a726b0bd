namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Specifies the options update type for multi select demographics.
  /// </summary>
  public enum LyrisMultiSelectDemographicOptionsUpdateType
  {
    /// <summary>
    /// Non multi select update type.
    /// </summary>
    NonMultiSelect,

    /// <summary>
    /// Will add the options to an existing list.
    /// </summary>
    AddOptions,

    /// <summary>
    /// Will remove a set of options from an existing list.
    /// </summary>
    DeleteOptions
  }
}
