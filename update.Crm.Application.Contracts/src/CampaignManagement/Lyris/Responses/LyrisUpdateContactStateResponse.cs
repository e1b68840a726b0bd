/*
 * Reply to a contact state change, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisUpdateContactStateResponse : LyrisResponseBase
  {
  }
}
