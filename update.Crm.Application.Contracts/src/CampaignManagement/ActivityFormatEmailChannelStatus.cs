namespace update.Crm.Contracts.CampaignManagement
{
  /// <summary>
  /// Specifies whether email format has been sent to Lyris yet or not.
  /// </summary>
  public enum ActivityFormatEmailChannelStatus
  {
    /// <summary>
    /// The email activity format hasn't been sent to Lyris yet.
    /// </summary>
    Inactive,

    /// <summary>
    /// The email activity format has been sent to Lyris and Lyris has been enabled.
    /// </summary>
    ActiveAndLyrisEnabled,

    /// <summary>
    /// The email activity format has been sent to Lyris and Lyris has been disabled.
    /// </summary>
    ActiveAndLyrisDisabled
  }
}
