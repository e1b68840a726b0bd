namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
  /// <summary>
  /// Specifies possible activity execution states.
  /// </summary>
  public enum ActivityExecutionState
  {
    /// <summary>
    /// No target group generation or execution in progress.
    /// </summary>
    Idle,

    /// <summary>
    /// Target group is being generated.
    /// </summary>
    PendingTargetGroupCreation,

    /// <summary>
    /// Activity is being executed.
    /// </summary>
    PendingActivityExecution,
  }
}
