/*
 * Extends TransferTargetGroupToLyrisReply with chunk data: the number of entities in this chunk,
 * the maximum chunk size, and the outcome of segment generation.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class ChunkTransferTargetGroupToLyrisReply : TransferTargetGroupToLyrisReply
    {
        public int EntitiesInChunk { get; set; }
        public int MaxChunkSize { get; set; }
        public bool SegmentGenerationTriggered { get; set; }
        public string SegmentGenerationErrorMessage { get; set; }
    }
}
