using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Service requests Lyris using configuration from mappings
    /// </summary>
    public interface ILyrisCommunicationService
    {
        /// <summary>
        /// Create a message in Lyris based on an activity execution
        /// </summary>
        /// <param name="activityUid"></param>
        /// <returns></returns>
        LyrisCreateMessageResponse CreateMessage(RecordUid activityUid);

        /// <summary>
        /// Create a mailing list in Lyris
        /// </summary>
        /// <param name="mailingListName">The name of the mailing list</param>
        /// <returns></returns>
        LyrisCreateMailingListResponse CreateMailingList(string mailingListName);

        /// <summary>
        /// Create a contact in Lyris
        /// </summary>
        /// <param name="targetGroupEntity">Business object containing the contact information</param>
        /// <param name="mappings">The array of Crm Field / Lyris demographics mappings</param>
        /// <param name="optionsUpdateType">Specifies the way multi-select options should be updated</param>
        /// <param name="mailingListId">The mailing list identifier</param>
        /// <param name="activityExecutionUid">The execution uid</param>
        /// <returns></returns>
        LyrisCreateContactResponse CreateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid);

        /// <summary>
        /// Update a contact in Lyris
        /// </summary>
        /// <param name="targetGroupEntity">Business object containing the contact information</param>
        /// <param name="mappings">The array of Crm Field / Lyris demographics mappings</param>
        /// <param name="optionsUpdateType">Specifies the way multi-select options should be updated</param>
        /// <param name="mailingListId">The mailing list identifier</param>
        /// <param name="activityExecutionUid">The execution uid</param>
        /// <returns></returns>
        LyrisUpdateContactResponse UpdateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid);

        /// <summary>
        /// Update the contact state of a contact in Lyris
        /// </summary>
        /// <param name="emailInLyris">the identifier of the contact : its email</param>
        /// <param name="mailingListId">the identifier of the mailing list the contact relates to</param>
        /// <param name="lyrisContactState">the contact state to set</param>
        /// <returns></returns>
        LyrisUpdateContactStateResponse UpdateContactState(string emailInLyris, string mailingListId, LyrisContactState lyrisContactState);

        /// <summary>
        /// Create a demographic in Lyris
        /// </summary>
        /// <param name="demographicInfo"></param>
        LyrisCreateOrUpdateDemographicResponse CreateDemographic(LyrisNewDemographicInfo demographicInfo);

        /// <summary>
        /// Gets the activity execution demographic.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        LyrisGetSingleDemographicResponse GetActivityExecutionDemographic(RecordUid activityUid);

        /// <summary>
        /// Gets the demographics defined for the Lyris Activity execution mailing list.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <param name="getDemographicsType">Type of the get demographics.</param>
        /// <returns>Lyris Demographics response</returns>
        LyrisGetDemographicsResponse GetDemographics(RecordUid activityUid, LyrisGetDemographicsType getDemographicsType = LyrisGetDemographicsType.AllWithoutDetails);

        /// <summary>
        /// Update a demographic in Lyris
        /// </summary>
        /// <param name="updateDemographicInfo">Information to use to update the demographic</param>
        /// <returns>Response from the Lyris API</returns>
        LyrisCreateOrUpdateDemographicResponse UpdateDemographic(LyrisUpdateDemographicInfo updateDemographicInfo);

        /// <summary>
        /// Update a message in Lyris based on an activity execution
        /// </summary>
        /// <param name="activityExecution">The activity execution business object</param>
        /// <returns></returns>
        LyrisUpdateMessageResponse UpdateMessage(IBusinessObject activityExecution);

        /// <summary>
        /// Gets multiple mailing lists for the current Lyris account (to select from)
        /// </summary>
        /// <returns></returns>
        LyrisGetMailingListsResponse GetMailingLists();

        /// <summary>
        /// Create a segment for the target group of this activity execution
        /// </summary>
        /// <param name="activityUid">The activity uid of the record to use</param>
        /// <returns></returns>
        LyrisCreateSegmentResponse CreateSegmentForTargetGroup(RecordUid activityUid);

        /// <summary>
        /// Gets the segments from Lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns>The collection of Lyris segments</returns>
        LyrisGetSegmentsResponse GetSegments(RecordUid activityUid);

        /// <summary>
        /// Get a contact from Lyris.
        /// </summary>
        /// <param name="targetGroupEntity">The target group entity business object bag.</param>
        /// <param name="mailingListId">The mailing list id string</param>
        /// <returns>The object contased by the Lyris response. If the contact is not found null is returned</returns>
        LyrisGetContactResponse GetContact(LyrisTransferBusinessObjectBag targetGroupEntity, string mailingListId);

        /// <summary>
        /// Generate a segment in Lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        LyrisGenerateSegmentResponse GenerateSegment(RecordUid activityUid);

        /// <summary>
        /// Prepares the activity execution demographic.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        /// <returns></returns>
        LyrisCreateOrUpdateDemographicResponse PrepareActivityExecutionDemographic(RecordUid activityUid);

        /// <summary>
        /// Gets the single demographic.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="demographicId">The demographic id.</param>
        /// <returns></returns>
        LyrisGetSingleDemographicResponse GetSingleDemographic(string mailingListId, string demographicId);

        /// <summary>
        /// Enables the demographics for the Lyris Mailing List.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <param name="demographicIds">The demographic ids.</param>
        LyrisEnableDemographicsForMailingListResponse EnableDemographics(RecordUid activityUid, string[] demographicIds);

        /// <summary>
        /// Deletes the segment in Lyris.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentId">The segment id.</param>
        LyrisDeleteSegmentResponse DeleteSegment(string mailingListId, string segmentId);

        /// <summary>
        /// Gets the segment contacts from lyris.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentId">The segment id.</param>
        LyrisGetSegmentContactsResponse GetSegmentContacts(string mailingListId, string segmentId);
    }
}
