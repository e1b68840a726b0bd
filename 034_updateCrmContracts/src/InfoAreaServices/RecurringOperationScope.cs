namespace update.Crm.Contracts.InfoAreaServices
{
  /// <summary>
  /// Which occurrences of a recurring item an operation affects.
  /// </summary>
  public enum RecurringOperationScope
  {
    CurrentOnly = 0,

    All = 1,

    StartingWithCurrent = 2
  }
}
