namespace update.Crm.Contracts
{
  /// <summary>
  /// Provides application settings from <see cref="ICrmApplication"/>
  /// </summary>
  public interface ICrmApplicationSettings
  {
    /// <summary>
    /// Gets the mail server.
    /// </summary>
    /// <value>
    /// The mail server.
    /// </value>
    string MailServer { get; }

    /// <summary>
    /// Gets the value of support email address.
    /// </summary>
    string SupportEmailAddress { get; }
  }
}
