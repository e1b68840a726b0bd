/*
 * Answers whether an activity's execution may start, be aborted or be reset, and gets or creates
 * the activity's execution record (AD). All work is delegated to one private
 * CampaignManagementService instance, which is initialized and disposed along with this service.
 * Each question comes in two forms: a record uid, which is first turned into a preconditions info,
 * and a preconditions info that the caller already holds. The members that take an activity uid
 * check first that it names an existing activity (AK) record. They then read the campaign
 * service's fields for that activity and its execution.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Services
{
    /// <summary>
    /// The state of an activity's execution record (AD), on the rules of <see cref="CampaignManagementService"/>: the
    /// campaign designer asks whether an execution may start, be aborted or be reset, and gets or creates the record.
    /// Written: the members that the campaign management channel and the Lyris consumer (update.PlugIns.Lyris.SyncMiddleware.Consumer) call; the others refuse.
    /// </summary>
    [Export(typeof(IActivityExecutionInfoService), Scope = "update/Session/CrmBase")]
    internal sealed class ActivityExecutionInfoService : IActivityExecutionInfoService, IInitAndDisposableService
    {
        /// <summary>
        /// Created with this service and owned by it. Init and Dispose are passed on to it, so it
        /// holds no services until Init has run, and Init may run only once because the campaign
        /// service throws on a second call.
        /// </summary>
        private readonly CampaignManagementService _campaigns = new CampaignManagementService();

        public void Init(IServiceLocator services)
        {
            // Must run before any other member. Every call below reaches the service locator
            // through this instance.
            _campaigns.Init(services);
        }

        public void Dispose()
        {
            _campaigns.Dispose();
        }

        /// <summary>
        /// The activity is checked by the campaign service's StartPreconditions, which throws
        /// ArgumentException for a uid that is invalid or not AK, and RecordNotFoundException when
        /// the record does not exist.
        /// </summary>
        public bool StartExecutionIsPermitted(RecordUid activityUid) => StartExecutionIsPermitted(GetActivityExecutionStartPreconditionsInfo(activityUid));
        /// <summary>
        /// Permitted only when every flag of the info is true. The same rule is used for the
        /// campaign designer's vertex data, so both give the same answer.
        /// </summary>
        public bool StartExecutionIsPermitted(ActivityExecutionStartPreconditionsInfo preconditionsInfo) => CampaignManagementService.AllHold(preconditionsInfo);
        public ActivityExecutionStartPreconditionsInfo GetActivityExecutionStartPreconditionsInfo(RecordUid activityUid) => _campaigns.StartPreconditions(activityUid);

        public bool AbortExecutionIsPermitted(RecordUid activityUid) => AbortExecutionIsPermitted(GetActivityExecutionAbortPreconditionsInfo(activityUid));
        /// <summary>
        /// Reads only the info's flag. That flag is true when the execution's status is
        /// target-group pending or activity pending, so an activity without an execution can never
        /// be aborted.
        /// </summary>
        public bool AbortExecutionIsPermitted(ActivityExecutionAbortPreconditionsInfo preconditionsInfo) => preconditionsInfo.ActivityWaitingToBeExecuted;
        public ActivityExecutionAbortPreconditionsInfo GetActivityExecutionAbortPreconditionsInfo(RecordUid activityUid)
        {
            // Fails with ArgumentException before any execution is looked up. The campaign
            // service's AbortPreconditions does not check the activity itself.
            AssertActivity(activityUid);
            return _campaigns.AbortPreconditions(activityUid);
        }

        public bool ResetExecutionIsPermitted(RecordUid activityUid) => ResetExecutionIsPermitted(GetActivityExecutionResetPreconditionsInfo(activityUid));
        /// <summary>
        /// A reset is allowed exactly when the execution has an actual generation date, that is,
        /// when it has been executed and not reset since.
        /// </summary>
        public bool ResetExecutionIsPermitted(ActivityExecutionResetPreconditionsInfo preconditionsInfo) => preconditionsInfo.IsAlreadyExecuted;
        public ActivityExecutionResetPreconditionsInfo GetActivityExecutionResetPreconditionsInfo(RecordUid activityUid)
        {
            AssertActivity(activityUid);
            // The activity's first execution decides. An activity without an execution counts as
            // not executed, so IsAlreadyExecuted is false.
            return new ActivityExecutionResetPreconditionsInfo { IsAlreadyExecuted = CampaignManagementService.IsExecuted(_campaigns.Execution(activityUid)) };
        }

        public ActivityExecutionState GetActivityExecutionState(RecordUid activityUid) => _campaigns.GetActivityExecutionState(activityUid);
        /// <summary>
        /// Does not check the activity. When the activity has no execution, IsExecuted gets null
        /// and the result is false.
        /// </summary>
        public bool ExecutionIsFinished(RecordUid activityUid) => CampaignManagementService.IsExecuted(_campaigns.Execution(activityUid));

        public IBusinessObject GetOrCreateExecutionRecord(RecordUid activityUid)
        {
            // The activity is checked first, so an execution is never created for a uid that is
            // not an existing activity. The campaign service returns the first existing execution,
            // or creates a new one linked to the activity.
            AssertActivity(activityUid);
            return _campaigns.GetOrCreateExecution(activityUid);
        }

        public RecordUid GetActivityRecordUid(IBusinessObject execution)
        {
            // A null argument is rejected here, before any field of the execution is touched.
            if (execution == null)
            {
                throw new ArgumentNullException("execution");
            }
            // Asks the execution for its activity link fields before reading them, so an execution
            // object that was read without them still gives its activity.
            execution.ReadNotSet(new[] { ActivityExecutionFieldIds.ActivityStatNo, ActivityExecutionFieldIds.ActivitySeqNo });
            int seqNo = execution.GetInt32(ActivityExecutionFieldIds.ActivitySeqNo);
            // A sequence number of zero or less means there is no activity link and gives
            // RecordUid.Invalid. For example, stat no 4 with seq no 0 is Invalid, and seq no 9
            // gives the AK uid of 4/9.
            return seqNo <= 0 ? RecordUid.Invalid : RecordUid.From("AK", RecordId.FromStatNoSeqNo(execution.GetInt32(ActivityExecutionFieldIds.ActivityStatNo), seqNo));
        }

        /// <summary>
        /// When the execution has no activity link, the uid is invalid and ReadActivity returns
        /// null without reading anything.
        /// </summary>
        public IBusinessObject GetActivity(IBusinessObject execution) => _campaigns.ReadActivity(GetActivityRecordUid(execution));

        private void AssertActivity(RecordUid activityUid)
        {
            // Both conditions are needed. ReadActivity returns null for an invalid uid, and it
            // also returns null for a valid uid whose record is missing, and either case ends in
            // the ArgumentException.
            if (activityUid.InfoAreaId != "AK" || _campaigns.ReadActivity(activityUid) == null)
            {
                throw new ArgumentException("A valid activity (AK) record uid must be given, not '" + activityUid + "'.", "activityUid");
            }
        }

        public bool AllLinkedActivitiesHaveResponse(RecordUid activityUid) => throw NotWritten();
        public IEnumerable<IBusinessObject> GetLinkedTodos(RecordUid activityUid, params TodoState[] states) => throw NotWritten();
        public DateTime? GetScheduledExecutionDate(RecordUid activityUid) => throw NotWritten();
        public bool CurrentDateIsBetweenCampaignStartEndDates(IBusinessObject execution) => throw NotWritten();
        public bool ScheduledExecutionExists(RecordUid activityUid) => throw NotWritten();
        public bool ScheduledExecutionExists(IBusinessObject execution) => throw NotWritten();
        public bool ExecutionTypeHasBeenDefined(IBusinessObject execution) => throw NotWritten();
        public IBusinessObject GetActivityExecution(RecordUid uid, params int[] fieldIds) => throw NotWritten();
        public bool ActivityExecutionPending(RecordUid activityUid) => throw NotWritten();
        public RecordUid GetActivityRecordUid(RecordUid executionUid) => throw NotWritten();
        public bool ExecutionFieldIsEmpty(IBusinessObject execution, int fieldId) => throw NotWritten();
        public bool AnyPendingLinkedTodos(IBusinessObject execution) => throw NotWritten();
        public ActivityExecutionType GetActivityExecutionType(IBusinessObject execution) => throw NotWritten();
        public DateTime? GetEditTargetGroupUntilDate(IBusinessObject execution) => throw NotWritten();
        public void SetContactTypeIfPossible(RecordUid activityUid) => throw NotWritten();
        public string GetActivityExecutionTypeText(IBusinessObject execution) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This member of the activity execution info service is not written yet.");
        }
    }
}
