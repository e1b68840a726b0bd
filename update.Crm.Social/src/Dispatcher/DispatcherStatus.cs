namespace update.Crm.Social.Dispatcher
{
  /// <summary>
  /// Status codes of a dispatcher response.
  /// </summary>
  public static class DispatcherStatus
  {
    public const int Ok = DispatcherResponse.StatusSuccess;
  }
}
