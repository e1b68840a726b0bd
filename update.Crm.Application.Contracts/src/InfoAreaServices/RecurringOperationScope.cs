namespace update.Crm.Contracts.InfoAreaServices
{
  /// <summary>
  /// Which occurrences of a recurring item an operation affects.
  /// </summary>
  public enum RecurringOperationScope
  {
    CurrentOnly = 0,

    All = 1,

    StartingWithCurrent = 2,

    // No recurrence handling: the record is deleted as a whole.
    None = -1,

    // Other names the callers use for the scopes above.
    Occurrence = CurrentOnly,
    Inclusive = StartingWithCurrent
  }
}
