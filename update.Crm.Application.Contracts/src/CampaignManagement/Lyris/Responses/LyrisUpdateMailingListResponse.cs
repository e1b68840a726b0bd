/*
 * Reply to a mailing list update, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisUpdateMailingListResponse : LyrisResponseBase
  {
  }
}
