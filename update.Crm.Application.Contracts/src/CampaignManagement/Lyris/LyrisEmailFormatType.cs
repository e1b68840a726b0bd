namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Contains email format types used by Lyris
  /// </summary>
  public enum LyrisEmailFormatType
  {
    /// <summary>
    /// None.
    /// </summary>
    None,

    /// <summary>
    /// HTML.
    /// </summary>
    Html,

    /// <summary>
    /// Text.
    /// </summary>
    Text
  }
}
