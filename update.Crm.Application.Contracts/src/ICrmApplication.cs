namespace update.Crm.Contracts
{
  using update.Lib.Contracts;

  /// <summary>
  /// Provides access to Crm application's methods <br />
  /// Inherits from <see cref="IApplication"/> 
  /// </summary>
  public interface ICrmApplication : IApplication
  {
    /// <summary>
    /// Gets Crm application settings.
    /// </summary>
    /// <value>
    /// The Crm application settings.
    /// </value>
    ICrmApplicationSettings Settings { get; }

    /// <summary>
    /// Refreshes this instance.
    /// </summary>
    void Refresh();
  }
}
