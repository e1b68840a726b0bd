using System.Threading.Tasks;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// System service that has lyris knowledge.
    /// </summary>
    public interface ILyrisOperationsService
    {
        /// <summary>
        /// Transfers the activity to lyris.
        /// </summary>
        /// <param name="activityExecutionUid">The activity execution uid.</param>
        TransferActivityToLyrisReply TransferActivityToLyris(RecordUid activityExecutionUid);

        /// <summary>
        /// Creates the or update contact to lyris.
        /// </summary>
        /// <param name="activityTargetGroup">The activity target group.</param>
        /// <param name="activityUid">The activity uid.</param>
        Task CreateOrUpdateContactAsync(IBusinessObject activityTargetGroup, RecordUid activityUid);

        /// <summary>
        /// Updates the contact to lyris.
        /// </summary>
        /// <param name="activityTargetGroup">The activity target group.</param>
        Task UpdateContactAsync(IBusinessObject activityTargetGroup);

        /// <summary>
        /// Updates the state of the contact to lyris.
        /// Apart from its standard properties, a Lyris contact can have specific states, like opened, clicked, etc.
        /// This method allows updating of those states, as the updating of the contact doesn't update the state.
        /// 
        /// Being opened and clicked are specific states that must not change back to NoInteractionFound,
        /// whereas Unsubscribed and Bounced must not change back to NoInteractionFound nor any other of 
        /// the manually assignable states (those that are not specific, like Opened and Clicked).
        /// 
        /// In order to allow those types of state updates, this method should *not* be used for updating
        /// specific states (unless they are, say, tested in the state automaton configuration). Instead
        /// use the specific methods.
        /// </summary>
        /// <param name="activityTargetGroupUid">The activity target group uid.</param>
        /// <param name="emailInLyris">The id of the target group entity, ie. its email in Lyris.</param>
        /// <param name="mailingListId">The id of the mailing list.</param>
        /// <param name="lyrisContactState">The contact state to set</param>
        Task UpdateContactStateAsync(RecordUid activityTargetGroupUid, string emailInLyris, string mailingListId, LyrisContactState lyrisContactState);

        /// <summary>
        /// Gets the update message task.
        /// </summary>
        /// <param name="activityExecution">The activity execution.</param>
        Task GetUpdateMessageTask(IBusinessObject activityExecution);

        /// <summary>
        /// Gets the lyris mailing lists.
        /// </summary>
        LyrisGetMailingListsReply GetLyrisMailingLists();

        /// <summary>
        /// Gets the lyris mailing list by id.
        /// </summary>
        /// <param name="lyrisMailingListId">The lyris mailing list id.</param>
        /// <returns></returns>
        LyrisGetMailingListByIdReply GetLyrisMailingListById(string lyrisMailingListId);

        /// <summary>
        /// Creates the Lyris mailing list.
        /// </summary>
        /// <param name="name">The name.</param>
        LyrisCreateMailingListReply CreateMailingList(string name);

        /// <summary>
        /// Schedules the transfer target group to lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        ScheduleTransferTargetGroupToLyrisReply ScheduleTransferTargetGroupToLyris(RecordUid activityUid);

        /// <summary>
        /// Transfers the target group to lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <remarks>
        /// Methods that can result in an async operation triggered that might create
        /// 'side-effects' should be named according to the pattern signalling that the operation
        /// will most likely be performed asynchronously - this is the reason of the method name.
        /// </remarks>
        TransferTargetGroupToLyrisWithSegmentReply TransferTargetGroupToLyris(RecordUid activityUid);

        /// <summary>
        /// Creates the demographic in lyris.
        /// </summary>
        /// <param name="demographicInfo">Information about the demographic to create.</param>
        LyrisCreateDemographicReply CreateDemographic(LyrisNewDemographicInfo demographicInfo);

        /// <summary>
        /// Creates the Lyris segment.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisCreateSegmentReply CreateSegment(RecordUid activityUid);

        /// <summary>
        /// Enables the demographic in lyris mailing list.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <param name="mappings">The mappings.</param>
        LyrisEnableDemographicsReply EnableMappedDemographics(RecordUid activityUid, LyrisDemographicMapping[] mappings);

        /// <summary>
        /// Gets the Lyris segment.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisGetSegmentReply GetSegment(RecordUid activityUid);

        /// <summary>
        /// Deletes the segment.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisDeleteSegmentReply DeleteSegment(RecordUid activityUid);

        /// <summary>
        /// Gets the segment contacts.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentId">The segment id.</param>
        /// <returns></returns>
        LyrisGetSegmentContactsReply GetSegmentContacts(string mailingListId, string segmentId);
    }
}
