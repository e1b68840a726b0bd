/*
 * Reset precondition returned in ResetActivityResult.PreconditionsInfo, reporting whether the
 * activity was already executed.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class ActivityExecutionResetPreconditionsInfo
    {
        #region Properties
        public virtual bool IsAlreadyExecuted { get; set; }
        #endregion
    }
}
