namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
  /// <summary>
  /// Specifies possible sates of target group edit.
  /// </summary>
  public enum EditTargetGroupState
  {
    /// <summary>
    /// Target group can be edited.
    /// </summary>
    TargetGroupCanBeEdited,

    /// <summary>
    /// Target group edit deadline has expired.
    /// </summary>
    TargetGroupEditDeadlineHasExpired,
  }
}
