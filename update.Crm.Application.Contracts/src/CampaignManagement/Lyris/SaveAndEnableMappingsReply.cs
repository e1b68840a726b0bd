namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of a save and enable mappings attempt
  /// </summary>
  public class SaveAndEnableMappingsReply
  {
    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public SaveAndEnableMappingsResult Result { get; set; }

    /// <summary>
    /// Gets or sets the validation result info.
    /// </summary>
    /// <value>
    /// The validation result info.
    /// </value>
    public MappingsValidationResultInfo ValidationResultInfo { get; set; }

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>
    /// The error message.
    /// </value>
    public string ErrorMessage { get; set; }
  }
}
