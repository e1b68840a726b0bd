/*
 * Requests the segments of the mailing list with this id.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisGetSegmentsRequest
  {
    public string MailingListId { get; set; }
  }
}
