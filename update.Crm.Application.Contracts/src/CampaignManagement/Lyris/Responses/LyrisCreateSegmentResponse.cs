/*
 * Reply carrying the id and name of the created segment.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisCreateSegmentResponse : LyrisResponseBase
  {
    public string SegmentId { get; set; }

    public string SegmentName { get; set; }
  }
}
