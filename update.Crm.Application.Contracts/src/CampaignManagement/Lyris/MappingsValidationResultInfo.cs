namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Contains the result of the validation as well as the mappings which are empty or duplicated
  /// </summary>
  public class MappingsValidationResultInfo
  {
    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public MappingsValidationResult Result { get; set; }

    /// <summary>
    /// Gets or sets the empty mappings.
    /// </summary>
    /// <value>
    /// The empty mappings.
    /// </value>
    public LyrisDemographicMapping[] EmptyMappings { get; set; }

    /// <summary>
    /// Gets or sets the duplicate mappings.
    /// </summary>
    /// <value>
    /// The duplicate mappings.
    /// </value>
    public LyrisDemographicMapping[] DuplicateMappings { get; set; }
  }
}
