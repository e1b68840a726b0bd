using System;
using System.Linq;
using System.Threading.Tasks;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped Lyris operations: they call Lyris through the communication service and record the outcome in the
    /// CRM. Written: transferring an activity execution as a message to its activity's mailing list, listing the mailing
    /// lists and enabling the mapped demographics; the others refuse. A Lyris that cannot be reached makes the reply fail
    /// with its message.
    /// </summary>
    [Export(typeof(ILyrisOperationsService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisOperationsService : ILyrisOperationsService, IInitAndDisposableService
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

        private ILyrisCommunicationService Communication
        {
            get { return _services.Get<ILyrisCommunicationService>(); }
        }

        /// <summary>
        /// Creates the execution's message in the activity's mailing list, or updates it when the execution has one, and
        /// keeps the message id on the execution.
        /// </summary>
        public TransferActivityToLyrisReply TransferActivityToLyris(RecordUid activityExecutionUid)
        {
            var business = (LyrisBusinessService)_services.Get<ILyrisBusinessService>();
            IBusinessObject execution = business.ReadExecution(activityExecutionUid);
            string mailingListId = business.GetLyrisMailingListIdFromActivity(LyrisBusinessService.ActivityOf(execution));
            if (String.IsNullOrEmpty(mailingListId))
            {
                return new TransferActivityToLyrisReply { Result = TransferActivityToLyrisResult.NoMailingListAttached };
            }

            string messageId = business.GetLyrisMessageIdFromActivityExecution(execution);
            LyrisResponseBase response;
            try
            {
                if (String.IsNullOrEmpty(messageId))
                {
                    var created = Communication.CreateMessage(execution.Uid);
                    messageId = created.MessageId;
                    response = created;
                }
                else
                {
                    response = Communication.UpdateMessage(execution);
                }
            }
            catch (LyrisCommunicationException e)
            {
                response = new LyrisResponseBase { Result = LyrisApiCallResult.Error, ErrorMessage = e.Message };
            }

            if (response.Result != LyrisApiCallResult.Success)
            {
                return new TransferActivityToLyrisReply { Result = TransferActivityToLyrisResult.MessageCreationError, LyrisMailingListId = mailingListId, ErrorMessage = response.ErrorMessage };
            }

            business.SaveLyrisMessageId(messageId, execution.Uid);
            return new TransferActivityToLyrisReply
            {
                Result = TransferActivityToLyrisResult.Success,
                LyrisMessageId = messageId,
                LyrisMailingListId = mailingListId,
                LyrisMessageUrl = business.ConstructLyrisMessageUrl(messageId, mailingListId),
                LyrisMailingListUrl = business.ConstructLyrisMailingListUrl(mailingListId)
            };
        }

        public LyrisGetMailingListsReply GetLyrisMailingLists()
        {
            LyrisGetMailingListsResponse response;
            try
            {
                response = Communication.GetMailingLists();
            }
            catch (LyrisCommunicationException e)
            {
                return new LyrisGetMailingListsReply { ErrorMessage = e.Message };
            }

            var business = _services.Get<ILyrisBusinessService>();
            return new LyrisGetMailingListsReply
            {
                Success = response.Result == LyrisApiCallResult.Success,
                ErrorMessage = response.ErrorMessage,
                MailingLists = response.MailingLists == null ? null : response.MailingLists
                    .Select(l => new LyrisMailingList { Id = l.Id, Name = l.Name, Url = business.ConstructLyrisMailingListUrl(l.Id) }).ToList()
            };
        }

        /// <summary>Enables the demographics that the mappings name for the activity's mailing list.</summary>
        public LyrisEnableDemographicsReply EnableMappedDemographics(RecordUid activityUid, LyrisDemographicMapping[] mappings)
        {
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            string[] demographicIds = mappings.Select(m => m.DemographicId).Where(id => !String.IsNullOrEmpty(id)).Distinct().ToArray();
            try
            {
                var response = Communication.EnableDemographics(activityUid, demographicIds);
                return new LyrisEnableDemographicsReply { Success = response.Result == LyrisApiCallResult.Success, ErrorMessage = response.ErrorMessage };
            }
            catch (LyrisCommunicationException e)
            {
                return new LyrisEnableDemographicsReply { ErrorMessage = e.Message };
            }
        }

        public Task CreateOrUpdateContactAsync(IBusinessObject activityTargetGroup, RecordUid activityUid) => throw NotWritten();
        public Task UpdateContactAsync(IBusinessObject activityTargetGroup) => throw NotWritten();
        public Task UpdateContactStateAsync(RecordUid activityTargetGroupUid, string emailInLyris, string mailingListId, LyrisContactState lyrisContactState) => throw NotWritten();
        public Task GetUpdateMessageTask(IBusinessObject activityExecution) => throw NotWritten();
        public LyrisGetMailingListByIdReply GetLyrisMailingListById(string lyrisMailingListId) => throw NotWritten();
        public LyrisCreateMailingListReply CreateMailingList(string name) => throw NotWritten();
        public ScheduleTransferTargetGroupToLyrisReply ScheduleTransferTargetGroupToLyris(RecordUid activityUid) => throw NotWritten();
        public TransferTargetGroupToLyrisWithSegmentReply TransferTargetGroupToLyris(RecordUid activityUid) => throw NotWritten();
        public LyrisCreateDemographicReply CreateDemographic(LyrisNewDemographicInfo demographicInfo) => throw NotWritten();
        public LyrisCreateSegmentReply CreateSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisGetSegmentReply GetSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisDeleteSegmentReply DeleteSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisGetSegmentContactsReply GetSegmentContacts(string mailingListId, string segmentId) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This Lyris operation is not written yet.");
        }
    }
}
