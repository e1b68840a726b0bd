/*
 * Reply to starting an activity execution. It has the same shape as CreateTargetGroupResult but
 * holds ActivityExecutionStartPreconditionsInfo as its precondition flags.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class ExecuteActivityResult
    {
        #region Properties
        public RecordUid Uid { get; set; }
        public bool Assigned { get; set; }

        public ActivityExecutionStartPreconditionsInfo PreconditionsInfo { get; set; }
        #endregion

        #region DataMembers
        public string ExecutionType  { get; set; }
        #endregion
    }
}
