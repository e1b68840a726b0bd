/*
 * Reply to a mailing list delete, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisDeleteMailingListResponse : LyrisResponseBase
  {
  }
}
