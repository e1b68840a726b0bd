namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of a Lyris message creation request.
  /// </summary>
  public class TransferActivityToLyrisReply
  {
    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    public TransferActivityToLyrisResult Result { get; set; }

    /// <summary>
    /// Gets or sets the lyris message id.
    /// </summary>
    public string LyrisMessageId { get; set; }

    /// <summary>
    /// Gets or sets the lyris mailing list id.
    /// </summary>
    public string LyrisMailingListId { get; set; }

    /// <summary>
    /// Gets or sets the lyris message URL.
    /// </summary>
    public string LyrisMessageUrl { get; set; }

    /// <summary>
    /// Gets or sets the lyris mailing list URL.
    /// </summary>
    public string LyrisMailingListUrl { get; set; }

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    public string ErrorMessage { get; set; }
  }
}
