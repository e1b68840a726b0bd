/*
 * Reply for a segment lookup: a result value and the LyrisSegment that was found.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisGetSegmentReply
    {
        #region Public properties
        public LyrisGetSegmentResult Result { get; set; }
        public LyrisSegment Segment { get; set; }
        #endregion
    }
}
