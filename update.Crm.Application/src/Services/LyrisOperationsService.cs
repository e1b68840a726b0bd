/*
 * Each public operation reads the activity execution through LyrisBusinessService and checks its
 * preconditions in the CRM. It then calls Lyris through the communication service and turns the
 * response into a reply, writing ids back to the CRM only after Lyris answered with success. A
 * LyrisCommunicationException is caught, either by Safely or by a local try/catch, and becomes a
 * failed reply, while other exceptions pass through. The segment and target group operations rely
 * on the mappings kept by LyrisDemographicsMappingStorageService and on the configured activity
 * execution demographic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped Lyris operations: they call Lyris through the communication service and record the outcome in the
    /// CRM. Written: transferring an activity execution as a message to its activity's mailing list, listing, finding and
    /// creating mailing lists, creating and enabling demographics, creating and finding the execution's segment and its
    /// contacts, and the target group transfer (scheduled as a to-do of the server's Lyris transfer job, type 23); the
    /// others refuse. A Lyris that cannot be reached makes the reply fail with its message.
    /// </summary>
    [Export(typeof(ILyrisOperationsService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisOperationsService : ILyrisOperationsService, IInitAndDisposableService
    {
        /// <summary>
        /// This is set by Init and cleared by Dispose. Both service properties below resolve
        /// through it on every access.
        /// </summary>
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
        /// The cast throws InvalidCastException if the registered ILyrisBusinessService is of
        /// another type. Operations read this property once into a local because each access
        /// resolves it again.
        /// </summary>
        private LyrisBusinessService Business
        {
            get { return (LyrisBusinessService)_services.Get<ILyrisBusinessService>(); }
        }

        /// <summary>The response of the call; an error response with its message when Lyris cannot be reached.</summary>
        private static T Safely<T>(Func<T> call) where T : LyrisResponseBase, new()
        {
            // Only LyrisCommunicationException is turned into a response, and any other exception
            // of the call reaches the caller. The new() constraint allows
            // Safely<LyrisResponseBase>, whose error response has the base type.
            try
            {
                return call();
            }
            catch (LyrisCommunicationException e)
            {
                // Apart from Result and ErrorMessage, the error response keeps every field at its
                // default. For example, CreateMailingList then reports a null MailingListId.
                return new T { Result = LyrisApiCallResult.Error, ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Creates the execution's message in the activity's mailing list, or updates it when the execution has one, and
        /// keeps the message id on the execution.
        /// </summary>
        public TransferActivityToLyrisReply TransferActivityToLyris(RecordUid activityExecutionUid)
        {
            LyrisBusinessService business = Business;
            IBusinessObject execution = business.ReadExecution(activityExecutionUid);
            string mailingListId = business.MailingListOf(execution);
            // Without a mailing list on the activity, nothing is sent to Lyris.
            if (String.IsNullOrEmpty(mailingListId))
            {
                return new TransferActivityToLyrisReply { Result = TransferActivityToLyrisResult.NoMailingListAttached };
            }

            string messageId = business.GetLyrisMessageIdFromActivityExecution(execution);
            LyrisResponseBase response = Safely<LyrisResponseBase>(() =>
            {
                // An empty stored id means no message exists yet. The message is then created and
                // its new id is captured through the closure. Otherwise the existing message is
                // updated and messageId keeps the value read.
                if (String.IsNullOrEmpty(messageId))
                {
                    var created = Communication.CreateMessage(execution.Uid);
                    messageId = created.MessageId;
                    return created;
                }

                return Communication.UpdateMessage(execution);
            });

            // On failure nothing is written to the execution. The next transfer therefore chooses
            // between create and update by the id stored before.
            if (response.Result != LyrisApiCallResult.Success)
            {
                return new TransferActivityToLyrisReply { Result = TransferActivityToLyrisResult.MessageCreationError, LyrisMailingListId = mailingListId, ErrorMessage = response.ErrorMessage };
            }

            // The id is saved on every success, including updates, where it rewrites the same
            // value.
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
            // A local try/catch is used because this reply has Success and a list rather than a
            // Result. An unreachable Lyris yields Success false, the exception's message and a
            // null list.
            try
            {
                response = Communication.GetMailingLists();
            }
            catch (LyrisCommunicationException e)
            {
                return new LyrisGetMailingListsReply { ErrorMessage = e.Message };
            }

            // Resolved through the interface, since only ConstructLyrisMailingListUrl is needed.
            var business = _services.Get<ILyrisBusinessService>();
            // A response without mailing lists gives a null list, not an empty one. Each list gets
            // its URL built from its id.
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

            // Empty ids are dropped and repeated ids are sent once, keeping the first order. For
            // example, mappings naming 'd1', null, 'd1' and 'd2' send ['d1', 'd2'].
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

        public LyrisGetMailingListByIdReply GetLyrisMailingListById(string lyrisMailingListId)
        {
            // Every lookup fetches the full list of mailing lists and matches the id with ordinal
            // string equality.
            LyrisGetMailingListsReply mailingLists = GetLyrisMailingLists();
            if (!mailingLists.Success)
            {
                return new LyrisGetMailingListByIdReply { ErrorMessage = mailingLists.ErrorMessage };
            }

            LyrisMailingList mailingList = mailingLists.MailingLists.FirstOrDefault(l => l.Id == lyrisMailingListId);
            // An id that Lyris does not list yields Success false with a message naming the id,
            // formatted with the invariant culture.
            return mailingList == null
                ? new LyrisGetMailingListByIdReply { ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Lyris has no mailing list '{0}'.", lyrisMailingListId) }
                : new LyrisGetMailingListByIdReply { Success = true, MailingList = mailingList };
        }

        public LyrisCreateMailingListReply CreateMailingList(string name)
        {
            // T is inferred as LyrisCreateMailingListResponse, so after a communication failure
            // Success is false and MailingListId is null.
            var response = Safely(() => Communication.CreateMailingList(name));
            return new LyrisCreateMailingListReply { Success = response.Result == LyrisApiCallResult.Success, ErrorMessage = response.ErrorMessage, MailingListId = response.MailingListId };
        }

        public LyrisCreateDemographicReply CreateDemographic(LyrisNewDemographicInfo demographicInfo)
        {
            // Checked before Lyris is called because the reply takes DemographicName from this
            // argument.
            if (demographicInfo == null)
            {
                throw new ArgumentNullException("demographicInfo");
            }

            try
            {
                var response = Communication.CreateDemographic(demographicInfo);
                // The name comes from the request, not from Lyris, so it is set even when the
                // response reports failure.
                return new LyrisCreateDemographicReply
                {
                    Success = response.Result == LyrisApiCallResult.Success,
                    ErrorMessage = response.ErrorMessage,
                    DemographicId = response.DemographicId,
                    DemographicName = demographicInfo.Name
                };
            }
            catch (LyrisCommunicationException e)
            {
                return new LyrisCreateDemographicReply { ErrorMessage = e.Message };
            }
        }

        /// <summary>
        /// Creates the segment of the execution's contacts: the configured activity execution demographic (a multiple
        /// select list of the mailing list) gets the execution's id as option, and the segment holds the contacts with
        /// that option; its id is kept on the execution.
        /// </summary>
        public LyrisCreateSegmentReply CreateSegment(RecordUid activityUid)
        {
            LyrisBusinessService business = Business;
            IBusinessObject execution = business.ReadExecution(activityUid);
            // Nothing is sent to Lyris unless the activity execution demographic id is configured.
            if (!business.IsActivityExecutionIdDemographicIdConfigured())
            {
                return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.ActivityExecutionDemographicIsNotConfigured };
            }

            try
            {
                // The steps run in this order and stop at the first failure: read the demographic,
                // check its type, prepare its option for the execution, then create the segment.
                var demographic = Communication.GetActivityExecutionDemographic(execution.Uid);
                if (demographic.Result != LyrisApiCallResult.Success)
                {
                    return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.CouldNotRetrieveActivityExecutionDemographic, ErrorMessage = demographic.ErrorMessage };
                }

                // Any type other than MultipleSelectList or MultipleCheckbox stops here before the
                // demographic is changed in Lyris.
                if (demographic.Demographic.Type != LyrisDemographicType.MultipleSelectList && demographic.Demographic.Type != LyrisDemographicType.MultipleCheckbox)
                {
                    return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.ActivityExecutionDemographicNotMultiSelectList };
                }

                var prepared = Communication.PrepareActivityExecutionDemographic(execution.Uid);
                if (prepared.Result != LyrisApiCallResult.Success)
                {
                    return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.CouldNotUpdateActivityExecutionDemographic, ErrorMessage = prepared.ErrorMessage };
                }

                var created = Communication.CreateSegmentForTargetGroup(execution.Uid);
                if (created.Result != LyrisApiCallResult.Success)
                {
                    return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.CouldNotCreateSegment, ErrorMessage = created.ErrorMessage };
                }

                // Only a segment that Lyris created is saved. GetSegment later looks segments up
                // by this stored id.
                business.SaveLyrisSegmentId(execution.Uid, created.SegmentId);
                // The URL is built with the mailing list id of the demographic that Lyris
                // returned, whereas GetSegment uses the activity's mailing list.
                return new LyrisCreateSegmentReply
                {
                    Result = LyrisCreateSegmentResult.Success,
                    SegmentId = created.SegmentId,
                    SegmentName = created.SegmentName,
                    SegmentUrl = business.ConstructLyrisSegmentUrl(created.SegmentId, demographic.Demographic.MailingListId)
                };
            }
            catch (LyrisCommunicationException e)
            {
                // A communication failure in any of the four steps is reported as
                // CouldNotCreateSegment, whichever step it hit.
                return new LyrisCreateSegmentReply { Result = LyrisCreateSegmentResult.CouldNotCreateSegment, ErrorMessage = e.Message };
            }
        }

        public LyrisGetSegmentReply GetSegment(RecordUid activityUid)
        {
            LyrisBusinessService business = Business;
            IBusinessObject execution = business.ReadExecution(activityUid);
            string segmentId = execution.Get(ActivityExecutionFieldIds.LyrisSegmentId);
            // Without a stored segment id, Lyris is not asked at all.
            if (String.IsNullOrEmpty(segmentId))
            {
                return new LyrisGetSegmentReply { Result = LyrisGetSegmentResult.NoSegmentAttachedToActivity };
            }

            LyrisGetSegmentsResponse segments = Safely(() => Communication.GetSegments(execution.Uid));
            if (segments.Result != LyrisApiCallResult.Success)
            {
                return new LyrisGetSegmentReply { Result = LyrisGetSegmentResult.ErrorDuringRetrievingSegments };
            }

            // The stored id must match a segment Lyris still lists for the activity; any other
            // outcome gives SegmentNotFound.
            LyrisSegment segment = segments.Segments.FirstOrDefault(g => g.Id == segmentId);
            if (segment == null)
            {
                return new LyrisGetSegmentReply { Result = LyrisGetSegmentResult.SegmentNotFound };
            }

            // The URL is set on the segment object taken from the response before it is returned.
            segment.Url = business.ConstructLyrisSegmentUrl(segment.Id, business.MailingListOf(execution));
            return new LyrisGetSegmentReply { Result = LyrisGetSegmentResult.Success, Segment = segment };
        }

        public LyrisGetSegmentContactsReply GetSegmentContacts(string mailingListId, string segmentId)
        {
            // Any failure, including an unreachable Lyris, gives Error with neither a message nor
            // contacts.
            var response = Safely(() => Communication.GetSegmentContacts(mailingListId, segmentId));
            return response.Result == LyrisApiCallResult.Success
                ? new LyrisGetSegmentContactsReply { Result = LyrisGetSegmentContactsResult.Success, Contacts = response.Contacts }
                : new LyrisGetSegmentContactsReply { Result = LyrisGetSegmentContactsResult.Error };
        }

        /// <summary>
        /// Schedules the transfer of the activity's target group when it can be started: a to-do of the server user (the
        /// configuration's UpdateServer.RepID) for the Lyris transfer job with no due date, which the server's MonitorTodos job
        /// runs at its next look.
        /// </summary>
        public ScheduleTransferTargetGroupToLyrisReply ScheduleTransferTargetGroupToLyris(RecordUid activityUid)
        {
            LyrisBusinessService business = Business;
            IBusinessObject execution = business.ReadExecution(activityUid);
            TransferTargetGroupToLyrisOverview overview = business.GetTransferTargetGroupToLyrisOverview(execution);
            // Any status other than CanBeStarted is returned as error text ending in the status's
            // enum name. Nothing is scheduled in that case.
            if (overview.Status != TransferTargetGroupToLyrisPreconditionStatus.CanBeStarted)
            {
                return new ScheduleTransferTargetGroupToLyrisReply
                {
                    ErrorMessage = String.Format(CultureInfo.InvariantCulture, "The transfer of the target group cannot be started: {0}.", overview.Status)
                };
            }

            RecordUid activity = LyrisBusinessService.ActivityOf(execution);
            // The scheduler's result supplies the uid of the to-do that is updated next. The job
            // parameter is built from the activity, not from the execution.
            IBusinessObject scheduled = _services.Get<ISchedulerService>().Schedule(new ScheduleRequest
            {
                TodoType = TodoType.Owner,
                Request = LyrisBusinessService.TransferJobParameter(activity)
            });
            // The to-do is opened by the record id of the scheduled uid, with catalog values
            // encoded as numbers. That is why the dashboard state is set as an int.
            var todo = new BusinessObject(_services.GetInfoAreaService("TD"), scheduled.Uid.RecordId) { CatalogValueEncoding = CatalogValueEncoding.NumericValue };
            todo.Set((int)Todo.Fields.DashboardState, (int)TodoStarted.Today);
            // The to-do text names the activity by its reference string.
            todo.Set(21, "Lyris transfer of " + _services.GetInfoAreaService("AK").ReadReferenceString(activity.RecordId));
            // Both values are written in one update. The reply carries the scheduler's uid, not
            // the reopened record.
            todo.Update();
            return new ScheduleTransferTargetGroupToLyrisReply { Success = true, ScheduledToDoUid = scheduled.Uid };
        }

        /// <summary>
        /// Adds the members of the activity's target group that are to be transferred as contacts to the activity's mailing
        /// list (a contact that the list holds already is updated) with the values of the mapped demographics and the
        /// execution's id; a transferred member keeps its contact e-mail address and the mailing list.
        /// </summary>
        public TransferTargetGroupToLyrisWithSegmentReply TransferTargetGroupToLyris(RecordUid activityUid)
        {
            LyrisBusinessService business = Business;
            IBusinessObject execution = business.ReadExecution(activityUid);
            // The reply is filled in as the transfer goes, so an early return carries only Result
            // and ErrorMessage.
            var reply = new TransferTargetGroupToLyrisWithSegmentReply();
            string mailingListId = business.MailingListOf(execution);
            if (String.IsNullOrEmpty(mailingListId))
            {
                reply.Result = TransferTargetGroupToLyrisResult.NotTransferred;
                reply.ErrorMessage = "The activity names no Lyris mailing list.";
                return reply;
            }

            // Mappings without a demographic are left out, so their fields are neither read nor
            // sent.
            LyrisDemographicMapping[] mappings = _services.Get<ILyrisDemographicsMappingStorageService>().GetCurrentCrmFieldsToLyrisDemographicsMappings(execution)
                .Where(m => !String.IsNullOrEmpty(m.DemographicId)).ToArray();
            // Only the Result of this response is read. It stops the transfer before any member is
            // sent when Lyris cannot list the enabled demographics.
            LyrisGetDemographicsResponse demographics = Safely(() => Communication.GetDemographics(execution.Uid, LyrisGetDemographicsType.OnlyEnabledWithDetails));

            if (demographics.Result != LyrisApiCallResult.Success)
            {
                reply.Result = TransferTargetGroupToLyrisResult.ErrorDuringRetrievingDemographics;
                reply.ErrorMessage = demographics.ErrorMessage;
                return reply;
            }

            var errors = new List<LyrisTransferContactError>();
            var members = business.GetTargetGroupEntitiesToTransferToLyris(execution).ToList();
            // All members are handled in one pass, so both counts are the same number.
            reply.TotalEntities = reply.EntitiesInChunk = members.Count;
            foreach (IBusinessObject member in members)
            {
                RecordUid contactUid = LyrisBusinessService.ContactOf(member);
                var contact = new BusinessObject(_services.GetInfoAreaService(contactUid.InfoAreaId), contactUid.RecordId);
                // Only the fields mapped for the contact's own info area are read. For example,
                // with mappings for KP fields 2 and 5 and FI field 3, a KP contact reads fields 2
                // and 5.
                contact.Read(mappings.Where(m => m.InfoAreaId == contactUid.InfoAreaId).Select(m => m.FieldId).ToArray());
                var bag = new LyrisTransferBusinessObjectBag { BusinessObjectAG = member };
                // A contact in info area KP goes into BusinessObjectKP, and a contact in any other
                // info area goes into BusinessObjectFI.
                if (contactUid.InfoAreaId == "KP")
                {
                    bag.BusinessObjectKP = contact;
                }
                else
                {
                    bag.BusinessObjectFI = contact;
                }

                // When CreateContact answers ContactExists, the same contact is sent again through
                // UpdateContact. Both calls pass AddOptions.
                LyrisResponseBase response = Safely<LyrisResponseBase>(() =>
                {
                    LyrisResponseBase created = Communication.CreateContact(bag, mappings, LyrisMultiSelectDemographicOptionsUpdateType.AddOptions, mailingListId, execution.Uid);
                    return created.Result == LyrisApiCallResult.ContactExists
                        ? Communication.UpdateContact(bag, mappings, LyrisMultiSelectDemographicOptionsUpdateType.AddOptions, mailingListId, execution.Uid)
                        : created;
                });
                // Anything but Success counts as an error. ContactExists counts only when it came
                // from the update.
                string error = response.Result == LyrisApiCallResult.Success ? null : response.ErrorMessage;

                // A failed member is recorded with its contact's reference string and skipped. One
                // failure does not stop the remaining members.
                if (error != null)
                {
                    errors.Add(new LyrisTransferContactError
                    {
                        Result = LyrisTransferContactResult.LyrisError,
                        Message = error,
                        TargetGroupEntityUserFriendlyDescription = _services.GetInfoAreaService(contactUid.InfoAreaId).ReadReferenceString(contactUid.RecordId)
                    });
                    continue;
                }

                // This is written only after Lyris accepted the contact. The contact id stored is
                // the e-mail address the business service reads from the member.
                member.Set(ActivityTargetGroupFieldIds.LyrisContactId, business.GetLyrisContactEmail(member));
                member.Set(ActivityTargetGroupFieldIds.LyrisMailingListId, mailingListId);
                member.Update();
                reply.SuccessfullyTransferred++;
            }

            reply.Errors = errors.ToArray();
            reply.NotTransferred = errors.Count;
            // For example, 10 members with 3 errors give PartiallyTransferred, 7 transferred and 3
            // not. 10 failures give NotTransferred, and no members give Success with both counts
            // 0.
            reply.Result = errors.Count == 0 ? TransferTargetGroupToLyrisResult.Success
                : reply.SuccessfullyTransferred == 0 ? TransferTargetGroupToLyrisResult.NotTransferred
                : TransferTargetGroupToLyrisResult.PartiallyTransferred;
            return reply;
        }

        public Task CreateOrUpdateContactAsync(IBusinessObject activityTargetGroup, RecordUid activityUid) => throw NotWritten();
        public Task UpdateContactAsync(IBusinessObject activityTargetGroup) => throw NotWritten();
        public Task UpdateContactStateAsync(RecordUid activityTargetGroupUid, string emailInLyris, string mailingListId, LyrisContactState lyrisContactState) => throw NotWritten();
        public Task GetUpdateMessageTask(IBusinessObject activityExecution) => throw NotWritten();
        public LyrisDeleteSegmentReply DeleteSegment(RecordUid activityUid) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This Lyris operation is not written yet.");
        }
    }
}
