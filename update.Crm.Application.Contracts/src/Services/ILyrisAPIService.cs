using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Service that deals with calls to the Lyris API
    /// </summary>
    // DISABLE_STYLECHECK
    // DISABLE_REFACTORING_START, Require changes in client code 
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "API")]
    public interface ILyrisAPIService
    {
        // DISABLE_REFACTORING_END
        // RESTORE_STYLECHECK
        /// <summary>
        /// Method that creates a message in Lyris (sent with the EmailMessage API method)
        /// </summary>
        /// <param name="createMessageRequest">The request</param>
        /// <returns>Lyris' response</returns>
        [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
        LyrisCreateMessageResponse CreateMessage(LyrisCreateMessageRequest createMessageRequest);

        /// <summary>
        /// Method that creates a mailing list in Lyris (sent with the MailingList API method, <see cref="APIMethodName.MailingList"/>)
        /// </summary>
        /// <param name="createMailingListRequest">The request</param>
        /// <returns>Lyris' response</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
        LyrisCreateMailingListResponse CreateMailingList(LyrisCreateMailingListRequest createMailingListRequest);

        /// <summary>
        /// Method that creates a contact in Lyris (sent with the PeopleAdd API method, <see cref="APIMethodName.PeopleAdd"/>)
        /// </summary>
        /// <param name="contactRequest">The contact to create</param>
        /// <returns>Lyris' response</returns>
        [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
        LyrisCreateContactResponse CreateContact(LyrisCreateContactRequest contactRequest);

        /// <summary>
        /// Method that enables attributes for a given mailing list
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisEnableDemographicsForMailingListResponse EnableAttributesForMailingList(LyrisEnableAttributesForMailingListRequest request);

        /// <summary>
        /// Method that creates a demographic in Lyris (sent with the DemographicAdd API method, <see cref="APIMethodName.DemographicAdd"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisCreateOrUpdateDemographicResponse CreateDemographic(LyrisCreateDemographicRequest request);

        /// <summary>
        /// Method that updates the option list on an enumerated demographic (sent with the DemographicUpdate API method, <see cref="APIMethodName.DemographicUpdate"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisCreateOrUpdateDemographicResponse UpdateEnumeratedDemographic(LyrisUpdateEnumeratedDemographicRequest request);

        /// <summary>
        /// Method that gets a single demographic (sent with the DemographicGet API method, <see cref="APIMethodName.DemographicGet"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGetSingleDemographicResponse GetSingleDemographic(LyrisGetSingleDemographicRequest request);

        /// <summary>
        /// Method that gets all attributes for a mailing list (sent with the AttributeGet API method, <see cref="APIMethodName.AttributeGet"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGetDemographicsResponse GetDemographics(LyrisGetDemographicsRequest request);

        /// <summary>
        /// Method that updates a contact in Lyris (sent with the PeopleUpdate API method, <see cref="APIMethodName.PeopleUpdate"/>)
        /// </summary>
        /// <param name="contactRequest">The contact to update</param>
        /// <returns>Lyris' response</returns>
        LyrisUpdateContactResponse UpdateContact(LyrisUpdateContactRequest contactRequest);

        /// <summary>
        /// Method that updates the state of a contact (opened, clicked, etc) (sent with the PeopleUpdateState API method, <see cref="APIMethodName.PeopleUpdateState"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisUpdateContactStateResponse UpdateContactState(LyrisUpdateContactStateRequest request);

        /// <summary>
        /// Method that updates a mailing list (sent with the MailingUpdate API method, <see cref="APIMethodName.MailingUpdate"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisUpdateMailingListResponse UpdateMailingList(LyrisUpdateMailingListRequest request);

        /// <summary>
        /// Method that gets multiple mailing lists
        /// </summary>
        /// <returns>Lyris' response</returns>
        LyrisGetMailingListsResponse GetMailingLists();

        /// <summary>
        /// Method that creates a new segment in Lyris (sent with the SegmentAdd API method, <see cref="APIMethodName.SegmentAdd"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisCreateSegmentResponse CreateSegment(LyrisCreateSegmentRequest request);

        /// <summary>
        /// Method that deletes a mailing list in Lyris (sent with the MailingListDelete API method, <see cref="APIMethodName.MailingListDelete"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisDeleteMailingListResponse DeleteMailingList(LyrisDeleteMailingListRequest request);

        /// <summary>
        /// Method that updates a message in Lyris (sent with the EmailMessageUpdate API method, <see cref="APIMethodName.EmailMessageUpdate"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisUpdateMessageResponse UpdateMessage(LyrisUpdateMessageRequest request);

        /// <summary>
        /// Method that gets the segments of a mailing list in Lyris
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGetSegmentsResponse GetSegments(LyrisGetSegmentsRequest request);

        /// <summary>
        /// Get a single contact, sent with the PeopleGet API method.
        /// The response is ommited if the contact is not found (<see cref="APIMethodName.PeopleGet"/>).
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGetContactResponse GetContact(LyrisGetContactRequest request);

        /// <summary>
        /// Generate a segment in Lyris (sent with the SegmentGen API method, <see cref="APIMethodName.SegmentGen"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGenerateSegmentResponse GenerateSegment(LyrisGenerateSegmentRequest request);

        /// <summary>
        /// Delete a segment in Lyris (sent with the SegmentDelete API method, <see cref="APIMethodName.SegmentDelete"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisDeleteSegmentResponse DeleteSegment(LyrisDeleteSegmentRequest request);

        /// <summary>
        /// Get the contacts of a segment in Lyris (sent with the SegmentSubscribersGet API method, <see cref="APIMethodName.SegmentSubscribersGet"/>)
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>Lyris' response</returns>
        LyrisGetSegmentContactsResponse GetSegmentContacts(LyrisGetSegmentContactsRequest request);
    }
}
