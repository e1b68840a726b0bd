/*
 * Reply to segment generation, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisGenerateSegmentResponse : LyrisResponseBase
  {
  }
}
