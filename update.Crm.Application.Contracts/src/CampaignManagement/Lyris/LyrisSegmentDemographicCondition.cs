namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// One demographic-equals-value rule used to build a segment.
  /// </summary>
  public class LyrisSegmentDemographicCondition
  {
    /// <summary>
    /// Demographic's unique id.
    /// </summary>
    public string DemographicId { get; set; }
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public string Value { get; set; }
  }
}
