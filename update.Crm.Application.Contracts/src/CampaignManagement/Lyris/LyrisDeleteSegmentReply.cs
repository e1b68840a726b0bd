/*
 * Adds nothing to LyrisOperationBaseReply; it is a distinct reply type for segment deletion.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisDeleteSegmentReply : LyrisOperationBaseReply
    {
    }
}
