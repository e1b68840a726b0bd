/*
 * Names the mailing list to delete by its id.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisDeleteMailingListRequest
  {
    public string MailingListId { get; set; }
  }
}
