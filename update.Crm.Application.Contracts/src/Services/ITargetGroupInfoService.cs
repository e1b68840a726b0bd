/*
 * Contract for checking a campaign execution's target group: its state, creation preconditions and
 * permission, readiness, and a size estimate. Most members take the execution as an
 * IBusinessObject. GetSizeOfTargetGroup takes an activity uid instead, and one
 * TargetGroupCreationIsPermitted overload takes precomputed preconditions info.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface ITargetGroupInfoService {
        bool EditTargetGroupUntilDateHasBeenSet(IBusinessObject execution);
        
        bool TargetGroupHasNotBeenCreated(IBusinessObject execution);

        bool ExecutionHasLinkedTargetGroupQuery(IBusinessObject execution);

        bool IsTargetGroupCreationPending(IBusinessObject execution);

        TargetGroupState GetTargetGroupState(IBusinessObject execution);

        EditTargetGroupState GetEditTargetGroupState(IBusinessObject activityExecution);

        /// <summary>
        /// Accepts the info returned by GetTargetGroupCreationPreconditionsInfo, so a caller can
        /// fetch preconditions once and then check permission without passing the execution again.
        /// </summary>
        bool TargetGroupCreationIsPermitted(
            CreateTargetGroupPreconditionsInfo targetGroupPreconditionsInfo);

        bool TargetGroupCreationIsPermitted(IBusinessObject execution);

        bool TargetGroupIsReadyForExecution(IBusinessObject activityExecution);

        CreateTargetGroupPreconditionsInfo GetTargetGroupCreationPreconditionsInfo(IBusinessObject execution);

        /// <summary>
        /// Generates an estimate of the size of the target group.
        /// </summary>
        /// <param name="activityUid">
        /// </param>
        /// <returns>
        /// The <see cref="Int32"/>.
        /// </returns>
        int GetSizeOfTargetGroup(RecordUid activityUid);

        bool ExecutionTypeIsCompatibleWithCreateTargetGroupProcess(
            IBusinessObject execution);
    }
}
