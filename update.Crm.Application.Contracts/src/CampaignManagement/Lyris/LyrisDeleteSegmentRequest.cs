/*
 * Identifies the segment to delete and the mailing list holding it.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public class LyrisDeleteSegmentRequest
  {
    public string MailingListId { get; set; }
    public string SegmentId { get; set; }
  }
}
