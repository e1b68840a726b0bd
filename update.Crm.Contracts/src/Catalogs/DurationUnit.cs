namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 111 - duration units.
  /// </summary>
  [FixedCatalog(FixedCatalog.DurationUnit)]
  public enum DurationUnit
  {
    /// <summary>
    /// Unit is none or undefined (should not be sent).
    /// </summary>
    None = 0,

    /// <summary>
    /// Unit is seconds.
    /// </summary>
    Second = 1,

    /// <summary>
    /// Unit is minutes.
    /// </summary>
    Minute = 2,

    /// <summary>
    /// Unit is hours.
    /// </summary>
    Hour = 3,

    /// <summary>
    /// Unit is days.
    /// </summary>
    Day = 4,
    Seconds = Second,
    Minutes = Minute,
    Hours = Hour,
    Days = Day,
  }
}
