namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 3209 - execution types.
  /// </summary>
  [FixedCatalog(FixedCatalog.ExecutionType)]
  public enum ExecutionType
  {
    /// <summary>
    /// Execution type is undefined (should not be sent).
    /// </summary>
    Empty = 0,

    /// <summary>
    /// Execution is a workflow.
    /// </summary>
    Workflow = 1,

    /// <summary>
    /// Execution is a trigger.
    /// </summary>
    Trigger = 2,
    JobFolder = 3,
    TriggerPostponed = 4,
  }
}
