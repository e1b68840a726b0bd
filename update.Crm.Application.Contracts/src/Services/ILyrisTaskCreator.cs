/*
 * Factory contract that turns each Lyris request object into a LyrisTask typed by its matching
 * response, covering contacts, mailing lists, messages, demographics and segments. These tasks are
 * the input that ILyrisTaskExecutor.ExecuteTask accepts, and its type parameter is the response
 * type chosen here. Several members share types: three demographic members return the same
 * create-or-update response, and two enable members take identical request and response types.
 */
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

namespace update.Crm.Contracts.Services
{
    public interface ILyrisTaskCreator
    {
        LyrisTask<LyrisCreateContactResponse> CreateForCreateContact(LyrisCreateContactRequest request);

        LyrisTask<LyrisCreateMailingListResponse> CreateForCreateMailingList(LyrisCreateMailingListRequest request);
        LyrisTask<LyrisCreateMessageResponse> CreateForCreateMessage(LyrisCreateMessageRequest request);
        /// <summary>
        /// Has the same request and response types as CreateForEnableDemographics, so either can
        /// build a task from the same request object.
        /// </summary>
        LyrisTask<LyrisEnableDemographicsForMailingListResponse> CreateForEnableAttributesForMailingList(LyrisEnableAttributesForMailingListRequest request);
        LyrisTask<LyrisCreateOrUpdateDemographicResponse> CreateForCreateDemographic(
            LyrisCreateDemographicRequest request);

        /// <summary>
        /// The suppression targets the "ForGet" fragment that the method name forms by joining
        /// "For" and "Get".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ForGet",
            Justification = "False positive!")]
        LyrisTask<LyrisGetDemographicsResponse> CreateForGetDemographics(
            LyrisGetDemographicsRequest request);

        /// <summary>
        /// Takes the same request type as CreateForPrepareActivityExecutionDemographic, and both
        /// yield the create-or-update demographic response that CreateForCreateDemographic also
        /// returns.
        /// </summary>
        LyrisTask<LyrisCreateOrUpdateDemographicResponse> CreateForUpdateEnumeratedDemographic(
            LyrisUpdateEnumeratedDemographicRequest request);

        LyrisTask<LyrisUpdateContactResponse> CreateForUpdateContact(
            LyrisUpdateContactRequest request);
        LyrisTask<LyrisUpdateContactStateResponse> CreateForUpdateContactState(
            LyrisUpdateContactStateRequest request);

        LyrisTask<LyrisUpdateMailingListResponse> CreateForUpdateMailingList(
            LyrisUpdateMailingListRequest request);

        LyrisTask<LyrisUpdateMessageResponse> CreateForUpdateMessage(LyrisUpdateMessageRequest request);

        LyrisTask<LyrisGetMailingListsResponse> CreateForGetMailingLists(LyrisGetMailingListsRequest request);

        LyrisTask<LyrisCreateSegmentResponse> CreateForCreateSegmentForTargetGroup(LyrisCreateSegmentRequest request);

        LyrisTask<LyrisGetSingleDemographicResponse> CreateForLyrisGetSingleDemographic(
            LyrisGetSingleDemographicRequest request);

        /// <summary>
        /// Mirrors CreateForEnableAttributesForMailingList in both its request and response types.
        /// </summary>
        LyrisTask<LyrisEnableDemographicsForMailingListResponse> CreateForEnableDemographics(LyrisEnableAttributesForMailingListRequest request);
        LyrisTask<LyrisGetSegmentsResponse> CreateForGetSegments(LyrisGetSegmentsRequest request);
        LyrisTask<LyrisGetContactResponse> CreateForGetContact(
            LyrisGetContactRequest request);

        LyrisTask<LyrisGenerateSegmentResponse> CreateForGenerateSegment(
            LyrisGenerateSegmentRequest request);

        LyrisTask<LyrisCreateOrUpdateDemographicResponse> CreateForPrepareActivityExecutionDemographic(LyrisUpdateEnumeratedDemographicRequest request);
        LyrisTask<LyrisDeleteSegmentResponse> CreateForDeleteSegment(
            LyrisDeleteSegmentRequest request);

        LyrisTask<LyrisGetSegmentContactsResponse> CreateForGetSegmentContacts(
            LyrisGetSegmentContactsRequest request);
    }
}
