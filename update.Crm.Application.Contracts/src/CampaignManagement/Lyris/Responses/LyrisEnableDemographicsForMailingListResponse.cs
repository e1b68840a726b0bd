/*
 * Reply to enabling demographics, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisEnableDemographicsForMailingListResponse : LyrisResponseBase
  {
  }
}
