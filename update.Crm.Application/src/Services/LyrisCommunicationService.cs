/*
 * Forwards each supported Lyris call to the API client. For each call, the request provider turns
 * CRM identifiers and records into a request object, and the API service sends it and returns its
 * typed response unchanged. Both collaborators are looked up from the session's service locator on
 * every call, so nothing but the locator is held between calls. Nothing here catches an exception,
 * so failures of either the request provider or the API service reach the caller, which is
 * LyrisOperationsService in this document.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped bridge between the CRM records and the Lyris API: each call builds its request with the request
    /// provider and sends it with the API client. Written: the calls that the campaign management channel's Lyris calls
    /// and the target group transfer reach (messages, mailing lists, demographics, segments, contacts); the others refuse.
    /// </summary>
    [Export(typeof(ILyrisCommunicationService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisCommunicationService : ILyrisCommunicationService, IInitAndDisposableService
    {
        /// <summary>
        /// Init sets this field once and Dispose clears it. Every member that calls Lyris resolves
        /// its collaborators through it, so a call before Init or after Dispose dereferences null.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            // A second Init is rejected while the locator is set. Once Dispose has cleared it,
            // Init is accepted again.
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }

            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        /// <summary>
        /// This is resolved anew on each access, so the service keeps no reference of its own to
        /// the request provider or, below, to the API service.
        /// </summary>
        private ILyrisRequestProvider Requests
        {
            get { return _services.Get<ILyrisRequestProvider>(); }
        }

        private ILyrisAPIService Api
        {
            get { return _services.Get<ILyrisAPIService>(); }
        }

        public LyrisCreateMessageResponse CreateMessage(RecordUid activityUid)
        {
            // The request is built before the API is called, so an exception while building it
            // means Lyris is never contacted.
            return Api.CreateMessage(Requests.CreateForCreateMessage(activityUid));
        }

        public LyrisUpdateMessageResponse UpdateMessage(IBusinessObject activityExecution)
        {
            return Api.UpdateMessage(Requests.CreateForUpdateMessage(activityExecution));
        }

        /// <summary>
        /// This is the only call that sends no request object. The API service lists the mailing
        /// lists on its own.
        /// </summary>
        public LyrisGetMailingListsResponse GetMailingLists()
        {
            return Api.GetMailingLists();
        }

        /// <summary>
        /// Without an explicit type, demographics are asked for as AllWithoutDetails. The target
        /// group transfer instead asks for OnlyEnabledWithDetails.
        /// </summary>
        public LyrisGetDemographicsResponse GetDemographics(RecordUid activityUid, LyrisGetDemographicsType getDemographicsType = LyrisGetDemographicsType.AllWithoutDetails)
        {
            return Api.GetDemographics(Requests.CreateForGetDemographics(activityUid, getDemographicsType));
        }

        /// <summary>
        /// The API call reached here is EnableAttributesForMailingList. The ids go through as
        /// given, so dropping empty or repeated ids is the caller's task, which
        /// EnableMappedDemographics does.
        /// </summary>
        public LyrisEnableDemographicsForMailingListResponse EnableDemographics(RecordUid activityUid, string[] demographicIds)
        {
            return Api.EnableAttributesForMailingList(Requests.CreateForEnableDemographics(activityUid, demographicIds));
        }

        public LyrisCreateMailingListResponse CreateMailingList(string mailingListName)
        {
            return Api.CreateMailingList(Requests.CreateForCreateMailingList(mailingListName));
        }

        public LyrisCreateOrUpdateDemographicResponse CreateDemographic(LyrisNewDemographicInfo demographicInfo)
        {
            return Api.CreateDemographic(Requests.CreateForCreateDemographic(demographicInfo));
        }

        /// <summary>
        /// This and GetSingleDemographic below both end in the API's GetSingleDemographic. Here the
        /// request is built from the activity, there from an explicit mailing list id and
        /// demographic id.
        /// </summary>
        public LyrisGetSingleDemographicResponse GetActivityExecutionDemographic(RecordUid activityUid)
        {
            return Api.GetSingleDemographic(Requests.CreateForGetActivityExecutionDemographic(activityUid));
        }

        public LyrisGetSingleDemographicResponse GetSingleDemographic(string mailingListId, string demographicId)
        {
            return Api.GetSingleDemographic(Requests.CreateForGetSingleDemographic(mailingListId, demographicId));
        }

        /// <summary>
        /// This goes through UpdateEnumeratedDemographic. CreateSegment calls it only after
        /// checking the demographic's type, and before creating the segment.
        /// </summary>
        public LyrisCreateOrUpdateDemographicResponse PrepareActivityExecutionDemographic(RecordUid activityUid)
        {
            return Api.UpdateEnumeratedDemographic(Requests.CreateForPrepareActivityExecutionDemographic(activityUid));
        }

        public LyrisCreateSegmentResponse CreateSegmentForTargetGroup(RecordUid activityUid)
        {
            return Api.CreateSegment(Requests.CreateForCreateSegmentForTargetGroup(activityUid));
        }

        public LyrisGetSegmentsResponse GetSegments(RecordUid activityUid)
        {
            return Api.GetSegments(Requests.CreateForGetSegments(activityUid));
        }

        public LyrisGetSegmentContactsResponse GetSegmentContacts(string mailingListId, string segmentId)
        {
            return Api.GetSegmentContacts(Requests.CreateForGetSegmentContacts(mailingListId, segmentId));
        }

        /// <summary>
        /// Create and update take the same arguments. That lets TransferTargetGroupToLyris answer a
        /// ContactExists result of CreateContact by calling UpdateContact with the same bag,
        /// mappings and mailing list.
        /// </summary>
        public LyrisCreateContactResponse CreateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid)
        {
            return Api.CreateContact(Requests.CreateForCreateContact(targetGroupEntity, mappings, optionsUpdateType, mailingListId, activityExecutionUid));
        }

        public LyrisUpdateContactResponse UpdateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid)
        {
            return Api.UpdateContact(Requests.CreateForUpdateContact(targetGroupEntity, mappings, optionsUpdateType, mailingListId, activityExecutionUid));
        }

        public LyrisUpdateContactStateResponse UpdateContactState(string emailInLyris, string mailingListId, LyrisContactState lyrisContactState) => throw NotWritten();
        public LyrisCreateOrUpdateDemographicResponse UpdateDemographic(LyrisUpdateDemographicInfo updateDemographicInfo) => throw NotWritten();
        public LyrisGetContactResponse GetContact(LyrisTransferBusinessObjectBag targetGroupEntity, string mailingListId) => throw NotWritten();
        public LyrisGenerateSegmentResponse GenerateSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisDeleteSegmentResponse DeleteSegment(string mailingListId, string segmentId) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This call of the Lyris communication service is not written yet.");
        }
    }
}
