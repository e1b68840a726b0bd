/*
 * Reads and writes the Lyris fields of activities (AK), their executions (AD), target group
 * members (AG) and responses (AN) through the session's info area services, and combines them with
 * replies from the Lyris operations, communication and API services. Most public members accept an
 * activity or an execution uid and pass it through ReadExecution, which resolves both to one
 * execution record read with ExecutionFields. ActivityOf leads back to the activity, and
 * TargetGroup lists that activity's members. Init must run once before any other member, because
 * every look-up goes through the stored locator. States such as the message status and the
 * transfer overview are computed from the records on each call and are never cached.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped Lyris business service. Written: the look-up of the activity target groups (AG) of a Lyris contact,
    /// which the Lyris sync middleware consumer (update.PlugIns.Lyris.SyncMiddleware.Consumer) calls for each contact update, and the members that the
    /// campaign management channel's Lyris calls reach (state, e-mail format, mandatory fields, transfer overview,
    /// demographic field candidates and mappings, new demographics, message and segment ids and URLs, the segment's
    /// contacts, response URLs) and the look-ups of the sync middleware consumer. The others are not written yet and refuse.
    /// </summary>
    [Export(typeof(ILyrisBusinessService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisBusinessService : ILyrisBusinessService, IInitAndDisposableService
    {
        /// <summary>
        /// Set only by Init and cleared by Dispose; every member that touches records or services
        /// reads through it.
        /// </summary>
        private IServiceLocator _services;

        /// <summary>
        /// Accepts a locator only once: a second call throws even with the same locator, so the
        /// service must be disposed (which resets the field to null) before it can be initialized
        /// again.
        /// </summary>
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

        /// <summary>
        /// Only drops the reference; nothing obtained through the locator is disposed here.
        /// </summary>
        public void Dispose()
        {
            _services = null;
        }

        /// <summary>
        /// The target groups whose Lyris contact is <paramref name="lyrisContactId"/> (its e-mail address) in the mailing
        /// list, and of the message when <paramref name="messageId"/> is given.
        /// </summary>
        public IEnumerable<IBusinessObject> GetTargetGroupEntities(string lyrisContactId, string mailingListId, string messageId)
        {
            // The contact and mailing list conditions always apply. The message condition is added
            // only when messageId is not null, so an empty string still filters for members with
            // an empty message id.
            FilterNodeBase filter = Filter.Equals(ActivityTargetGroupFieldIds.LyrisContactId, lyrisContactId)
                & Filter.Equals(ActivityTargetGroupFieldIds.LyrisMailingListId, mailingListId);
            if (messageId != null)
            {
                filter &= Filter.Equals(ActivityTargetGroupFieldIds.LyrisMessageId, messageId);
            }

            // ToList runs the query at once, so the caller gets a finished list rather than a
            // deferred query.
            return _services.GetInfoAreaService("AG").Find().Where(filter).Execute().ToList();
        }

        // The activity execution (AD) fields that the Lyris members read and write.
        private static readonly int[] ExecutionFields =
        {
            ActivityExecutionFieldIds.ActivityStatNo, ActivityExecutionFieldIds.ActivitySeqNo, ActivityExecutionFieldIds.EmailSendAs,
            ActivityExecutionFieldIds.EmailFrom, ActivityExecutionFieldIds.Subject, ActivityExecutionFieldIds.EmailBodyFile,
            ActivityExecutionFieldIds.EmailBodyFileTXT, ActivityExecutionFieldIds.LyrisMessageId, ActivityExecutionFieldIds.LyrisFromName,
            ActivityExecutionFieldIds.LyrisSegmentId
        };

        /// <summary>
        /// The AG fields that TargetGroup selects: the company and person keys that ContactOf
        /// needs, the inactive flag, and the Lyris contact, message and mailing list ids that the
        /// transfer and segment members compare and write.
        /// </summary>
        private static readonly int[] TargetGroupFields =
        {
            ActivityTargetGroupFieldIds.CoGrp, ActivityTargetGroupFieldIds.CoNo, ActivityTargetGroupFieldIds.PeGrp, ActivityTargetGroupFieldIds.PeNo,
            ActivityTargetGroupFieldIds.Inactive, ActivityTargetGroupFieldIds.LyrisContactId, ActivityTargetGroupFieldIds.LyrisMessageId,
            ActivityTargetGroupFieldIds.LyrisMailingListId
        };

        /// <summary>The to-do job type of a scheduled transfer of a target group to Lyris (the server's LyrisTransfer job).</summary>
        internal const string LyrisTransferJobType = "23";

        /// <summary>
        /// Fetched from the locator on every access, so FillUrlTemplate and GetLyrisState each ask
        /// the locator again for every setting they read.
        /// </summary>
        private ILyrisConfigurationProvider Configuration
        {
            get { return _services.Get<ILyrisConfigurationProvider>(); }
        }

        /// <summary>
        /// The activity execution (AD) that <paramref name="uid"/> names: the execution itself, or the execution of the
        /// activity (AK).
        /// </summary>
        internal IBusinessObject ReadExecution(RecordUid uid)
        {
            // Only AD and AK uids are accepted; an invalid uid or any other info area throws
            // before any record is read.
            if (!uid.IsValid || (uid.InfoAreaId != "AD" && uid.InfoAreaId != "AK"))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "A valid activity or activity execution uid must be given, not '{0}'.", uid), "uid");
            }

            IBusinessObject execution;
            // An execution uid is read directly by its record id. A failed Read sets the result to
            // null, so both branches end at the same not-found check.
            if (uid.InfoAreaId == "AD")
            {
                execution = new BusinessObject(_services.GetInfoAreaService("AD"), uid.RecordId);
                if (!execution.Read(ExecutionFields))
                {
                    execution = null;
                }
            }
            else
            {
                // An activity uid takes the first linked execution. LimitTo(1) with no ordering
                // given here means that every member working from an activity uid uses that single
                // execution.
                execution = _services.GetInfoAreaService("AD").Find().LinkedTo(uid.AsLink()).Select(ExecutionFields).LimitTo(1).Execute().FirstOrDefault();
            }

            // Whichever branch ran, no record means RecordNotFoundException with the uid as given,
            // so callers never receive null.
            if (execution == null)
            {
                throw new RecordNotFoundException(uid);
            }

            return execution;
        }

        /// <summary>The activity (AK) of an activity execution.</summary>
        internal static RecordUid ActivityOf(IBusinessObject execution)
        {
            // Rebuilds the activity key from the execution's stat and seq numbers. For example,
            // ActivityStatNo 5 and ActivitySeqNo 12 give the AK record 5/12. The execution must
            // have been read with these two fields, as ReadExecution does.
            return RecordUid.From("AK", RecordId.FromStatNoSeqNo(execution.GetInt32(ActivityExecutionFieldIds.ActivityStatNo), execution.GetInt32(ActivityExecutionFieldIds.ActivitySeqNo)));
        }

        /// <summary>The mailing list id of the activity of an activity execution.</summary>
        internal string MailingListOf(IBusinessObject execution) => GetLyrisMailingListIdFromActivity(ActivityOf(execution));

        /// <summary>
        /// Reads the execution, its activity and the mailing list id once and derives the rest from
        /// them. Lyris mailing lists are fetched only when Lyris is enabled. A failed reply leaves
        /// MailingLists, CurrentMailingListName and the suggested name unset instead of failing the
        /// call.
        /// </summary>
        public LyrisRelatedInformationState GetLyrisState(RecordUid activityExecutionUid)
        {
            IBusinessObject execution = ReadExecution(activityExecutionUid);
            RecordUid activityUid = ActivityOf(execution);
            string mailingListId = GetLyrisMailingListIdFromActivity(activityUid);
            string messageId = GetLyrisMessageIdFromActivityExecution(execution);
            // The message status is NotCreated for an empty message id. It is
            // SendOutHasBeenStarted when some target group member holds the id, and Created
            // otherwise. A URL is null when its id is empty, or when no template is configured.
            // The readiness check is given the activity uid, so it resolves and reads the
            // execution again.
            var state = new LyrisRelatedInformationState
            {
                LyrisIsEnabled = Configuration.Enabled,
                LyrisEmailFormatType = GetLyrisEmailFormatType(execution),
                LyrisMessageStatus = String.IsNullOrEmpty(messageId) ? LyrisMessageStatus.NotCreated
                    : LyrisMessageSendoutHasBeenStarted(execution) ? LyrisMessageStatus.SendOutHasBeenStarted : LyrisMessageStatus.Created,
                CurrentMessageId = messageId,
                CurrentMessageUrl = String.IsNullOrEmpty(messageId) ? null : ConstructLyrisMessageUrl(messageId, mailingListId),
                CurrentMailingListUrl = String.IsNullOrEmpty(mailingListId) ? null : ConstructLyrisMailingListUrl(mailingListId),
                ActivityIsReadyForTransferToLyris = ActivityIsReadyForTransferToLyris(activityUid),
                ActivityExecutionUid = execution.Uid
            };

            if (state.LyrisIsEnabled)
            {
                LyrisGetMailingListsReply mailingLists = _services.Get<ILyrisOperationsService>().GetLyrisMailingLists();
                if (mailingLists.Success)
                {
                    state.MailingLists = mailingLists.MailingLists.ToArray();
                    // Null when no returned list has the activity's mailing list id, which
                    // includes an activity with no list at all.
                    state.CurrentMailingListName = state.MailingLists.Where(l => l.Id == mailingListId).Select(l => l.Name).FirstOrDefault();
                    state.NewMailingListSuggestedName = GetNewMailingListSuggestedName(activityUid, state.MailingLists);
                }
            }

            return state;
        }

        /// <summary>Ready: the activity names a mailing list, its execution an e-mail format and all mandatory fields.</summary>
        public bool ActivityIsReadyForTransferToLyris(RecordUid activityUid)
        {
            // With an activity uid, ReadExecution takes the first linked execution; an execution
            // uid also works. The conditions short-circuit in order, so a missing mailing list
            // skips the format and mandatory field checks.
            IBusinessObject execution = ReadExecution(activityUid);
            return !String.IsNullOrEmpty(MailingListOf(execution))
                && GetLyrisEmailFormatType(execution) != LyrisEmailFormatType.None
                && AllMandatoryFieldsAreSet(execution, GetLyrisMandatoryExpandFieldsDefinition());
        }

        /// <summary>The format is the execution's "send e-mail as" value: Html or Text; none when it is empty.</summary>
        public LyrisEmailFormatType GetLyrisEmailFormatType(IBusinessObject execution)
        {
            LyrisEmailFormatType formatType;
            // Parsing ignores case, so "html" and "HTML" both give Html; an empty or unknown value
            // gives None.
            return Enum.TryParse(execution.Get(ActivityExecutionFieldIds.EmailSendAs), true, out formatType) ? formatType : LyrisEmailFormatType.None;
        }

        public void SetLyrisEmailFormatType(RecordUid activityExecutionUid, LyrisEmailFormatType lyrisEmailFormatType)
        {
            // Rejects values outside the enum, such as cast integers. None is allowed and clears
            // the field.
            if (!Enum.IsDefined(typeof(LyrisEmailFormatType), lyrisEmailFormatType))
            {
                throw new ArgumentOutOfRangeException("lyrisEmailFormatType");
            }

            IBusinessObject execution = ReadExecution(activityExecutionUid);
            // Writing the enum name lets the value round-trip through the case-insensitive parse;
            // the empty string written for None parses back to None.
            execution.Set(ActivityExecutionFieldIds.EmailSendAs, lyrisEmailFormatType == LyrisEmailFormatType.None ? String.Empty : lyrisEmailFormatType.ToString());
            execution.Update();
        }

        /// <summary>A Lyris message needs its sender's address and name and its subject on the activity execution.</summary>
        public FormatChannelMandatoryExpandFieldsDefinition GetLyrisMandatoryExpandFieldsDefinition()
        {
            // All three fields belong to AD, which matters because AllMandatoryFieldsAreSet checks
            // only AD entries.
            return new FormatChannelMandatoryExpandFieldsDefinition
            {
                Channel = "Lyris",
                Fields = new[] { ActivityExecutionFieldIds.EmailFrom, ActivityExecutionFieldIds.LyrisFromName, ActivityExecutionFieldIds.Subject }
                    .Select(fieldId => new CrmDataModelField { InfoAreaId = "AD", FieldId = fieldId }).ToArray()
            };
        }

        public bool AllMandatoryFieldsAreSet(IBusinessObject execution, FormatChannelMandatoryExpandFieldsDefinition requiredFieldsDefinition)
        {
            // Entries of other info areas are skipped, and a definition with no AD fields yields
            // true, because All is true on an empty sequence.
            return requiredFieldsDefinition.Fields.Where(f => f.InfoAreaId == "AD").All(f => !execution.IsEmpty(f.FieldId));
        }

        public string GetLyrisMailingListIdFromActivity(RecordUid activityUid)
        {
            // Reads the activity fresh with just this field. A missing activity throws, while an
            // activity with no list returns its empty value.
            var activity = new BusinessObject(_services.GetInfoAreaService("AK"), activityUid.RecordId);
            if (!activity.Read(ActivityFieldIds.LyrisMailingListId))
            {
                throw new RecordNotFoundException(activityUid);
            }

            return activity.Get(ActivityFieldIds.LyrisMailingListId);
        }

        public string GetLyrisMessageIdFromActivityExecution(IBusinessObject activityExecution)
        {
            return activityExecution.Get(ActivityExecutionFieldIds.LyrisMessageId);
        }

        /// <summary>
        /// The uid may name the activity or the execution; either way the id is written on the
        /// execution, never on the activity.
        /// </summary>
        public void SaveLyrisMessageId(string messageId, RecordUid activityUid)
        {
            IBusinessObject execution = ReadExecution(activityUid);
            execution.Set(ActivityExecutionFieldIds.LyrisMessageId, messageId);
            execution.Update();
        }

        /// <summary>The message's HTML: the execution's e-mail body.</summary>
        public string GetLyrisMessageHtmlContent(IBusinessObject activityExecution)
        {
            return activityExecution.Get(ActivityExecutionFieldIds.EmailBodyFile);
        }

        /// <summary>The message's text: the execution's text e-mail body.</summary>
        public string GetLyrisMessageTextContent(IBusinessObject activityExecution)
        {
            return activityExecution.Get(ActivityExecutionFieldIds.EmailBodyFileTXT);
        }

        public string GetLyrisFromEmail(IBusinessObject businessObject)
        {
            return businessObject.Get(ActivityExecutionFieldIds.EmailFrom);
        }

        public string GetLyrisFromName(IBusinessObject businessObject)
        {
            return businessObject.Get(ActivityExecutionFieldIds.LyrisFromName);
        }

        public string GetLyrisSubject(IBusinessObject businessObject)
        {
            return businessObject.Get(ActivityExecutionFieldIds.Subject);
        }

        /// <summary>The sendout has begun once a target group member has received the execution's message.</summary>
        public bool LyrisMessageSendoutHasBeenStarted(RecordUid activityExecutionUid)
        {
            return LyrisMessageSendoutHasBeenStarted(ReadExecution(activityExecutionUid));
        }

        /// <summary>
        /// Sendout counts as started when any target group member, active or inactive, holds the
        /// same message id; RefreshSegmentContacts writes those ids onto members. An empty message
        /// id never counts as started, even if members hold empty ids.
        /// </summary>
        private bool LyrisMessageSendoutHasBeenStarted(IBusinessObject execution)
        {
            string messageId = GetLyrisMessageIdFromActivityExecution(execution);
            return !String.IsNullOrEmpty(messageId)
                && TargetGroup(ActivityOf(execution)).Any(m => m.Get(ActivityTargetGroupFieldIds.LyrisMessageId) == messageId);
        }

        public string ConstructLyrisMessageUrl(string messageId, string mailingListId)
        {
            // Fills {messageId} as well as the {siteId} and {mailingListId} placeholders that
            // every template shares.
            return FillUrlTemplate(Configuration.MessageUrlTemplate, "{messageId}", messageId, mailingListId);
        }

        public string ConstructLyrisMailingListUrl(string mailingListId)
        {
            return FillUrlTemplate(Configuration.MailingListUrlTemplate, null, null, mailingListId);
        }

        /// <summary>The template with {siteId}, {mailingListId} and the given placeholder filled in; null without a template.</summary>
        private string FillUrlTemplate(string template, string placeholder, string value, string mailingListId)
        {
            // A null or empty template yields null, and the callers pass that on as the URL.
            if (String.IsNullOrEmpty(template))
            {
                return null;
            }

            // Every occurrence is replaced. For example, the template
            // "x/{siteId}/{mailingListId}/{messageId}" with site "7", list "42" and message "9"
            // gives "x/7/42/9". A null value removes its placeholder, as String.Replace does.
            string url = template.Replace("{siteId}", Configuration.SiteId).Replace("{mailingListId}", mailingListId);
            // Without a placeholder, as for the mailing list URL, a {messageId} or {segmentId} in
            // the template stays as literal text.
            return placeholder == null ? url : url.Replace(placeholder, value);
        }

        /// <summary>The configured prefix and the activity's name; a number is added while a mailing list has that name.</summary>
        public string GetNewMailingListSuggestedName(RecordUid activityUid, LyrisMailingList[] currentMailingLists)
        {
            var activity = new BusinessObject(_services.GetInfoAreaService("AK"), activityUid.RecordId);
            activity.Read(ActivityFieldIds.ActName);
            // A null prefix counts as empty, and the result is trimmed. For example, prefix "CRM "
            // and activity name "Spring" give "CRM Spring".
            string name = ((Configuration.SuggestedMailingListNamePrefix ?? String.Empty) + activity.Get(ActivityFieldIds.ActName)).Trim();
            string suggested = name;
            // Names are compared ignoring case, and each retry appends its number to the base
            // name. For example, if "crm spring" and "CRM Spring (2)" exist, the loop tries "CRM
            // Spring (2)" and returns "CRM Spring (3)". A null list returns the base name
            // unchanged.
            for (int i = 2; currentMailingLists != null && currentMailingLists.Any(l => String.Equals(l.Name, suggested, StringComparison.OrdinalIgnoreCase)); i++)
            {
                suggested = String.Format(CultureInfo.InvariantCulture, "{0} ({1})", name, i);
            }

            return suggested;
        }

        /// <summary>
        /// Every member linked to the activity, read with TargetGroupFields and materialized;
        /// callers filter out inactive members themselves where that matters.
        /// </summary>
        private IList<IBusinessObject> TargetGroup(RecordUid activityUid)
        {
            return _services.GetInfoAreaService("AG").Find().LinkedTo(activityUid.AsLink()).Select(TargetGroupFields).Execute().ToList();
        }

        internal static RecordUid ContactOf(IBusinessObject targetGroupEntity)
        {
            // A member with a positive person number is the person (KP) from PeGrp and PeNo.
            // Otherwise it is the company (FI) from CoGrp and CoNo, so a member with PeNo 0 always
            // resolves to its company.
            int peNo = targetGroupEntity.GetInt32(ActivityTargetGroupFieldIds.PeNo);
            return peNo > 0
                ? RecordUid.From("KP", RecordId.FromStatNoSeqNo(targetGroupEntity.GetInt32(ActivityTargetGroupFieldIds.PeGrp), peNo))
                : RecordUid.From("FI", RecordId.FromStatNoSeqNo(targetGroupEntity.GetInt32(ActivityTargetGroupFieldIds.CoGrp), targetGroupEntity.GetInt32(ActivityTargetGroupFieldIds.CoNo)));
        }

        /// <summary>The e-mail address of the member's person, or of its company when it names no person.</summary>
        public string GetLyrisContactEmail(IBusinessObject targetGroupEntity)
        {
            // One record read per member. Only the first e-mail field of the contact's info area
            // is used, and a failed read gives an empty string, which the transfer filter treats
            // as having no address.
            RecordUid contact = ContactOf(targetGroupEntity);
            int fieldId = GetEmailFieldId(contact.InfoAreaId);
            var record = new BusinessObject(_services.GetInfoAreaService(contact.InfoAreaId), contact.RecordId);
            return fieldId >= 0 && record.Read(fieldId) ? record.Get(fieldId) : String.Empty;
        }

        /// <summary>The first e-mail field of the info area; -1 when it has none.</summary>
        public int GetEmailFieldId(string infoAreaId)
        {
            // A null list from EmailTools means the info area has no e-mail field, and -1 tells
            // GetLyrisContactEmail to skip the read.
            IList<int> fieldIds = EmailTools.FindEmailFieldIds(_services.GetInfoAreaService(infoAreaId).Schema);
            return fieldIds == null ? -1 : fieldIds[0];
        }

        /// <summary>
        /// The active members of the activity's target group that have an e-mail address and have not been transferred to
        /// the activity's mailing list yet.
        /// </summary>
        public IEnumerable<IBusinessObject> GetTargetGroupEntitiesToTransferToLyris(RecordUid activityUid)
        {
            return GetTargetGroupEntitiesToTransferToLyris(ReadExecution(activityUid));
        }

        /// <summary>The members to be transferred of the target group of the execution (read already).</summary>
        internal IEnumerable<IBusinessObject> GetTargetGroupEntitiesToTransferToLyris(IBusinessObject execution)
        {
            // The mailing list id is read once for the whole target group rather than once per
            // member.
            RecordUid activity = ActivityOf(execution);
            string mailingListId = GetLyrisMailingListIdFromActivity(activity);
            // The filters run in order: active members only; then, when the activity has a list,
            // only members whose LyrisMailingListId differs from it (a member marked "42" is
            // skipped while the activity's list is "42" and returns if the list becomes "43"). The
            // e-mail check comes last because it reads a record per member.
            return TargetGroup(activity)
                .Where(m => !m.GetBoolean(ActivityTargetGroupFieldIds.Inactive))
                .Where(m => String.IsNullOrEmpty(mailingListId) || m.Get(ActivityTargetGroupFieldIds.LyrisMailingListId) != mailingListId)
                .Where(m => !String.IsNullOrEmpty(GetLyrisContactEmail(m)))
                .ToList();
        }

        public int CountTargetGroupEntitiesToTransferToLyris(RecordUid activityUid)
        {
            // Counts by building the full list, so every remaining member's contact record is
            // read.
            return GetTargetGroupEntitiesToTransferToLyris(activityUid).Count();
        }

        /// <summary>A transfer is scheduled while a to-do of the Lyris transfer job for the activity is open, due or in progress.</summary>
        public bool IsTransferAlreadyScheduled(RecordUid activityUid)
        {
            return IsTransferAlreadyScheduled(ReadExecution(activityUid));
        }

        private bool IsTransferAlreadyScheduled(IBusinessObject execution)
        {
            RecordUid activity = ActivityOf(execution);
            string parameter = TransferJobParameter(activity);
            // Matches to-dos by their exact strategy parameter and reads DashboardState as a
            // catalog code. Open, Show, Missed and InProgress mean scheduled; any other state does
            // not block a new transfer.
            return _services.GetInfoAreaService("TD").Find().Where(Filter.Equals((int)Todo.Fields.UserStrategyParameter, parameter))
                .ReturnCatalogsAs(CatalogValueEncoding.Code).Select((int)Todo.Fields.DashboardState).Execute()
                .Select(todo => (TodoState)todo.GetInt32((int)Todo.Fields.DashboardState))
                .Any(state => state == TodoState.Open || state == TodoState.Show || state == TodoState.Missed || state == TodoState.InProgress);
        }

        /// <summary>The strategy parameter of the Lyris transfer to-do of the activity: job type, "AK" and the activity's record id.</summary>
        internal static string TransferJobParameter(RecordUid activityUid)
        {
            // Joined with semicolons. For example, an activity whose record id converts to 123
            // gives LyrisTransferJobType followed by ";AK;123", formatted invariantly so that the
            // lookup in IsTransferAlreadyScheduled matches.
            return String.Join(";", LyrisTransferJobType, "AK", activityUid.RecordId.ToInt64().ToString(CultureInfo.InvariantCulture));
        }

        public TransferTargetGroupToLyrisOverview GetTransferTargetGroupToLyrisOverview(RecordUid activityUid)
        {
            return GetTransferTargetGroupToLyrisOverview(ReadExecution(activityUid));
        }

        /// <summary>The overview of the execution (read already).</summary>
        internal TransferTargetGroupToLyrisOverview GetTransferTargetGroupToLyrisOverview(IBusinessObject execution)
        {
            // The member count is computed even when the status is settled by an earlier check, so
            // every member's contact is always read.
            var overview = new TransferTargetGroupToLyrisOverview
            {
                SegmentHasBeenCreated = !execution.IsEmpty(ActivityExecutionFieldIds.LyrisSegmentId),
                TargetGroupEntitiesToBeTransferred = GetTargetGroupEntitiesToTransferToLyris(execution).Count()
            };
            // The first failing precondition wins. For example, a message id, no open to-do, 3
            // members and an empty segment id give SegmentHasNotBeenCreated; with no message id
            // the status is ActivityDoesNotExistInLyris whatever the rest.
            overview.Status = execution.IsEmpty(ActivityExecutionFieldIds.LyrisMessageId) ? TransferTargetGroupToLyrisPreconditionStatus.ActivityDoesNotExistInLyris
                : IsTransferAlreadyScheduled(execution) ? TransferTargetGroupToLyrisPreconditionStatus.AlreadyScheduled
                : overview.TargetGroupEntitiesToBeTransferred == 0 ? TransferTargetGroupToLyrisPreconditionStatus.NoTargetGroupEligibleToBeTransferred
                : !overview.SegmentHasBeenCreated ? TransferTargetGroupToLyrisPreconditionStatus.SegmentHasNotBeenCreated
                : TransferTargetGroupToLyrisPreconditionStatus.CanBeStarted;
            return overview;
        }

        /// <summary>
        /// The character and text fields (e-mail fields among them) of the info areas of the target group's contacts (the
        /// person, or the company of a member without person; both when the target group is empty); selected are those
        /// mapped for the execution.
        /// </summary>
        public IList<CrmFieldForLyrisSelectionInfo> GetCrmFieldsCandidateForDemographicsInLyris(RecordUid activityUid)
        {
            IBusinessObject execution = ReadExecution(activityUid);
            // The stored mappings are read once and used only to mark the Selected flags below.
            LyrisDemographicMapping[] mappings = _services.Get<ILyrisDemographicsMappingStorageService>().GetCurrentCrmFieldsToLyrisDemographicsMappings(execution);
            // The contact info areas are made distinct and ordinal-sorted, so FI fields come
            // before KP fields when both occur.
            var infoAreaIds = TargetGroup(ActivityOf(execution)).Select(m => ContactOf(m).InfoAreaId).Distinct().OrderBy(id => id).ToList();
            if (infoAreaIds.Count == 0)
            {
                // An empty target group offers both areas, so fields can still be chosen before
                // members exist.
                infoAreaIds.AddRange(new[] { "FI", "KP" });
            }

            // Only Char and Text fields are offered. A field is Selected when a stored mapping has
            // the same info area and field id.
            return infoAreaIds.SelectMany(infoAreaId => _services.GetInfoAreaService(infoAreaId).Schema.Fields
                    .Where(f => f.DataType == FieldDataType.Char || f.DataType == FieldDataType.Text)
                    .Select(f => new CrmFieldForLyrisSelectionInfo
                    {
                        InfoAreaId = infoAreaId,
                        FieldId = f.FieldId,
                        Selected = mappings.Any(m => m.InfoAreaId == infoAreaId && m.FieldId == f.FieldId)
                    }))
                .ToList();
        }

        /// <summary>Maps the selected fields that are not mapped yet (with no demographic) and drops the mappings of the others.</summary>
        public void SaveCrmFieldsToBeUsedAsDemographics(CrmFieldForLyrisSelectionInfo[] fields, RecordUid activityUid)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }

            IBusinessObject execution = ReadExecution(activityUid);
            var storage = _services.Get<ILyrisDemographicsMappingStorageService>();
            LyrisDemographicMapping[] mappings = storage.GetCurrentCrmFieldsToLyrisDemographicsMappings(execution);
            // Storage is touched only when the selection changes. An added mapping carries just
            // the info area and field with no demographic, so it stays unmapped until
            // SaveCrmFieldsDemographicsMappings gives it one.
            foreach (CrmFieldForLyrisSelectionInfo field in fields)
            {
                bool mapped = mappings.Any(m => m.InfoAreaId == field.InfoAreaId && m.FieldId == field.FieldId);
                var mapping = new LyrisDemographicMapping { InfoAreaId = field.InfoAreaId, FieldId = field.FieldId };
                if (field.Selected && !mapped)
                {
                    storage.AddNewMapping(execution, mapping);
                }
                else if (!field.Selected && mapped)
                {
                    storage.Delete(execution, mapping);
                }
            }
        }

        /// <summary>Stores each mapping's demographic in place of the field's mapping.</summary>
        public void SaveCrmFieldsDemographicsMappings(LyrisDemographicMapping[] demographicMappings, RecordUid activityUid)
        {
            if (demographicMappings == null)
            {
                throw new ArgumentNullException("demographicMappings");
            }

            IBusinessObject execution = ReadExecution(activityUid);
            var storage = _services.Get<ILyrisDemographicsMappingStorageService>();
            // Deleting and then adding replaces the stored entry with the given mapping,
            // demographic included.
            foreach (LyrisDemographicMapping mapping in demographicMappings)
            {
                storage.Delete(execution, mapping);
                storage.AddNewMapping(execution, mapping);
            }
        }

        public LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappings(RecordUid activityUid)
        {
            IBusinessObject execution = ReadExecution(activityUid);
            // Success is always true here; the only failure is an exception from ReadExecution.
            return new LoadCrmFieldsDemographicsMappingsReply
            {
                Success = true,
                Mappings = _services.Get<ILyrisDemographicsMappingStorageService>().GetCurrentCrmFieldsToLyrisDemographicsMappings(execution).ToList()
            };
        }

        /// <summary>
        /// The mappings; each mapping without demographic gets as potential mappings the mailing list's demographics whose
        /// name is the CRM field's name or label (letters and digits alone, case ignored).
        /// </summary>
        public LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappingsWithPotentialMappings(RecordUid activityUid)
        {
            LoadCrmFieldsDemographicsMappingsReply reply = LoadCrmFieldsDemographicsMappings(activityUid);
            // When every mapping already has a demographic, the Lyris call below is skipped
            // entirely.
            var unmapped = reply.Mappings.Where(m => String.IsNullOrEmpty(m.DemographicId)).ToList();
            if (unmapped.Count == 0)
            {
                return reply;
            }

            // GetDemographics is given the activity uid as received, which may name an activity or
            // an execution.
            var demographics = _services.Get<ILyrisCommunicationService>().GetDemographics(activityUid, LyrisGetDemographicsType.AllWithoutDetails);
            if (demographics.Result != LyrisApiCallResult.Success)
            {
                // On a failed call the reply still carries the loaded mappings, only without
                // potential mappings, and the error message is passed on.
                reply.Success = false;
                reply.LyrisErrorMessage = demographics.ErrorMessage;
                return reply;
            }

            foreach (LyrisDemographicMapping mapping in unmapped)
            {
                IFieldSchema field = _services.GetInfoAreaService(mapping.InfoAreaId).Schema[mapping.FieldId];
                // The field's name and label are normalized, and empty results are dropped so that
                // an empty demographic name cannot match.
                var names = new[] { field.Name, field.Label }.Select(Normalized).Where(n => n.Length > 0).ToList();
                // The mapping objects are the ones in reply.Mappings, so setting PotentialMappings
                // fills the reply. For example, the label "E-Mail Address" becomes "emailaddress"
                // and matches a demographic named "Email address".
                mapping.PotentialMappings = demographics.Demographics.Where(d => names.Contains(Normalized(d.Name))).ToList();
            }

            return reply;
        }

        private static string Normalized(string name)
        {
            // Keeps letters and digits, lower-cased invariantly; null becomes empty. For example,
            // "First_Name 2" becomes "firstname2".
            return new string((name ?? String.Empty).Where(Char.IsLetterOrDigit).Select(Char.ToLowerInvariant).ToArray());
        }

        /// <summary>Every mapping must name a demographic, and no demographic may be mapped twice.</summary>
        public MappingsValidationResultInfo ValidateMappings(LyrisDemographicMapping[] mappings)
        {
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            // Duplicates are all members of every group with more than one entry, so both mappings
            // sharing one demographic id are listed. Ids are grouped by ordinal string equality.
            var info = new MappingsValidationResultInfo
            {
                EmptyMappings = mappings.Where(m => String.IsNullOrEmpty(m.DemographicId)).ToArray(),
                DuplicateMappings = mappings.Where(m => !String.IsNullOrEmpty(m.DemographicId)).GroupBy(m => m.DemographicId)
                    .Where(g => g.Count() > 1).SelectMany(g => g).ToArray()
            };
            // Empty mappings take precedence over duplicates. An empty array yields Success.
            info.Result = info.EmptyMappings.Length > 0 ? MappingsValidationResult.NotMappedFields
                : info.DuplicateMappings.Length > 0 ? MappingsValidationResult.DuplicateMappings
                : MappingsValidationResult.Success;
            return info;
        }

        /// <summary>The message of the mailing list with its URL; Lyris must hold the message.</summary>
        public LyrisMessageUrlInfo GetLyrisMessageUrlInfo(string lyrisMessageId, string lyrisMailingListId)
        {
            if (String.IsNullOrEmpty(lyrisMessageId) || String.IsNullOrEmpty(lyrisMailingListId))
            {
                throw new ArgumentException("A Lyris message id and mailing list id must be given.");
            }

            // The registered ILyrisAPIService must be a LyrisAPIService, since the call casts to
            // it. The reply is used only as a check that the message exists.
            LyrisResponseBase response = ((LyrisAPIService)_services.Get<ILyrisAPIService>()).GetMessage(lyrisMailingListId, lyrisMessageId);
            if (response.Result != LyrisApiCallResult.Success)
            {
                throw new InvalidOperationException(response.ErrorMessage);
            }

            // The URL can still be null when no message URL template is configured.
            return new LyrisMessageUrlInfo { Id = lyrisMessageId, Url = ConstructLyrisMessageUrl(lyrisMessageId, lyrisMailingListId) };
        }

        /// <summary>The demographic types that can hold the values of a CRM field of the data type; the first is the default.</summary>
        public LyrisDemographicType[] GetCompatibleDemographicTypes(FieldDataType fieldDataType)
        {
            // The first type in each array is the default that GetNewLyrisDemographicInfo offers.
            if (fieldDataType == FieldDataType.Char)
            {
                return new[] { LyrisDemographicType.Text, LyrisDemographicType.TextArea };
            }

            if (fieldDataType == FieldDataType.Text)
            {
                return new[] { LyrisDemographicType.TextArea, LyrisDemographicType.Text };
            }

            if (fieldDataType == FieldDataType.Date)
            {
                return new[] { LyrisDemographicType.Date, LyrisDemographicType.Text };
            }

            if (fieldDataType == FieldDataType.Boolean)
            {
                return new[] { LyrisDemographicType.Checkbox };
            }

            if (fieldDataType == FieldDataType.Catalog || fieldDataType == FieldDataType.FixedCatalog)
            {
                return new[] { LyrisDemographicType.SelectList, LyrisDemographicType.RadioButton };
            }

            if (fieldDataType == FieldDataType.Short || fieldDataType == FieldDataType.Long || fieldDataType == FieldDataType.Float || fieldDataType == FieldDataType.Time)
            {
                return new[] { LyrisDemographicType.Text };
            }

            // Data types not listed above map to no type, which makes the new demographic's
            // DefaultType null and its Type None.
            return new LyrisDemographicType[0];
        }

        /// <summary>
        /// A new demographic for the mapping's CRM field in the activity's mailing list: named after the field's label, of
        /// the types that can hold its values, enabled.
        /// </summary>
        public LyrisNewDemographicInfo GetNewLyrisDemographicInfo(RecordUid activityUid, LyrisDemographicMapping mapping)
        {
            // Only the info area is checked here; the field id is used as given to index the
            // schema.
            if (mapping == null || String.IsNullOrEmpty(mapping.InfoAreaId))
            {
                throw new ArgumentException("A mapping of a CRM field must be given.", "mapping");
            }

            IBusinessObject execution = ReadExecution(activityUid);
            string mailingListId = MailingListOf(execution);
            // A demographic belongs to a mailing list, so an activity without a list is refused
            // before Lyris is called.
            if (String.IsNullOrEmpty(mailingListId))
            {
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "The activity {0} names no Lyris mailing list.", ActivityOf(execution)));
            }

            IFieldSchema field = _services.GetInfoAreaService(mapping.InfoAreaId).Schema[mapping.FieldId];
            LyrisDemographicType[] types = GetCompatibleDemographicTypes(field.DataType);
            // A failed mailing list reply only leaves MailingListName null; it does not fail the
            // call.
            LyrisGetMailingListByIdReply mailingList = _services.Get<ILyrisOperationsService>().GetLyrisMailingListById(mailingListId);
            return new LyrisNewDemographicInfo
            {
                Name = String.IsNullOrEmpty(field.Label) ? field.Name : field.Label,
                AllowedTypes = types,
                DefaultType = types.Length == 0 ? (LyrisDemographicType?)null : types[0],
                Type = types.Length == 0 ? LyrisDemographicType.None : types[0],
                Options = new string[0],
                Enabled = true,
                Mapping = mapping,
                MailingListId = mailingListId,
                MailingListName = mailingList.Success ? mailingList.MailingList.Name : null,
                MailingListUrl = ConstructLyrisMailingListUrl(mailingListId)
            };
        }

        public void SaveLyrisSegmentId(RecordUid activityUid, string lyrisSegmentId)
        {
            IBusinessObject execution = ReadExecution(activityUid);
            // Null is stored as an empty string, which the transfer overview reads as a segment
            // not yet created.
            execution.Set(ActivityExecutionFieldIds.LyrisSegmentId, lyrisSegmentId ?? String.Empty);
            execution.Update();
        }

        public string GetLyrisSegmentId(RecordUid activityUid)
        {
            return ReadExecution(activityUid).Get(ActivityExecutionFieldIds.LyrisSegmentId);
        }

        public string ConstructLyrisSegmentUrl(string segmentId, string mailingListId)
        {
            return FillUrlTemplate(Configuration.SegmentUrlTemplate, "{segmentId}", segmentId, mailingListId);
        }

        public bool IsActivityExecutionIdDemographicIdConfigured()
        {
            // True for any non-empty configured id; its value is not checked here.
            return !String.IsNullOrEmpty(Configuration.ActivityExecutionIdDemographicId);
        }

        /// <summary>The activity execution whose segment is <paramref name="segmentId"/>; null when there is none.</summary>
        public IBusinessObject GetActivityFromSegmentId(string segmentId)
        {
            // An empty id returns null without querying. Otherwise the first execution with that
            // segment id is returned, read with ExecutionFields so that callers can use ActivityOf
            // and the message id.
            return String.IsNullOrEmpty(segmentId) ? null
                : _services.GetInfoAreaService("AD").Find().Where(Filter.Equals(ActivityExecutionFieldIds.LyrisSegmentId, segmentId)).Select(ExecutionFields).LimitTo(1).Execute().FirstOrDefault();
        }

        /// <summary>The activities of the mailing list; with <paramref name="messageId"/>, those whose execution has that message.</summary>
        public IList<IBusinessObject> GetActivitiesFromLyrisMailingListId(string mailingListId, string messageId)
        {
            var activities = _services.GetInfoAreaService("AK").Find().Where(Filter.Equals(ActivityFieldIds.LyrisMailingListId, mailingListId))
                .Select(ActivityFieldIds.LyrisMailingListId).Execute().ToList();
            // A null messageId returns every activity of the list. Otherwise one execution query
            // runs per activity, keeping activities where any execution holds that id.
            return messageId == null ? activities
                : activities.Where(a => _services.GetInfoAreaService("AD").Find().LinkedTo(a.Uid.AsLink()).Select(ExecutionFields).Execute()
                    .Any(e => e.Get(ActivityExecutionFieldIds.LyrisMessageId) == messageId)).ToList();
        }

        /// <summary>
        /// Marks the transferred members of the segments' activities as recipients of the execution's message: a member
        /// whose Lyris contact is in the segment gets the message id, the others lose it.
        /// </summary>
        public void RefreshSegmentContacts(string mailingListId, IEnumerable<string> segmentIds)
        {
            // A null sequence is treated as empty, so nothing is updated.
            foreach (string segmentId in segmentIds ?? Enumerable.Empty<string>())
            {
                // Segments that no execution names are skipped rather than treated as errors.
                IBusinessObject execution = GetActivityFromSegmentId(segmentId);
                if (execution == null)
                {
                    continue;
                }

                LyrisGetSegmentContactsResponse contacts = _services.Get<ILyrisCommunicationService>().GetSegmentContacts(mailingListId, segmentId);
                if (contacts.Result != LyrisApiCallResult.Success)
                {
                    // A failed call stops the loop; members of segments handled earlier keep their
                    // updates.
                    throw new InvalidOperationException(contacts.ErrorMessage);
                }

                // E-mails are compared ignoring case, so the contact id "A@x" matches the segment
                // address "a@x".
                var emails = new HashSet<string>(contacts.Contacts.Select(c => c.Email), StringComparer.OrdinalIgnoreCase);
                string messageId = GetLyrisMessageIdFromActivityExecution(execution);
                // Only members already transferred to this mailing list are considered; the others
                // keep their message ids untouched.
                foreach (IBusinessObject member in TargetGroup(ActivityOf(execution)).Where(m => m.Get(ActivityTargetGroupFieldIds.LyrisMailingListId) == mailingListId))
                {
                    string recipientOf = emails.Contains(member.Get(ActivityTargetGroupFieldIds.LyrisContactId)) ? messageId : String.Empty;
                    // Members are written only when their value changes, so a repeated refresh
                    // with the same contacts performs no updates.
                    if (member.Get(ActivityTargetGroupFieldIds.LyrisMessageId) != recipientOf)
                    {
                        member.Set(ActivityTargetGroupFieldIds.LyrisMessageId, recipientOf);
                        member.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the execution's message, so that the next transfer creates a new one; not once its sendout has
        /// begun. False when nothing was detached.
        /// </summary>
        public bool DetachMessage(RecordUid activityExecutionUid)
        {
            IBusinessObject execution = ReadExecution(activityExecutionUid);
            // Returns false without writing when there is no message or its sendout has begun,
            // judged by the members holding its id.
            if (String.IsNullOrEmpty(GetLyrisMessageIdFromActivityExecution(execution)) || LyrisMessageSendoutHasBeenStarted(execution))
            {
                return false;
            }

            execution.Set(ActivityExecutionFieldIds.LyrisMessageId, String.Empty);
            execution.Update();
            return true;
        }

        private IBusinessObject ReadResponse(RecordUid responseUid)
        {
            // Only activity response (AN) uids are accepted; anything else throws before reading.
            if (!responseUid.IsValid || responseUid.InfoAreaId != "AN")
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "A valid activity response uid must be given, not '{0}'.", responseUid), "responseUid");
            }

            var response = new BusinessObject(_services.GetInfoAreaService("AN"), responseUid.RecordId);
            // Reads just the URL field, which is enough for both the getter and the setter.
            if (!response.Read(ActivityResponseFieldIds.LyrisEmailResponseUrl))
            {
                throw new RecordNotFoundException(responseUid);
            }

            return response;
        }

        /// <summary>The URL of the message link whose click in Lyris stands for the response.</summary>
        public void SaveLyrisEmailResponseUrl(RecordUid responseUid, string lyrisEmailResponseUrl)
        {
            IBusinessObject response = ReadResponse(responseUid);
            // Null is stored as an empty string, so the getter then returns that empty value.
            response.Set(ActivityResponseFieldIds.LyrisEmailResponseUrl, lyrisEmailResponseUrl ?? String.Empty);
            response.Update();
        }

        public string GetLyrisEmailResponseUrl(RecordUid responseUid)
        {
            return ReadResponse(responseUid).Get(ActivityResponseFieldIds.LyrisEmailResponseUrl);
        }

        public LyrisEmailFormatType GetLyrisEmailFormatType(RecordUid activityUid) => throw NotWritten();
        public string GetLyrisMailingListIdFromActivity(IBusinessObject activity) => throw NotWritten();
        public string GetLyrisMessageIdFromActivity(RecordUid activityUid) => throw NotWritten();
        public string GetLyrisMailingListIdFromTargetGroupEntity(RecordUid targetGroupUid) => throw NotWritten();
        public void SaveLyrisMailingListId(string mailingListId, RecordUid activityUid) => throw NotWritten();
        public void SaveLyrisContactEmailIfNeeded(IBusinessObject activityTargetGroup, string lyrisEmail) => throw NotWritten();
        public string GetLyrisContactEmail(RecordUid targetGroupRecordUid) => throw NotWritten();
        public string GetLyrisContactEmailToBeUsed(IBusinessObject targetGroupEntity) => throw NotWritten();
        public void AdjustLyrisMailingListId(RecordUid activityExecutionUid, IFormatContents<XmlFormatBody> contents) => throw NotWritten();
        public bool TargetGroupHasBeenTransferredToLyris(RecordUid activityUid) => throw NotWritten();
        public int GetTargetGroupEntitiesNotTransferedToLyrisCount(RecordUid activityUid) => throw NotWritten();
        public string[] GetLyrisOptionsFromCrmFieldSchema(IFieldSchema fieldSchema, LanguageUid languageUid) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This member of the Lyris business service is not written yet.");
        }
    }
}
