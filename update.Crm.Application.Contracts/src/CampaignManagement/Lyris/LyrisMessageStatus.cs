namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Possible states of the e-mail message.
  /// </summary>
  public enum LyrisMessageStatus
  {
    /// <summary>
    /// Email message has not been created in Lyris yet.
    /// </summary>
    NotCreated,

    /// <summary>
    /// Email message has been created in Lyris.
    /// </summary>
    Created,

    /// <summary>
    /// Email message has been created in Lyris and assigned to mailing list.
    /// Send out process has been started.
    /// </summary>
    SendOutHasBeenStarted,
  }
}
