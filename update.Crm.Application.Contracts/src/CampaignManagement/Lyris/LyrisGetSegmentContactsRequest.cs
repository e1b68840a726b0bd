/*
 * Identifies the segment, within its mailing list, whose contacts are to be fetched.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public class LyrisGetSegmentContactsRequest
  {
    public string MailingListId { get; set; }
    public string SegmentId { get; set; }
  }
}
