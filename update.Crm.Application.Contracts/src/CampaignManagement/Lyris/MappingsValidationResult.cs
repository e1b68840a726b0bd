namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the mapping validation result.
  /// </summary>
  public enum MappingsValidationResult
  {
    /// <summary>
    /// Validation succeeded.
    /// </summary>
    Success,

    /// <summary>
    /// Validation failed due to empty mappings.
    /// </summary>
    NotMappedFields,

    /// <summary>
    /// Validation failed due to duplicate mappings.
    /// </summary>
    DuplicateMappings
  }
}
