namespace update.Crm.Events
{
  /// <summary>
  /// Arguments provided for the <see cref="EventHandlers.CrmSessionCreated"/> event.
  /// </summary>
  public class CrmSessionCreatedEventArgs : System.EventArgs
  {
    /// <summary>
    /// Gets the session instance for which the event occured.
    /// </summary>
    public update.Crm.Contracts.ICrmSession Session { get; set; }
  }
}
