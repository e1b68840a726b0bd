namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the fixed CatalogType "Result".
  /// </summary>
  [FixedCatalog(FixedCatalog.Result)]
  public enum ActivityResult
  {
    /// <summary>
    /// Successful.
    /// </summary>
    Successful = 1,

    /// <summary>
    /// Appointment.
    /// </summary>
    Appointment = 2,

    /// <summary>
    /// Not reached.
    /// </summary>
    NotReached = 3,

    /// <summary>
    /// Leave alone.
    /// </summary>
    LeaveAlone = 4,

    /// <summary>
    /// Email sent.
    /// </summary>
    LyrisEmailSent = 5,

    /// <summary>
    /// Email delivered.
    /// </summary>
    LyrisEmailDelivered = 6,

    /// <summary>
    /// Email opened.
    /// </summary>
    LyrisEmailOpened = 7,

    /// <summary>
    /// Email bounced.
    /// </summary>
    LyrisEmailBounced = 8
  }
}
