namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Define the Contact State values to use for the contact state on Activities.
  /// </summary>
  [FixedCatalog(FixedCatalog.ContactState)]
  public enum ContactState
  {
    /// <summary>
    /// Contact state is invalid (this value should not be used).
    /// </summary>
    Invalid = -1,

    /// <summary>
    /// The contact is scheduled.
    /// </summary>
    Scheduled = 0,

    /// <summary>
    /// The contact was done/completed and is now in the past.
    /// </summary>
    Done = 1,

    /// <summary>
    /// The contact was missed and is now in the past.
    /// </summary>
    Missed = 2
  }
}
