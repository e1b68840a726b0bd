namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of the segment creation attempt on Lyris.
  /// </summary>
  public enum LyrisCreateSegmentResult
  {
    /// <summary>
    /// Segment has been created successfully.
    /// </summary>
    Success,

    /// <summary>
    /// Couldn't create Lyris segment.
    /// </summary>
    CouldNotCreateSegment,

    /// <summary>
    /// Activity execution demographic has not been configured.
    /// </summary>
    ActivityExecutionDemographicIsNotConfigured,

    /// <summary>
    /// Could not retrieve activity execution demographic.
    /// </summary>
    CouldNotRetrieveActivityExecutionDemographic,

    /// <summary>
    /// Activity execution demographic is not multi select list.
    /// </summary>
    ActivityExecutionDemographicNotMultiSelectList,

    /// <summary>
    /// Could not update activity execution demographic.
    /// </summary>
    CouldNotUpdateActivityExecutionDemographic
  }
}
