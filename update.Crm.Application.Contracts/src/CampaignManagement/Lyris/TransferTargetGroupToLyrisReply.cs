namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of a transfer Target Group to Lyris request.
  /// </summary>
  public class TransferTargetGroupToLyrisReply
  {
    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public TransferTargetGroupToLyrisResult Result { get; set; }

    /// <summary>
    /// Gets or sets the errors.
    /// </summary>
    /// <value>
    /// The errors.
    /// </value>
    public LyrisTransferContactError[] Errors { get; set; }

    /// <summary>
    /// Gets or sets the successfully transferred.
    /// </summary>
    /// <value>
    /// The successfully transferred.
    /// </value>
    public int SuccessfullyTransferred { get; set; }

    /// <summary>
    /// Gets or sets the not transferred.
    /// </summary>
    /// <value>
    /// The not transferred.
    /// </value>
    public int NotTransferred { get; set; }

    /// <summary>
    /// Gets or sets the total entities.
    /// </summary>
    /// <value>
    /// The total entities.
    /// </value>
    public int TotalEntities { get; set; }

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>
    /// The error message.
    /// </value>
    public string ErrorMessage { get; set; }
  }
}
