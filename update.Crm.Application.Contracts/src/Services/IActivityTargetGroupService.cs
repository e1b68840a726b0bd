/*
 * Looks up target groups and their entities in both directions. From an activity uid it gives the
 * active entities or their count; from a target group or entity it leads back to the activity, the
 * linked record and descriptive texts.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
    public interface IActivityTargetGroupService
    {
        IEnumerable<IBusinessObject> GetActiveTargetGroupEntities(RecordUid activityUid);
        int CountActiveTargetGroupEntities(RecordUid activityUid);
        string GetTargetGroupUserFriendlyDescription(IBusinessObject activityTargetGroupBusinessObject);
        RecordUid GetActivityRecordUid(IBusinessObject targetGroupEntity);
        IReadOnlyCollection<IBusinessObject> GetLinkedTargetGroups(IBusinessObject businessObject);
        string GetTargetGroupEntityInfoAreaId(IBusinessObject activityTargetGroupBusinessObject);
        /// <summary>
        /// The two GetActivity overloads take either the target group object or its uid, both
        /// accept field ids to read, and both return the concrete Activity type rather than
        /// IBusinessObject.
        /// </summary>
        update.Crm.BusinessObjects.Activity GetActivity(IBusinessObject targetGroup, params int[] fieldIds);
        update.Crm.BusinessObjects.Activity GetActivity(RecordUid targetGroupUid, params int[] fieldIds);
        IBusinessObject GetTargetGroupLinkedRecord(IBusinessObject targetGroup);
    }
}
