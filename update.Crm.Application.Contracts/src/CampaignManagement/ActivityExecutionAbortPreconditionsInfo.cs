/*
 * Abort precondition returned in AbortActivityResult.PreconditionsInfo, reporting whether the
 * activity is still waiting to run.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class ActivityExecutionAbortPreconditionsInfo
    {
        #region Properties
        public virtual bool ActivityWaitingToBeExecuted { get; set; }
        #endregion
    }
}
