/*
 * Reply to a message update, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisUpdateMessageResponse : LyrisResponseBase
  {
  }
}
