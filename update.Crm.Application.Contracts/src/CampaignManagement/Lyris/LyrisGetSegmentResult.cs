namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of the segment retrieval attempt from Lyris.
  /// </summary>
  public enum LyrisGetSegmentResult
  {
    /// <summary>
    /// Segment retrieved successfully.
    /// </summary>
    Success,

    /// <summary>
    /// An error occurred while retrieving segments.
    /// </summary>
    ErrorDuringRetrievingSegments,

    /// <summary>
    /// Segment doesn't exist in Lyris.
    /// </summary>
    SegmentNotFound,

    /// <summary>
    /// Segment is not attached to the current activity.
    /// </summary>
    NoSegmentAttachedToActivity
  }
}
