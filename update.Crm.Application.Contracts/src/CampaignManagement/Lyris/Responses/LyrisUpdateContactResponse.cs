namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  /// <summary>
  /// Email the contact has after the update, which may differ from CurrentEmail.
  /// </summary>
  public class LyrisUpdateContactResponse : LyrisResponseBase
  {
    /// <summary>
    /// Gets or sets the email.
    /// </summary>
    /// <value>
    /// The email.
    /// </value>
    public string Email { get; set; }
  }
}
