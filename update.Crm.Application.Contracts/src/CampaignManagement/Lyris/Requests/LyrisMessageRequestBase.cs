namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Base class for Lyris message creation and update objects.
  /// </summary>
  public abstract class LyrisMessageRequestBase
  {
    /// <summary>
    /// Gets or sets the subject.
    /// </summary>
    /// <value>
    /// The subject.
    /// </value>
    public string Subject { get; set; }

    /// <summary>
    /// Gets or sets the email from.
    /// </summary>
    /// <value>
    /// The email from.
    /// </value>
    public string EmailFrom { get; set; }

    /// <summary>
    /// Gets or sets the name from.
    /// </summary>
    /// <value>
    /// The name from.
    /// </value>
    public string NameFrom { get; set; }

    /// <summary>
    /// Gets or sets the format of the message.
    /// </summary>
    /// <value>
    /// The format of the message.
    /// </value>
    public string MessageFormat { get; set; }

    /// <summary>
    /// Gets or sets the message HTML.
    /// </summary>
    /// <value>
    /// The message HTML.
    /// </value>
    public string MessageHtml { get; set; }

    /// <summary>
    /// Gets or sets the message text.
    /// </summary>
    /// <value>
    /// The message text.
    /// </value>
    public string MessageText { get; set; }

    /// <summary>
    /// Gets or sets the lyris mailing list id.
    /// </summary>
    /// <value>
    /// The lyris mailing list id.
    /// </value>
    public string MailingListId { get; set; }
  }
}
