/*
 * Reply to aborting an activity execution: the record Uid, whether the abort was Done, and the
 * abort precondition flags.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class AbortActivityResult
    {
        #region Properties

        public RecordUid Uid { get; set; }
        public bool Done { get; set; }

        public ActivityExecutionAbortPreconditionsInfo PreconditionsInfo { get; set; }
        #endregion
    }
}
