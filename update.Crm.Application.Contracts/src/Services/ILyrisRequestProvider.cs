using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Service that creates requests to be used when calling Lyris (these requests are then in turn handled by <see cref="ILyrisAPIService"/>).
    /// </summary>
    public interface ILyrisRequestProvider
    {
        /// <summary>
        /// Create a LyrisCreateMessageRequest
        /// </summary>
        /// <param name="activityUid"></param>
        /// <returns></returns>
        LyrisCreateMessageRequest CreateForCreateMessage(RecordUid activityUid);

        /// <summary>
        /// Create a LyrisCreateContactRequest
        /// </summary>
        /// <param name="targetGroupEntity">Business object containing the contact information</param>
        /// <param name="mappings">The array of Crm Field / Lyris demographics mappings</param>
        /// <param name="optionsUpdateType">the way multi-select values should be treated when setting the demographics</param>
        /// <param name="mailingListId">The mailing list identifier</param>
        /// <param name="activityExecutionUid">The execution uid</param>
        /// <returns></returns>
        LyrisCreateContactRequest CreateForCreateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid);

        /// <summary>
        /// Create a LyrisCreateMailingListRequest
        /// </summary>
        /// <param name="mailingListName"></param>
        /// <returns></returns>
        LyrisCreateMailingListRequest CreateForCreateMailingList(string mailingListName);

        /// <summary>
        /// Create a LyrisCreateDemographicRequest
        /// </summary>
        /// <param name="demographicInfo"></param>
        LyrisCreateDemographicRequest CreateForCreateDemographic(LyrisNewDemographicInfo demographicInfo);

        /// <summary>
        /// Creates for get demographics.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <param name="getDemographicsType">Type of the get demographics.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ForGet", Justification = "False positive!")]
        LyrisGetDemographicsRequest CreateForGetDemographics(RecordUid activityUid, LyrisGetDemographicsType getDemographicsType);

        /// <summary>
        /// Creates the request for updating an enumerated demographic.
        /// </summary>
        /// <param name="updateDemographicInfo">Information to use in the update</param>
        LyrisUpdateEnumeratedDemographicRequest CreateForUpdateEnumeratedDemographic(LyrisUpdateDemographicInfo updateDemographicInfo);

        /// <summary>
        /// Create a LyrisUpdateContactRequest
        /// </summary>
        /// <param name="targetGroupEntity">Business object containing the contact information</param>
        /// <param name="mappings">The array of Crm Field / Lyris demographics mappings</param>
        /// <param name="optionsUpdateType">the way multi-select values should be treated when setting the demographics</param>
        /// <param name="mailingListId">The mailing list identifier</param>
        /// <param name="activityExecutionUid">The execution uid</param>
        LyrisUpdateContactRequest CreateForUpdateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid);

        /// <summary>
        /// Create a LyrisUpdateContactStateRequest
        /// </summary>
        /// <param name="emailInLyris">the email identifying the contact in Lyris</param>
        /// <param name="mailingListId">the id of the mailing list</param>
        /// <param name="lyrisContactState">the contact state</param>
        /// <returns></returns>
        LyrisUpdateContactStateRequest CreateForUpdateContactState(string emailInLyris, string mailingListId, LyrisContactState lyrisContactState);

        /// <summary>
        /// Creates the for update message.
        /// </summary>
        /// <param name="activityExecution">The activity execution.</param>
        LyrisUpdateMessageRequest CreateForUpdateMessage(IBusinessObject activityExecution);

        /// <summary>
        /// Creates for get mailing lists (GET).
        /// </summary>
        /// <returns></returns>
        LyrisGetMailingListsRequest CreateForGetMailingLists();

        /// <summary>
        /// Creates for create segment.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        LyrisCreateSegmentRequest CreateForCreateSegmentForTargetGroup(RecordUid activityUid);

        /// <summary>
        /// Creates the get activity execution demographic request.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisGetSingleDemographicRequest CreateForGetActivityExecutionDemographic(RecordUid activityUid);

        /// <summary>
        /// Creates the enable demographics for mailing list request.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        /// <param name="demographicIds">The demographic ids.</param>
        LyrisEnableAttributesForMailingListRequest CreateForEnableDemographics(RecordUid activityUid, string[] demographicIds);

        /// <summary>
        /// Creates the get single demographic request.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="demographicId">The demographic id.</param>
        LyrisGetSingleDemographicRequest CreateForGetSingleDemographic(string mailingListId, string demographicId);

        /// <summary>
        /// Creates for get segment.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisGetSegmentsRequest CreateForGetSegments(RecordUid activityUid);

        /// <summary>
        /// Creates for get contact.
        /// </summary>
        /// <param name="targetGroupEntity">The target group entity business object bag.</param>
        /// <param name="mailingListId">The mailing list id string</param>
        /// <returns></returns>
        LyrisGetContactRequest CreateForGetContact(LyrisTransferBusinessObjectBag targetGroupEntity, string mailingListId);

        /// <summary>
        /// Creates for generate segment.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisGenerateSegmentRequest CreateForGenerateSegment(RecordUid activityUid);

        /// <summary>
        /// Creates the request for preparing the activity execution demographic (a request creating the demographic if missing and
        /// a request that sets its options)
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        LyrisUpdateEnumeratedDemographicRequest CreateForPrepareActivityExecutionDemographic(RecordUid activityUid);

        /// <summary>
        /// Creates the delete segment request.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentId">The segment id.</param>
        LyrisDeleteSegmentRequest CreateForDeleteSegment(string mailingListId, string segmentId);

        /// <summary>
        /// Creates the get segment contacts request.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentId">The segment id.</param>
        LyrisGetSegmentContactsRequest CreateForGetSegmentContacts(string mailingListId, string segmentId);
    }
}
