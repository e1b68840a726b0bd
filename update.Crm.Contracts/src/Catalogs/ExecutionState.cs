namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 3208 - UExecution states.
  /// </summary>
  [FixedCatalog(FixedCatalog.ExecutionState)]
  public enum ExecutionState
  {
    /// <summary>
    /// Execution state is undefined (should not be sent).
    /// </summary>
    None = 0,

    /// <summary>
    /// Execution state is active, i.e. waiting to be executed.
    /// </summary>
    Open = 1,

    /// <summary>
    /// Execution has been completed.
    /// </summary>
    Done = 2,

    /// <summary>
    /// Execution has competed with warning.
    /// </summary>
    Warning = 3,

    /// <summary>
    /// Execution has failed.
    /// </summary>
    Error = 4,

    /// <summary>
    /// Execution has been canceled.
    /// </summary>
    Canceled = 5
  }
}
