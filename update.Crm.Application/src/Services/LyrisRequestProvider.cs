/*
 * Builds Lyris API request objects from CRM records for a session, resolving everything through
 * the service locator given to Init. Message requests read the activity execution through the
 * business service and copy its subject, sender, format, bodies and mailing list onto a shared
 * base request. Demographic, segment and contact requests all use the same execution id string,
 * from ExecutionIdOf, as the demographic option, the segment condition value and the contact's
 * demographic value. Contact requests also copy the mapped, non-empty field values of the linked
 * record. Init must run once before any request is built, and Dispose clears the locator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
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
    /// Session-scoped builder of the Lyris API requests from the CRM records: a message from its activity execution
    /// (subject, sender, format and bodies) and the activity's mailing list; the demographics, segment and contact
    /// requests for that mailing list (a contact carries its mapped CRM field values and the execution's id in the
    /// configured activity execution demographic). Written: the requests that the campaign management channel's Lyris
    /// calls and the target group transfer reach; the others refuse.
    /// </summary>
    [Export(typeof(ILyrisRequestProvider), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisRequestProvider : ILyrisRequestProvider, IInitAndDisposableService
    {
        /// <summary>
        /// Set only by Init and cleared by Dispose; every request method dereferences it, so calls
        /// before Init or after Dispose throw NullReferenceException.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            // A second Init without a Dispose in between throws, but Init after Dispose succeeds
            // because Dispose resets the field to null.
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
            // Resolved anew on every access and cast to the concrete class, so a different
            // ILyrisBusinessService implementation fails here with InvalidCastException.
            get { return (LyrisBusinessService)_services.Get<ILyrisBusinessService>(); }
        }

        public LyrisCreateMessageRequest CreateForCreateMessage(RecordUid activityUid)
        {
            return FillMessage(new LyrisCreateMessageRequest(), Business.ReadExecution(activityUid));
        }

        public LyrisUpdateMessageRequest CreateForUpdateMessage(IBusinessObject activityExecution)
        {
            // Passes the object's Uid, not the object, so the request holds whatever ReadExecution
            // returns for that uid rather than the caller's in-memory values.
            IBusinessObject execution = Business.ReadExecution(activityExecution.Uid);
            var request = FillMessage(new LyrisUpdateMessageRequest(), execution);
            // The message id is read from the same execution after FillMessage, so an update
            // request carries the base fields plus the id of the Lyris message to change.
            request.MessageId = Business.GetLyrisMessageIdFromActivityExecution(execution);
            return request;
        }

        private T FillMessage<T>(T request, IBusinessObject execution) where T : LyrisMessageRequestBase
        {
            // Caches the resolved service so the seven reads below do one locator lookup.
            LyrisBusinessService business = Business;
            request.Subject = business.GetLyrisSubject(execution);
            request.EmailFrom = business.GetLyrisFromEmail(execution);
            request.NameFrom = business.GetLyrisFromName(execution);
            // Only the Text format maps to "TEXT"; every other value of the format type, including
            // an unset one, becomes "HTML".
            request.MessageFormat = business.GetLyrisEmailFormatType(execution) == LyrisEmailFormatType.Text ? "TEXT" : "HTML";
            request.MessageHtml = business.GetLyrisMessageHtmlContent(execution);
            request.MessageText = business.GetLyrisMessageTextContent(execution);
            request.MailingListId = business.MailingListOf(execution);
            return request;
        }

        private string MailingListOf(RecordUid activityUid)
        {
            // Reads the execution again on each call, so each request built through this helper
            // costs one execution read.
            return Business.MailingListOf(Business.ReadExecution(activityUid));
        }

        public LyrisGetDemographicsRequest CreateForGetDemographics(RecordUid activityUid, LyrisGetDemographicsType getDemographicsType)
        {
            return new LyrisGetDemographicsRequest { Type = getDemographicsType, MailingListId = MailingListOf(activityUid) };
        }

        public LyrisEnableAttributesForMailingListRequest CreateForEnableDemographics(RecordUid activityUid, string[] demographicIds)
        {
            return new LyrisEnableAttributesForMailingListRequest { MailingListId = MailingListOf(activityUid), DemographicIdsToBeEnabled = demographicIds };
        }

        public LyrisCreateMailingListRequest CreateForCreateMailingList(string mailingListName)
        {
            return new LyrisCreateMailingListRequest { Name = mailingListName };
        }

        public LyrisCreateDemographicRequest CreateForCreateDemographic(LyrisNewDemographicInfo demographicInfo)
        {
            // Uses the explicit Type unless it is None, then DefaultType, then None; for example
            // Type None with DefaultType null gives None, and Type None with a DefaultType set
            // gives that DefaultType.
            return new LyrisCreateDemographicRequest
            {
                Name = demographicInfo.Name,
                DemographicType = demographicInfo.Type != LyrisDemographicType.None ? demographicInfo.Type : demographicInfo.DefaultType ?? LyrisDemographicType.None,
                Options = demographicInfo.Options,
                MailingListId = demographicInfo.MailingListId,
                Enabled = demographicInfo.Enabled
            };
        }

        /// <summary>The execution's id as a string: the option of the activity execution demographic that marks its contacts.</summary>
        internal static string ExecutionIdOf(IBusinessObject execution)
        {
            // Formatted with the invariant culture so the same record always yields the same
            // digits, for example record id 42 gives "42". The segment condition and the contact
            // value must match the demographic option added earlier character for character.
            return execution.Uid.RecordId.ToInt64().ToString(CultureInfo.InvariantCulture);
        }

        public LyrisGetSingleDemographicRequest CreateForGetActivityExecutionDemographic(RecordUid activityUid)
        {
            // The demographic id comes from the configuration provider on every call, so a
            // configuration change is seen by the next request.
            return CreateForGetSingleDemographic(MailingListOf(activityUid), _services.Get<ILyrisConfigurationProvider>().ActivityExecutionIdDemographicId);
        }

        public LyrisGetSingleDemographicRequest CreateForGetSingleDemographic(string mailingListId, string demographicId)
        {
            return new LyrisGetSingleDemographicRequest { MailingListId = mailingListId, DemographicId = demographicId };
        }

        /// <summary>Adds the execution's id to the options of the activity execution demographic.</summary>
        public LyrisUpdateEnumeratedDemographicRequest CreateForPrepareActivityExecutionDemographic(RecordUid activityUid)
        {
            // The execution is read once and used for both the option value and the mailing list,
            // so they always refer to the same record.
            IBusinessObject execution = Business.ReadExecution(activityUid);
            return new LyrisUpdateEnumeratedDemographicRequest
            {
                IdInLyris = _services.Get<ILyrisConfigurationProvider>().ActivityExecutionIdDemographicId,
                DemographicType = LyrisDemographicType.MultipleSelectList,
                Options = new[] { ExecutionIdOf(execution) },
                MailingListId = Business.MailingListOf(execution),
                Enabled = true,
                OptionsUpdateType = LyrisMultiSelectDemographicOptionsUpdateType.AddOptions
            };
        }

        /// <summary>The segment of the contacts that have the execution's id in the activity execution demographic.</summary>
        public LyrisCreateSegmentRequest CreateForCreateSegmentForTargetGroup(RecordUid activityUid)
        {
            IBusinessObject execution = Business.ReadExecution(activityUid);
            // The segment name needs the activity's name, which lives on the activity record, not
            // on the execution.
            RecordUid activity = LyrisBusinessService.ActivityOf(execution);
            // Only ActName is read, so the record holds just the field that the name format uses.
            var activityRecord = new BusinessObject(_services.GetInfoAreaService("AK"), activity.RecordId);
            activityRecord.Read(ActivityFieldIds.ActName);
            return new LyrisCreateSegmentRequest
            {
                Name = String.Format(CultureInfo.InvariantCulture, "{0} ({1})", activityRecord.Get(ActivityFieldIds.ActName), ExecutionIdOf(execution)),
                MailingListId = Business.MailingListOf(execution),
                Conditions = new List<LyrisSegmentDemographicCondition>
                {
                    new LyrisSegmentDemographicCondition { DemographicId = _services.Get<ILyrisConfigurationProvider>().ActivityExecutionIdDemographicId, Value = ExecutionIdOf(execution) }
                }
            };
        }

        public LyrisGetSegmentsRequest CreateForGetSegments(RecordUid activityUid)
        {
            return new LyrisGetSegmentsRequest { MailingListId = MailingListOf(activityUid) };
        }

        public LyrisGetSegmentContactsRequest CreateForGetSegmentContacts(string mailingListId, string segmentId)
        {
            return new LyrisGetSegmentContactsRequest { MailingListId = mailingListId, SegmentId = segmentId };
        }

        public LyrisCreateContactRequest CreateForCreateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid)
        {
            return FillContact(new LyrisCreateContactRequest(), targetGroupEntity, mappings, optionsUpdateType, mailingListId, activityExecutionUid);
        }

        public LyrisUpdateContactRequest CreateForUpdateContact(LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid)
        {
            var request = FillContact(new LyrisUpdateContactRequest(), targetGroupEntity, mappings, optionsUpdateType, mailingListId, activityExecutionUid);
            // The Lyris contact id stored on the target group record is the address the contact
            // currently has in Lyris.
            string current = targetGroupEntity.BusinessObjectAG.Get(ActivityTargetGroupFieldIds.LyrisContactId);
            // With no stored id the new address is used, so a contact that was never transferred
            // gets CurrentEmail equal to its own Email.
            request.CurrentEmail = String.IsNullOrEmpty(current) ? request.Contact.Email : current;
            request.EmailShouldBeUpdated = !String.Equals(request.CurrentEmail, request.Contact.Email, StringComparison.OrdinalIgnoreCase);
            return request;
        }

        /// <summary>
        /// The contact: the e-mail address of the member's person or company, the values of the mapped fields of that
        /// record that are not empty, and the execution's id in the configured activity execution demographic.
        /// </summary>
        private T FillContact<T>(T request, LyrisTransferBusinessObjectBag targetGroupEntity, LyrisDemographicMapping[] mappings, LyrisMultiSelectDemographicOptionsUpdateType optionsUpdateType, string mailingListId, RecordUid activityExecutionUid)
            where T : LyrisCreateOrUpdateContactRequest
        {
            IBusinessObject linked = targetGroupEntity.LinkedBusinessObject;
            // A null mapping array is treated as empty. A mapping is kept only if it has a
            // demographic id, belongs to the linked record's info area and that field is not
            // empty, and the kept values stay in mapping order.
            var values = (mappings ?? new LyrisDemographicMapping[0])
                .Where(m => !String.IsNullOrEmpty(m.DemographicId) && m.InfoAreaId == linked.InfoArea.InfoAreaId && !linked.IsEmpty(m.FieldId))
                .Select(m => new LyrisDemographicValue { DemographicId = m.DemographicId, Value = linked.Get(m.FieldId) })
                .ToList();
            // The execution value is appended after the mapped values and only when a demographic
            // id is configured, so without one the contact carries only the mapped fields.
            string executionDemographicId = _services.Get<ILyrisConfigurationProvider>().ActivityExecutionIdDemographicId;
            if (!String.IsNullOrEmpty(executionDemographicId))
            {
                // Reads the execution on every contact, so a transfer of many contacts does one
                // execution read per contact.
                values.Add(new LyrisDemographicValue { DemographicId = executionDemographicId, Value = ExecutionIdOf(Business.ReadExecution(activityExecutionUid)) });
            }

            request.MailingListId = mailingListId;
            request.OptionsUpdateType = optionsUpdateType;
            // The address comes from the target group record BusinessObjectAG, while the
            // demographic values come from the linked record.
            request.Contact = new LyrisContact { Email = Business.GetLyrisContactEmail(targetGroupEntity.BusinessObjectAG), DemographicValues = values };
            return request;
        }

        public LyrisGetMailingListsRequest CreateForGetMailingLists() => throw NotWritten();
        public LyrisUpdateEnumeratedDemographicRequest CreateForUpdateEnumeratedDemographic(LyrisUpdateDemographicInfo updateDemographicInfo) => throw NotWritten();
        public LyrisUpdateContactStateRequest CreateForUpdateContactState(string emailInLyris, string mailingListId, LyrisContactState lyrisContactState) => throw NotWritten();
        public LyrisGetContactRequest CreateForGetContact(LyrisTransferBusinessObjectBag targetGroupEntity, string mailingListId) => throw NotWritten();
        public LyrisGenerateSegmentRequest CreateForGenerateSegment(RecordUid activityUid) => throw NotWritten();
        public LyrisDeleteSegmentRequest CreateForDeleteSegment(string mailingListId, string segmentId) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This request of the Lyris request provider is not written yet.");
        }
    }
}
