namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the save and enable mappings attempt result.
  /// </summary>
  public enum SaveAndEnableMappingsResult
  {
    /// <summary>
    /// Operation succeeded.
    /// </summary>
    Success,

    /// <summary>
    /// Demographics could not be enabled.
    /// </summary>
    CouldNotEnableDemographics,
    DemographicsEnableFailed = CouldNotEnableDemographics,

    /// <summary>
    /// Validation failed, so nothing has been saved.
    /// </summary>
    ValidationFails,
    ValidationOfMappingsFailed = ValidationFails
  }
}
