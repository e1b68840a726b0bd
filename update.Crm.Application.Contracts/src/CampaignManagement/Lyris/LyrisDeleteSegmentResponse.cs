/*
 * Reply to a segment delete, with only the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

  public class LyrisDeleteSegmentResponse : LyrisResponseBase
  {
  }
}
