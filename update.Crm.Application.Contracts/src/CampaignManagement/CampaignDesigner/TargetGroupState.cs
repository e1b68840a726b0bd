namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
  /// <summary>
  /// Represents target group states.
  /// </summary>
  public enum TargetGroupState
  {
    /// <summary>
    /// Target group is in place and ready for activity execution.
    /// </summary>
    ReadyForExecution,

    /// <summary>
    /// Target group generation is pending.
    /// </summary>
    CreationPending,

    /// <summary>
    /// Target group is not ready for execution.
    /// </summary>
    // This state appears when there is no current Execution
    NotReadyForExecution,
  }
}
