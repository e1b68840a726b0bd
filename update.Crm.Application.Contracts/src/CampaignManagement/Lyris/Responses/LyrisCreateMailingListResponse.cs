/*
 * Reply carrying the id of the newly created mailing list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisCreateMailingListResponse : LyrisResponseBase
  {
    public string MailingListId { get; set; }
  }
}
