/*
 * Reply holding one demographic, together with the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisGetSingleDemographicResponse : LyrisResponseBase
  {
    public LyrisDemographic Demographic { get; set; }
  }
}
