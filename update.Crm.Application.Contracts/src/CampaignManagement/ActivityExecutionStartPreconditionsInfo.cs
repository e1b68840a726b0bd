/*
 * Flags for starting an execution, returned in ExecuteActivityResult.PreconditionsInfo with one
 * flag per condition. The conditions are: not yet assigned or executed, a target group exists with
 * no creation pending, all selected channels are configured, the current date is within the
 * campaign dates, and both the execution type and the edit-until date are defined.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class ActivityExecutionStartPreconditionsInfo
    {
        #region Properties
        public virtual bool IsNotAlreadyAssignedForExecution { get; set; }
        public virtual bool IsNotAlreadyExecuted { get; set; }

        public virtual bool TargetGroupExists { get; set; }
        public virtual bool AllSelectedChannelsAreProperlyConfigured { get; set; }
        public virtual bool CurrentDateIsBetweenCampaignStartEndDates { get; set; }
        public virtual bool NoTargetGroupCreationPending { get; set; }
        public virtual bool ExecutionTypeHasBeenDefined { get; set; }
        public virtual bool EditTargetGroupUntilDateHasBeenDefined { get; set; }
        #endregion
    }
}
