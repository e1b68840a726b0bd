using System;
using System.Collections.Generic;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services.DataContracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Main service for campaign planning and execution; callers own the instance and must dispose
    /// it.
    /// </summary>
    public interface ICampaignManagementService : IDisposable
        {
        /// <summary>
        /// Copies a campaign as the options direct and returns the uid of the new copy.
        /// </summary>
        RecordUid CopyCampaign(RecordUid source, CampaignCopyOptions options);
        void DeleteActivityWithDescendants(RecordId recordId);
        CampaignStatistic CalculateCampaignStatistic(RecordId recordId, CampaignCalculateStatisticOptions options);
        CampaignTreeNode BuildCampaignTree(RecordUid campaignUid, BuildCampaignTreeOptions options);
        update.Lib.Contracts.Graphs.Graph BuildCampaignGraph(RecordUid uid, BuildCampaignGraphOptions options);

        /// <summary>
        /// Adds the given records to the activity's target group and reports which of them were
        /// added.
        /// </summary>
        AddedTargetGroups AddToTargetGroup(RecordUid activityUid, IEnumerable<RecordUid> uids);

        /// <summary>
        /// Approval and verification read and set participation states on the campaign.
        /// </summary>
        ParticipationState GetApprovalState(RecordUid campaignUid);
        ParticipationState GetVerificationState(RecordUid campaignUid);
        void Approve(RecordUid campaignUid, ParticipationState action);
        void Verify(RecordUid campaignUid, ParticipationState action);
        QuickCampaign CreateQuickCampaign(CreateQuickCampaignOptions options);

        /// <summary>
        /// When checkPreconditions is false, creation goes ahead without checking the
        /// create-target-group preconditions first.
        /// </summary>
        CreateTargetGroupResult CreateTargetGroup(RecordUid uid, bool checkPreconditions);

        /// <summary>
        /// Both flags default to false, so a plain call sets no contact type and checks no
        /// preconditions.
        /// </summary>
        ExecuteActivityResult ExecuteActivity(RecordUid uid, bool setContactType = false, bool checkPreconditions = false);
        BuildCampaignDesignerReply BuildCampaignDesigner(RecordUid uid, BuildCampaignGraphOptions options);
        ActivityResponsesState GetActivityResponseState(RecordUid activityUid);
        void SaveActivityResponsesState(ActivityResponsesState responsesState);

        /// <summary>
        ///   Minds mailing-responsen om at den har et nyt aktivitetsforløb, med en given aktivitet UID.
        /// </summary>
        void LinkNewFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid);
        /// <summary>
        /// With linkToCampaign set, the existing follow-up activity is also linked to the campaign.
        /// </summary>
        void LinkExistingFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid, bool linkToCampaign);

        /// <summary>
        /// Creates a new query, private or shared, and attaches it to the activity execution as the
        /// target-group source.
        /// </summary>
        void LinkNewQueryToActivityExecution(RecordUid activityUid, string queryName, bool queryIsPrivate);
        ActivityTargetGroupQueryInfo GetActivityTargetGroupQueryInfo(RecordUid activityUid);
        /// <summary>
        /// Copies the target-group members from the source activity to the target activity.
        /// </summary>
        void CopyTargetGroupEntities(RecordUid sourceActivityUid, RecordUid targetActivityUid);
        bool HasValidFollowUpActivity(RecordUid responseUid);
        void UnlinkFollowUpActivityFromResponse(RecordUid responseUid);

        /// <summary>
        /// Returns true if mailing(s) in one campaign and activity in another campaign.
        /// </summary>
        bool BelongToSameCampaign(RecordUid responseUid, RecordUid activityUid);

        SaveDocumentationReply SaveDocumentationForContact(RecordUid activityUid, SaveDocumentationOptions options);
        IBusinessObject LoadDocumentationForContact(RecordUid activityUid);
        IList<ActivityExecutionChannelInfo> GetActivityExecutionChannelInfo(RecordUid activityUid);

        /// <summary>
        /// Creates a new campaign, and links the record to it.
        /// </summary>
        /// <param name="sourceRecord">The source that will be linked to the new campaign.</param>
        /// <param name="campaignName">Name of the new campaign.</param>
        /// <param name="campaignStartDate">
        /// Start date of the new campaign. If null, the date of today will be used, provided that the
        /// campaign can be started then, otherwise the next available date will be used.
        /// </param>
        /// <returns>RecordUid for the activity where the record is linked.</returns>
        RecordUid SaveAsCampaign(RecordUid sourceRecord, string campaignName, DateTime? campaignStartDate);

        /// <summary>
        /// Nulstille en aktivitetsforløb. Hvis argumentet 'uid' peger på en kampagne, så nulstilles alle undliggende gennemførte aktiviteter.
        /// </summary>
        ResetActivityResult ResetActivity(RecordUid uid);

        /// <summary>
        /// Afbryder en aktivitetsforløb
        /// </summary>
        AbortActivityResult AbortActivity(RecordUid uid);

        ActivityExecutionFormatInfo GetActivityExecutionFormatInfo(RecordUid activityUid);
        CalendarItem GetCampaignAsCalendarItem(RecordUid campaignUid, CalendarOptions calendarOptions);
        IEnumerable<CalendarItem> GetActivitiesAsCalendarItems(RecordUid campaignUid);

        bool TargetGroupCreationIsPermitted(RecordUid activityUid);
        /// <summary>
        /// Marks the members inactive rather than deleting them, so they drop out of the
        /// active-member queries.
        /// </summary>
        void SetTargetGroupMembersAsInactive(RecordUid[] uids);
        CreateTargetGroupPreconditionsInfo GetCreateTargetGroupPreconditionsInfo(RecordUid activityUid);
        void DetachTargetGroupQuery(RecordUid activityUid);
        TargetGroupStateInfo GetTargetGroupStateInfo(RecordUid activityUid);

        ActivityExecutionState GetActivityExecutionState(RecordUid activityUid);

        IEnumerable<string> GetParticipantRepIds(RecordUid campaignUid);
        /// <summary>
        /// deleteGeneratedRecordsAlso decides whether records created by the activity are deleted
        /// together with it.
        /// </summary>
        DeleteActivityRecursiveResult DeleteActivityRecursive(RecordUid activityUid, bool deleteGeneratedRecordsAlso);
        /// <summary>
        /// Lets a caller find out before saving whether this responses state would delete
        /// activities.
        /// </summary>
        bool ActivityResponseStateLeadsToActivitiesDeletion(ActivityResponsesState responsesState);
        /// <summary>
        /// Copies an activity into the given campaign, starting at newStart.
        /// </summary>
        RecordUid CopyActivity(RecordUid activityUid, RecordUid campaignUid, DateTime newStart);
        IBusinessObject LoadDocumentationForMailing(RecordUid activityUid);
        SaveDocumentationReply SaveDocumentationForMailing(RecordUid activityUid, SaveDocumentationOptions options);
        /// <summary>
        /// Returns the members whose channel is resolved to the given channel, using the same
        /// active-channel rules as channel assignment.
        /// </summary>
        IReadOnlyList<IBusinessObject> GetTargetGroupEntitiesFilteredByChannelPreference(RecordUid activityUid, string channel, IReadOnlyList<string> activeChannelNames);
        /// <summary>
        /// Counts the same members as the filtered query above without loading them.
        /// </summary>
        int CountTargetGroupEntitiesFilteredByChannelPreference(RecordUid activityUid, string channel, IReadOnlyList<string> activeChannelNames);
        }
}
