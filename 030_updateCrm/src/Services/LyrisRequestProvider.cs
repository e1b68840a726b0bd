using System;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped builder of the Lyris API requests from the CRM records: a message from its activity execution
    /// (subject, sender, format and bodies) and the activity's mailing list; the demographics requests for that mailing
    /// list. Written: the requests that the campaign management channel's Lyris calls reach; the others refuse.
    /// </summary>
    [Export(typeof(ILyrisRequestProvider), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisRequestProvider : ILyrisRequestProvider, IInitAndDisposableService
    {
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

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

        private LyrisBusinessService Business
        {
            get { return (LyrisBusinessService)_services.Get<ILyrisBusinessService>(); }
        }

        public LyrisCreateMessageRequest CreateForCreateMessage(RecordUid activityUid)
        {
            return FillMessage(new LyrisCreateMessageRequest(), Business.ReadExecution(activityUid));
        }

        public LyrisUpdateMessageRequest CreateForUpdateMessage(IBusinessObject activityExecution)
        {
            IBusinessObject execution = Business.ReadExecution(activityExecution.Uid);
            var request = FillMessage(new LyrisUpdateMessageRequest(), execution);
            request.MessageId = Business.GetLyrisMessageIdFromActivityExecution(execution);
            return request;
        }

        private T FillMessage<T>(T request, IBusinessObject execution) where T : LyrisMessageRequestBase
        {
            LyrisBusinessService business = Business;
            request.Subject = business.GetLyrisSubject(execution);
            request.EmailFrom = business.GetLyrisFromEmail(execution);
            request.NameFrom = business.GetLyrisFromName(execution);
            request.MessageFormat = business.GetLyrisEmailFormatType(execution) == LyrisEmailFormatType.Text ? "TEXT" : "HTML";
            request.MessageHtml = business.GetLyrisMessageHtmlContent(execution);
            request.MessageText = business.GetLyrisMessageTextContent(execution);
            request.MailingListId = MailingListOf(execution.Uid);
            return request;
        }

        private string MailingListOf(RecordUid activityUid)
        {
            return Business.GetLyrisMailingListIdFromActivity(LyrisBusinessService.ActivityOf(Business.ReadExecution(activityUid)));
        }

        public LyrisGetDemographicsRequest CreateForGetDemographics(RecordUid activityUid, LyrisGetDemographicsType getDemographicsType)
        {
            return new LyrisGetDemographicsRequest { Type = getDemographicsType, MailingListId = MailingListOf(activityUid) };
        }

        public LyrisEnableAttributesForMailingListRequest CreateForEnableDemographics(RecordUid activityUid, string[] demographicIds)
        {
            return new LyrisEnableAttributesForMailingListRequest { MailingListId = MailingListOf(activityUid), DemographicIdsToBeEnabled = demographicIds };
        }

        public LyrisCreateContactRequest CreateForCreateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid) => throw NotWritten();
        public LyrisGetMailingListsRequest CreateForGetMailingLists() => throw NotWritten();
        public LyrisCreateMailingListRequest CreateForCreateMailingList(string mailingListName) => throw NotWritten();
        public LyrisCreateDemographicRequest CreateForCreateDemographic(LyrisNewDemographicInfo demographicInfo) => throw NotWritten();
        public LyrisUpdateEnumeratedDemographicRequest CreateForUpdateEnumeratedDemographic(LyrisUpdateDemographicInfo updateDemographicInfo) => throw NotWritten();
        public LyrisUpdateContactRequest CreateForUpdateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid) => throw NotWritten();
        public LyrisUpdateContactStateRequest CreateForUpdateContactState(string emailInLyris, string mailingListId, LyrisContactState lyrisContactState) => throw NotWritten();
        public LyrisCreateSegmentRequest CreateForCreateSegmentForTargetGroup(RecordUid activityUid) => throw NotWritten();
        public LyrisGetSingleDemographicRequest CreateForGetActivityExecutionDemographic(RecordUid activityUid) => throw NotWritten();
        public LyrisGetSingleDemographicRequest CreateForGetSingleDemographic(string mailingListId, string demographicId) => throw NotWritten();
        public LyrisGetSegmentsRequest CreateForGetSegments(RecordUid activityUid) => throw NotWritten();
        public LyrisGetContactRequest CreateForGetContact(LyrisTransferBusinessObjectBag targetGroupEntity, string mailingListId) => throw NotWritten();
        public LyrisGenerateSegmentRequest CreateForGenerateSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisUpdateEnumeratedDemographicRequest CreateForPrepareActivityExecutionDemographic(RecordUid activityUid) => throw NotWritten();
        public LyrisDeleteSegmentRequest CreateForDeleteSegment(string mailingListId, string segmentId) => throw NotWritten();
        public LyrisGetSegmentContactsRequest CreateForGetSegmentContacts(string mailingListId, string segmentId) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This request of the Lyris request provider is not written yet.");
        }
    }
}
