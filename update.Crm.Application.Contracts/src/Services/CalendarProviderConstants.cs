namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Contains constants for calendar providers.
  /// </summary>
  public static class CalendarProviderConstants
  {
    /// <summary>
    /// Provider prefix
    /// </summary>
    public const string BusinessObjectProviderPrefix = "CalendarProviders/InfoAreaId/";
  }
}
