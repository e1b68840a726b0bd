namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
  /// <summary>
  /// Represents documentation save attempt result.
  /// </summary>
  public enum SaveDocumentationResult
  {
    /// <summary>
    /// Everything is Ok.
    /// </summary>
    Done,

    /// <summary>
    /// Format name is empty.
    /// </summary>
    FormatNameEmpty,

    /// <summary>
    /// Default values have not been provided for the selected format.
    /// </summary>
    NoDefaultValues,
  }
}
