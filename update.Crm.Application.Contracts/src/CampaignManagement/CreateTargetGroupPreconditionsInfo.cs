/*
 * Checks for creating a target group, returned in CreateTargetGroupResult.PreconditionsInfo. They
 * cover the activity format, the campaign date range, the query, no earlier creation, a compatible
 * execution type and the edit-until date. ExecutionType is kept outside the flags as plain string
 * data.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class CreateTargetGroupPreconditionsInfo
    {
        #region Properties
        //basic conditions
        public virtual bool ActivityFormatExists { get; set; }
        public virtual bool DateIsBetweenStartAndDatesOfCampaign { get; set; }
        public virtual bool QueryExists { get; set; }
        public virtual bool HasNotBeenCreatedBefore { get; set; }
        public virtual bool ExecutionTypeIsCompatible { get; set; }
        public virtual bool EditTargetGroupUntilDateHasBeenDefined { get; set; }
        #endregion

        #region DataMembers
        public string ExecutionType { get; set; }
        #endregion
    }
}
