/*
 * Asks Lyris to generate a segment of a mailing list, and gives an email address for the
 * notification.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisGenerateSegmentRequest
  {
    public string SegmentId { get; set; }

    public string MailingListId { get; set; }

    public string NotificationEmail { get; set; }
  }
}
