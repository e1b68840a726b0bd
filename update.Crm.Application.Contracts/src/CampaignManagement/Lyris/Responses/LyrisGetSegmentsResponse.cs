/*
 * Reply listing the segments of a mailing list, with the shared result fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  using System.Collections.Generic;

  public class LyrisGetSegmentsResponse : LyrisResponseBase
  {
    public IList<LyrisSegment> Segments { get; set; }
  }
}
