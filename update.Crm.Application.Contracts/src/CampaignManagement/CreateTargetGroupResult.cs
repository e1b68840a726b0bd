/*
 * Reply to creating a target group: the record Uid, whether it was Assigned, the precondition
 * flags, and the execution type as a string.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class CreateTargetGroupResult
    {
        #region Properties

        public RecordUid Uid { get; set; }
        public bool Assigned { get; set; }

        public CreateTargetGroupPreconditionsInfo PreconditionsInfo { get; set; }
        #endregion

        #region DataMembers
        public string ExecutionType { get; set; }
        #endregion
    }
}
