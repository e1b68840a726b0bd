/*
 * Chunk reply whose constructor sets MaxChunkSize to int.MaxValue after the base constructor runs,
 * so this value wins.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class TransferTargetGroupToLyrisWithSegmentReply : ChunkTransferTargetGroupToLyrisReply
    {
        public TransferTargetGroupToLyrisWithSegmentReply() : base()
        {
            // a very big chunk size
            this.MaxChunkSize = int.MaxValue;
        }
    }
}
