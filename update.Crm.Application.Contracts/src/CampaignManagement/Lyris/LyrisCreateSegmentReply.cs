/*
 * Segment creation reply that carries its own Result and ErrorMessage instead of deriving from
 * LyrisOperationBaseReply, plus the segment's id, name and URL.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisCreateSegmentReply
    {
        #region Public properties
        public string SegmentId { get; set; }
        public LyrisCreateSegmentResult Result { get; set; }
        public string ErrorMessage { get; set; }
        public string SegmentName { get; set; }
        public string SegmentUrl { get; set; }
        #endregion
    }
}
