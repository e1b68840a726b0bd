using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Read-side queries on activity executions; callers own the instance and must dispose it.
    /// </summary>
    public interface IActivityExecutionInfoService : IDisposable
    {
        /// <summary>
        /// Returnerer true hvis alle Todos der er koblet til exeucte kampagneaktiviteten har responsesType = new_activity
        /// (dvs. er håndteret i et nyt aktivitetsforløb)
        /// </summary>
        bool AllLinkedActivitiesHaveResponse(RecordUid activityUid);

        /// <summary>
        /// Each check comes in two forms: by uid, or from a preconditions info already fetched, so
        /// one read can serve both the check and the reasons shown to the user.
        /// </summary>
        bool AbortExecutionIsPermitted(RecordUid activityUid);
        bool AbortExecutionIsPermitted(ActivityExecutionAbortPreconditionsInfo preconditionsInfo);
        ActivityExecutionAbortPreconditionsInfo GetActivityExecutionAbortPreconditionsInfo(RecordUid activityUid);

        /// <summary>
        /// Finder todos der er koblet til aktivitetsforløbet.
        /// </summary>
        /// <param name="activityUid">The uid for the activity, can be campaign, sales, document, info or mailing</param>
        /// <returns>
        ///   A list of matching todos.
        /// </returns>
        IEnumerable<IBusinessObject> GetLinkedTodos(RecordUid activityUid, params TodoState[] states);

        /// <summary>
        /// Reset checks follow the same pattern as abort: check by uid, or check a preconditions
        /// info fetched once.
        /// </summary>
        bool ResetExecutionIsPermitted(RecordUid activityUid);
        bool ResetExecutionIsPermitted(ActivityExecutionResetPreconditionsInfo preconditionsInfo);
        ActivityExecutionResetPreconditionsInfo GetActivityExecutionResetPreconditionsInfo(RecordUid activityUid);

        /// <summary>
        /// Returns whether an activity execution 'Start' is permitted or not. Notice that the preconditions must hold when
        /// the actual execution takes place, so this is merely a 'help' for the end user. (The end user may create 'illegal'
        /// executions anyway).
        /// </summary>
        bool StartExecutionIsPermitted(RecordUid activityUid);
        /// <summary>
        /// Same advisory meaning as the uid overload; the preconditions must still hold when the
        /// execution actually runs.
        /// </summary>
        bool StartExecutionIsPermitted(ActivityExecutionStartPreconditionsInfo preconditionsInfo);
        ActivityExecutionStartPreconditionsInfo GetActivityExecutionStartPreconditionsInfo(RecordUid activityUid);

        /// <summary>
        /// Null when no execution has been scheduled for the activity.
        /// </summary>
        DateTime? GetScheduledExecutionDate(RecordUid activityUid);

        ActivityExecutionState GetActivityExecutionState(RecordUid activityUid);
        bool CurrentDateIsBetweenCampaignStartEndDates(IBusinessObject execution);
        bool ScheduledExecutionExists(RecordUid activityUid);
        /// <summary>
        /// Overloads by uid and by execution record; the record form avoids reading the execution
        /// again.
        /// </summary>
        bool ScheduledExecutionExists(IBusinessObject execution);
        bool ExecutionTypeHasBeenDefined(IBusinessObject execution);
        /// <summary>
        /// Reads only the listed field ids, so fields not requested should not be relied on.
        /// </summary>
        IBusinessObject GetActivityExecution(RecordUid uid, params int[] fieldIds);
        bool ExecutionIsFinished(RecordUid activityUid);
        bool ActivityExecutionPending(RecordUid activityUid);
        /// <summary>
        /// Maps an execution back to its activity; the uid overload below does the same from the
        /// execution uid.
        /// </summary>
        RecordUid GetActivityRecordUid(IBusinessObject execution);
        IBusinessObject GetActivity(IBusinessObject execution);
        RecordUid GetActivityRecordUid(RecordUid executionUid);
        bool ExecutionFieldIsEmpty(IBusinessObject execution, int fieldId);
        bool AnyPendingLinkedTodos(IBusinessObject execution);
        ActivityExecutionType GetActivityExecutionType(IBusinessObject execution);

        /// <summary>
        /// Hvis målgruppen skal redigeres vil denne funktion returnere datoen frem til hvilken målgruppen kan redigeres
        /// Hvis kontakterne ikke skal redigeres returneres 'null'
        /// </summary>
        DateTime? GetEditTargetGroupUntilDate(IBusinessObject execution);
        /// <summary>
        /// Returns the existing execution record, or creates one when the activity has none yet.
        /// </summary>
        IBusinessObject GetOrCreateExecutionRecord(RecordUid activityUid);
        /// <summary>
        /// Sets the contact type only when that is possible; otherwise it does nothing rather than
        /// failing.
        /// </summary>
        void SetContactTypeIfPossible(RecordUid activityUid);
        string GetActivityExecutionTypeText(IBusinessObject execution);
        }
}
