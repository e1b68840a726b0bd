/*
 * Reply to resetting an activity execution: the record Uid, whether the reset was Done, and the
 * reset preconditions.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class ResetActivityResult
    {
        #region Properties

        public RecordUid Uid { get; set; }
        public bool Done { get; set; }

        public ActivityExecutionResetPreconditionsInfo PreconditionsInfo { get; set; }
        #endregion
    }
}
