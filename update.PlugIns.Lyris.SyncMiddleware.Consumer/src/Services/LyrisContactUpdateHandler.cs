/*
 * Applies contact events from an external mailing system to CRM records. A demographic value for a
 * target group entity is matched against the mapping stored for its linked AD record, converted to
 * the mapped field's data type, saved, and reported as an outcome object instead of an exception
 * for expected failures. Status events either flip field 10 of a target group and post a warning
 * message to the activity's rep group, or run a trigger named in configuration. Double opt-in
 * updates find or create a record by email in FI, KP or PE and copy demographics using a mapping
 * string from configuration. Every Update call goes through UpdateRecordWithoutObserverExecution,
 * so the info area observer is told to ignore these writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Processing;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    /// <summary>
    /// Registered through the Export attribute as the ILyrisContactUpdateHandler for the given
    /// scope string. Dependencies are looked up from the service locator on each call rather than
    /// held in fields.
    /// </summary>
    [Export(typeof(ILyrisContactUpdateHandler), Scope = "update/Session/CrmBase")]
    public class LyrisContactUpdateHandler : ILyrisContactUpdateHandler
    {
        /// <summary>
        /// Result of LoadMappingContext. A null Outcome means every lookup succeeded; any set
        /// Outcome is the reason the update must stop.
        /// </summary>
        private class MappingContext
        {
            public LyrisSetFieldByDemographicValueOutcome? Outcome { get; set; }

            public IBusinessObject RecordToBeUpdated { get; set; }

            public LyrisDemographicMapping Mapping { get; set; }

            public bool IsValid => !Outcome.HasValue;
        }

        private readonly IServiceLocator _services;

        public LyrisContactUpdateHandler(IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Runs in three stages. LoadMappingContext finds the mapping and the record; the switch
        /// converts the text value into the field's type; the helper saves with observation
        /// suppressed. Each stage returns a result carrying the field and record uid where known,
        /// so the caller can report failures.
        /// </summary>
        public LyrisSetFieldByDemographicValueResult
            SetCrmFieldByLyrisDemographicValue(DemographicValueType demographicValueType, IBusinessObject targetGroupEntity)
        {
            var context = LoadMappingContext(demographicValueType, targetGroupEntity);
            var databaseService = _services.Get<IDatabaseService>();
            // The field is resolved before the validity check so that invalid results still name
            // the field whenever a mapping was found. For example, a
            // MappingPointsToIncompatibleInfoArea result still names it.
            var crmField = context.Mapping != null && !string.IsNullOrEmpty(context.Mapping.InfoAreaId)
                ? databaseService.Schema.Get(context.Mapping.InfoAreaId, context.Mapping.FieldId)
                : null;

            // Every failure from LoadMappingContext exits here, so the code below may assume that
            // a mapping and a target record exist.
            if (!context.IsValid)
            {
                return new LyrisSetFieldByDemographicValueResult
                {
                    Outcome = context.Outcome ?? LyrisSetFieldByDemographicValueOutcome.InvalidState,
                    CrmRecordUid = targetGroupEntity != null ? targetGroupEntity.Uid : RecordUid.Invalid,
                    CrmField = crmField
                };
            }

            var businessObjectToBeUpdated = context.RecordToBeUpdated;
            try
            {
                switch (crmField.DataType)
                {
                    case FieldDataType.Checkbox:
                        var booleanValue = GetBooleanValue(demographicValueType.Value);
                        businessObjectToBeUpdated.Set(crmField.FieldId, booleanValue);
                        break;
                    case FieldDataType.Text:
                        businessObjectToBeUpdated.Set(crmField.FieldId, demographicValueType.Value);
                        break;
                    case FieldDataType.Date:
                        // Multiplying the int by the long TicksPerDay produces a long, so the
                        // product cannot overflow int. Traced: a value of 366 gives 366 days of
                        // ticks minus 366 days, which is 0 ticks, or DateTime.MinValue. A value of
                        // 367 gives one day after that.
                        var intDate = int.Parse(demographicValueType.Value);
                        var absoluteDifference = new TimeSpan(366, 0, 0, 0).Ticks;
                        var dateFieldValue = new DateTime((intDate * TimeSpan.TicksPerDay) - absoluteDifference);
                        businessObjectToBeUpdated.Set(crmField.FieldId, dateFieldValue);
                        break;
                    case FieldDataType.Number:
                        // Parsing uses the class's fixed NumberFormatInfo, not the current
                        // culture. So "1,234.5" parses to 1234.5 on any machine, with ',' as the
                        // group separator and '.' as the decimal point.
                        var doubleValue = double.Parse(demographicValueType.Value, NumberStyles.Number, NumberFormatInfo);
                        businessObjectToBeUpdated.Set(crmField.FieldId, doubleValue);
                        break;
                    case FieldDataType.Int64:
                        var long64Value = long.Parse(demographicValueType.Value, NumberStyles.Number, NumberFormatInfo);
                        // The parsed long is handed to Set as a double, the same type the Number
                        // case stores.
                        businessObjectToBeUpdated.Set(crmField.FieldId, (double)long64Value);
                        break;
                    case FieldDataType.Int16:
                        var int16Value = short.Parse(demographicValueType.Value, NumberStyles.Number, NumberFormatInfo);
                        businessObjectToBeUpdated.Set(crmField.FieldId, int16Value);
                        break;
                    case FieldDataType.Catalog:
                    case FieldDataType.FixedCatalog:
                        // Catalog values are matched by exact, case-sensitive display text. The
                        // stored value is that same text, so the demographic must spell a catalog
                        // entry exactly.
                        var catalogValue = businessObjectToBeUpdated.GetCatalogValues(crmField.FieldId).FirstOrDefault(value => value.Text == demographicValueType.Value);
                        if (catalogValue == null)
                        {
                            return new LyrisSetFieldByDemographicValueResult
                            {
                                Outcome = LyrisSetFieldByDemographicValueOutcome.InvalidCatalogValue,
                                CrmField = crmField,
                                CrmRecordUid = businessObjectToBeUpdated.Uid
                            };
                        }

                        businessObjectToBeUpdated.Set(crmField.FieldId, catalogValue.Text);
                        break;
                    case FieldDataType.Bitmask:
                    case FieldDataType.File:
                    case FieldDataType.None:
                    case FieldDataType.Password:
                    case FieldDataType.Phone:
                    default:
                        return new LyrisSetFieldByDemographicValueResult
                        {
                            Outcome = LyrisSetFieldByDemographicValueOutcome.NotSupportedFieldDataType,
                            CrmField = crmField,
                            CrmRecordUid = businessObjectToBeUpdated.Uid
                        };
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException)
            {
                // Only FormatException and OverflowException map to InvalidFormat. These come from
                // the Parse calls and from GetBooleanValue's rejection of values other than "on"
                // or "off". Any other exception leaves the method.
                return new LyrisSetFieldByDemographicValueResult
                {
                    Exception = exception,
                    Outcome = LyrisSetFieldByDemographicValueOutcome.InvalidFormat,
                    CrmField = crmField,
                    CrmRecordUid = businessObjectToBeUpdated.Uid
                };
            }

            var lyrisInfoAreaObserver = _services.TryGet<ILyrisInfoAreaObserver>();
            UpdateResult result;
            try
            {

                result = UpdateRecordWithoutObserverExecution(lyrisInfoAreaObserver, businessObjectToBeUpdated);
            }
            catch (Exception exception)
            {
                // Any exception from the save, whatever its type, is reported as
                // CouldNotUpdateInDatabase. The exception is attached and no rethrow happens.
                return new LyrisSetFieldByDemographicValueResult
                {
                    CrmField = crmField,
                    Outcome = LyrisSetFieldByDemographicValueOutcome.CouldNotUpdateInDatabase,
                    Exception = exception,
                    CrmRecordUid = businessObjectToBeUpdated.Uid
                };
            }

            // Update can complete while still refusing individual fields. If the mapped field is
            // among the denied ids, the value was not stored, so the rights-violation outcome
            // replaces the success outcome.
            var outcome = result.FieldIdsThatAreDeniedByFieldRights.Any(fieldId => fieldId == crmField.FieldId) ? LyrisSetFieldByDemographicValueOutcome.CouldNotUpdateDueToRightsViolation
                                                                                                                : LyrisSetFieldByDemographicValueOutcome.CrmFieldUpdatedFromDemographicValue;

            return new LyrisSetFieldByDemographicValueResult { Outcome = outcome, CrmField = crmField, CrmRecordUid = businessObjectToBeUpdated.Uid };
        }

        /// <summary>
        /// Resolves in order: the first linked record in info area AD, the mappings stored for that
        /// record, the first mapping whose DemographicId equals the incoming ID, and the first
        /// linked record in the mapping's info area. Each miss returns a context with only an
        /// Outcome set.
        /// </summary>
        private MappingContext LoadMappingContext(DemographicValueType demographicValueType, IBusinessObject targetGroupEntity)
        {
            var linkedBusinessObjects = targetGroupEntity.GetLinkedBusinessObjects();
            var activityBusinessObject = linkedBusinessObjects.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == "AD");
            if (activityBusinessObject == null)
            {
                return new MappingContext { Outcome = LyrisSetFieldByDemographicValueOutcome.TargetGroupNotLinkedToActivityExecution };
            }

            var lyrisDemographicMappings = _services.Get<ILyrisDemographicsMappingStorageService>().GetCurrentCrmFieldsToLyrisDemographicsMappings(activityBusinessObject);
            // IDs are compared with ==. If several mappings share an ID, only the first in storage
            // order is used.
            var mapping = lyrisDemographicMappings.FirstOrDefault(m => m.DemographicId == demographicValueType.ID);
            if (mapping == null)
            {
                return new MappingContext { Outcome = LyrisSetFieldByDemographicValueOutcome.DemographicNotMapped, Mapping = null };
            }

            // The record to update must already be linked to the target group. A mapping that
            // names any other info area yields MappingPointsToIncompatibleInfoArea, but the
            // context keeps the mapping so the caller can still resolve the field.
            var linkedBo = linkedBusinessObjects.FirstOrDefault(linkedBusinessObject => linkedBusinessObject.InfoArea.InfoAreaId == mapping.InfoAreaId);

            return new MappingContext
            {
                Outcome = linkedBo == null ? LyrisSetFieldByDemographicValueOutcome.MappingPointsToIncompatibleInfoArea : (LyrisSetFieldByDemographicValueOutcome?)null,
                Mapping = mapping,
                RecordToBeUpdated = linkedBo
            };
        }

        public void ProcessLyrisContactStatusTrashed(IBusinessObject targetGroup)
        {
            // A trashed contact writes true into the target group's field 10. The active handler
            // below writes false. Both share the same processing path and differ only in these
            // settings.
            var settings = new ProcessLyrisContactStatusActiveOrTrashedSettings
            {
                TargetGroup = targetGroup,
                TargetGroupTargetInactiveStatus = true,
                LogMessageOnSuccessfulSetOfInactiveField = $"Activity target group {targetGroup.Uid} was set to inactive, because respective Lyris contact was trashed",
                MessageTextTextId = "TXT_Lyris_Integration_105",
                MessageTitleTextId = "TXT_Lyris_Integration_106",
                MessageTextDefaultText = "Marketing activity target group for {infoArea} {targetGroup} was set to inactive status as its linked Lyris contact status was updated to 'trashed'.",
                MessageTitleDefaultText = "Lyris contact linked to marketing activity target group set to trashed.",
                NewLyrisStatusName = "trashed"
            };
            // Same path as the active case, differing only in the settings built above.
            ProcessLyrisContactStatusActiveOrTrashed(settings);
        }

        public void ProcessLyrisContactStatusActive(IBusinessObject targetGroup)
        {
            var settings = new ProcessLyrisContactStatusActiveOrTrashedSettings
            {
                TargetGroup = targetGroup,
                TargetGroupTargetInactiveStatus = false,
                LogMessageOnSuccessfulSetOfInactiveField = $"Activity target group {targetGroup.Uid} was set to active, because respective Lyris contact was set to active status",
                MessageTextTextId = "TXT_Lyris_Integration_107",
                MessageTitleTextId = "TXT_Lyris_Integration_108",
                MessageTextDefaultText = "Marketing activity target group for {infoArea} {targetGroup} was set to active status as its linked Lyris contact status was updated to 'active'.",
                MessageTitleDefaultText = "Lyris contact linked to marketing activity target group set to active status.",
                NewLyrisStatusName = "active"
            };
            ProcessLyrisContactStatusActiveOrTrashed(settings);
        }

        /// <summary>
        /// Sequence: read field 10 and stop if it already holds the target value; write and save
        /// it; log; then create a warning message for the activity's rep group. If the save fails,
        /// the method returns before any message is created, so a message means the change was
        /// stored.
        /// </summary>
        private void ProcessLyrisContactStatusActiveOrTrashed(ProcessLyrisContactStatusActiveOrTrashedSettings settings)
        {
            var logger = _services.Get<ILyrisLogger>();
            var targetGroup = settings.TargetGroup;

            // Field 10 is read explicitly so that the comparison below uses the stored value.
            targetGroup.Read(10);
            // A repeated status event is a no-op. No save happens and no duplicate message is
            // posted.
            if (targetGroup.GetBoolean(10) == settings.TargetGroupTargetInactiveStatus)
            {
                return;
            }

            targetGroup.Set(10, settings.TargetGroupTargetInactiveStatus);

            var infoAreaObserver = _services.TryGet<ILyrisInfoAreaObserver>();
            try
            {
                UpdateRecordWithoutObserverExecution(infoAreaObserver, targetGroup);
            }
            catch (Exception exception)
            {
                // Save failures are logged and swallowed; the caller never sees an exception from
                // this path.
                logger.Warning(
                    $"Could not save changes on target group {settings.TargetGroup.Uid} due to Lyris contact status set to '{settings.NewLyrisStatusName}'. Please review error details",
                    exception);
                return;
            }

            logger.Debug(settings.LogMessageOnSuccessfulSetOfInactiveField);

            var activityTargetGroupService = _services.Get<IActivityTargetGroupService>();
            // The activity is reached from the target group through the argument 24 and supplies
            // both the rep group id and the link target for the message.
            var activityBusinessObject = activityTargetGroupService.GetActivity(targetGroup, 24);
            // A single clock reading feeds both CreationDate and CreationTime, so the two parts of
            // the timestamp agree.
            var creationDateTimeForMessage = DateTime.Now;
            var targetGroupUserFriendlyDescription = activityTargetGroupService.GetTargetGroupUserFriendlyDescription(targetGroup);
            var infoAreaOfTargetGroupEntity = activityTargetGroupService.GetTargetGroupEntityInfoAreaId(targetGroup);
            var targetGroupEntityInfoArea = GetInfoAreaLabel(infoAreaOfTargetGroupEntity);

            var localizer = _services.Get<ILocalizer>();
            var messageTextTemplate = localizer.Translate(settings.MessageTextTextId, settings.MessageTextDefaultText);
            var messageTitle = localizer.Translate(settings.MessageTitleTextId, settings.MessageTitleDefaultText);
            // Placeholder replacement is literal. If a translated template omits {infoArea} or
            // {targetGroup}, that value simply does not appear.
            var messageText =
                messageTextTemplate.Replace("{infoArea}", targetGroupEntityInfoArea).Replace("{targetGroup}", targetGroupUserFriendlyDescription);

            // CatalogValueEncoding is set to Id, so catalog fields such as MessageType are given
            // as ids. Here that is the Warning enum value rendered in the invariant culture.
            var message = new update.Crm.BusinessObjects.Message(_services)
            {
                CatalogValueEncoding = CatalogValueEncoding.Id,
                RepGrpID = activityBusinessObject.RepID,
                CreationDate = creationDateTimeForMessage,
                CreationTime = creationDateTimeForMessage.TimeOfDay,
                MessageType = ((int)MessageType.Warning).ToString(CultureInfo.InvariantCulture),
                Message_ = messageTitle,
                Text = messageText
            };

            // The link to the activity is set before New(), so the record is created already
            // linked.
            message.SetLinkRecordUid(21, activityBusinessObject.Uid);
            message.New();

            logger.Debug($"New message was created for rep with id {activityBusinessObject.RepID} informing about the change on 'Inactive' field of target group {settings.TargetGroup.Uid} due to Lyris contact status set to '{settings.NewLyrisStatusName}'");
        }

        /// <summary>
        /// Bounced and unsubscribed events do not touch fields directly. They run whichever trigger
        /// configuration names for that status, and nothing happens when none is named.
        /// </summary>
        public void ProcessLyrisContactStatusBounced(IBusinessObject targetGroupEntity)
        {
            ExecuteLyrisContactStatusChangeTrigger
                (lyrisConfigurationProvider => lyrisConfigurationProvider.TriggerOnLyrisContactBounced, "Bounced", targetGroupEntity);
        }

        public void ProcessLyrisContactStatusUnsubscribed(IBusinessObject targetGroupEntity)
        {
            ExecuteLyrisContactStatusChangeTrigger
                (lyrisConfigurationProvider => lyrisConfigurationProvider.TriggerOnLyrisContactUnsubscribed, "Unsubscribed", targetGroupEntity);
        }

        /// <summary>
        /// getTrigger selects which configured trigger name applies. newStatus is used only in log
        /// text and in the failure task.
        /// </summary>
        private void ExecuteLyrisContactStatusChangeTrigger(Func<ILyrisEventsConsumerConfigurationProvider, string> getTrigger, string newStatus, IBusinessObject targetGroupEntity)
        {
            var configurationProvider = _services.Get<ILyrisEventsConsumerConfigurationProvider>();
            var logger = _services.Get<ILyrisLogger>();
            // The trigger name is read from configuration on every call, so a change takes effect
            // on the next event.
            var configurationTriggerName = getTrigger(configurationProvider);
            if (string.IsNullOrEmpty(configurationTriggerName))
            {
                logger.Debug($"No action has been taken on received event about Lyris contact set to '{newStatus}' status, because no trigger has been specified in configuration to be executed on Lyris contact status set to {newStatus} event.");
                return;
            }
            // The trigger runs through an AG info area command in write mode, against the target
            // group entity passed in.
            var activityTargetGroupService = _services.GetInfoAreaService("AG");
            var command = activityTargetGroupService.CreateCommand<IExecuteTriggerCommand>();
            command.TriggerName = configurationTriggerName;
            command.BusinessObject = targetGroupEntity;
            command.AccessMode = AccessMode.Write;
            var executionResult = command.Execute();
            // A failed trigger is not retried. The failure is logged and a task is created via
            // IRepLyrisTaskCreator so a person can follow up, and no exception is thrown.
            if (!executionResult.Success)
            {
                logger.Warning($"Failed to execute trigger {configurationTriggerName} configured to be executed on Lyris contact set to '{newStatus}' on activity target group {targetGroupEntity.Uid}. Please review log file to identify potential reasons");
                var errorTaskCreator = _services.Get<IRepLyrisTaskCreator>();
                errorTaskCreator.CreateForFailedTriggerExecution(targetGroupEntity.Uid, configurationTriggerName, newStatus);
                return;
            }

            logger.Debug($"Trigger {configurationTriggerName} was executed for Lyris contact set to '{newStatus}' status on activity target group {targetGroupEntity.Uid}");
        }

        /// <summary>
        /// Looks up the schema label of an info area id; used to fill the {infoArea} placeholder.
        /// </summary>
        private string GetInfoAreaLabel(string infoAreaId)
        {
            var infoAreaService = _services.GetInfoAreaService(infoAreaId);
            return infoAreaService.Schema.InfoAreaLabel;
        }

        /// <summary>
        /// Accepts exactly "on" and "off", case-sensitive. Any other value, including "On" or an
        /// empty string, throws FormatException, which SetCrmFieldByLyrisDemographicValue turns
        /// into InvalidFormat.
        /// </summary>
        private static bool GetBooleanValue(string demographicValue)
        {
            switch (demographicValue)
            {
                case "on":
                    return true;
                case "off":
                    return false;
                default:
                    throw new FormatException($"{demographicValue} is not an expected value for a demographic of type checkbox");
            }
        }

        private static UpdateResult UpdateRecordWithoutObserverExecution(ILyrisInfoAreaObserver observerService, IBusinessObject businessObjectToUpdate)
        {
            try
            {
                // The record's Uid is suppressed while it is saved so the info area observer does
                // not react to this write and send the change back out. The finally block always
                // restores observation, even when Update throws. The observer is optional, as for
                // the CRM base's commands: with none registered, nothing observes the write.
                observerService?.IgnoreUpdateForUid(businessObjectToUpdate.Uid);
                // The UpdateResult is returned to callers, and SetCrmFieldByLyrisDemographicValue
                // reads its denied field ids.
                return businessObjectToUpdate.Update();
            }
            finally
            {
                observerService?.StopIgnoringUpdatesForUid(businessObjectToUpdate.Uid);
            }
        }

        /// <summary>
        /// Finds the target by email in stages. First an FI record whose Email1 equals the address.
        /// Otherwise, if an FI record matches the domain fragment, a KP person with that email
        /// under it. Otherwise a PE record with field 5 equal to the email. Existing records are
        /// updated; KP and PE records are created when absent.
        /// </summary>
        public void HandleDoubleOptin(ContactsUpdateDetailType updateDetail)
        {
            var service = _services.GetInfoAreaService("FI");
            // Without an FI info area service, no stage runs and the event is dropped.
            if (service == null)
            {
                return;
            }

            var business = service.Find().Where(Filter.Create(Filter.Field(CompanyFieldIds.Email1), ComparisonOperator.Equals, Filter.Value(updateDetail.Email))).ExecuteSingle();
            var observerService = _services.TryGet<ILyrisInfoAreaObserver>();
            if (business != null)
            {
                SetFields(business, updateDetail);
                UpdateRecordWithoutObserverExecution(observerService, business);
                return;
            }

            var emailSubParts = updateDetail.Email.Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            if (emailSubParts.Length == 0)
            {
                return;
            }

            var fragment = emailSubParts.Last();
            business = service.Find().Where(Filter.Create(Filter.Field(CompanyFieldIds.Email1), ComparisonOperator.Equals, Filter.Value("*"+fragment))).ExecuteSingle();
            if (business != null)
            {
                // A company matched by the domain fragment makes the sender a person of that
                // company, so the search moves to KP.
                service = _services.GetInfoAreaService("KP");
                var person = service.Find().Where(Filter.Create(Filter.Field(PersonFieldIds.Email1), ComparisonOperator.Equals, Filter.Value(updateDetail.Email))).ExecuteSingle();
                if (person != null)
                {
                    SetFields(person, updateDetail);
                    UpdateRecordWithoutObserverExecution(observerService, person);
                    return;
                }

                person = new BusinessObject(service);
                SetFields(person, updateDetail);
                // Email1 is set after SetFields, so the address wins even if the mapping also
                // targets Email1.
                person.Set(PersonFieldIds.Email1, updateDetail.Email);
                // The new person is created with a link to the company found by the domain
                // fragment.
                person.New(business.AsLink());
                return;
            }

            // With no FI record for the address or its domain, the fallback is PE, matched on
            // field 5.
            service = _services.GetInfoAreaService("PE");
            var contact = service.Find().Where(Filter.Create(Filter.Field(5), ComparisonOperator.Equals, Filter.Value(updateDetail.Email))).ExecuteSingle();
            if (contact != null)
            {
                SetFields(contact, updateDetail);
                UpdateRecordWithoutObserverExecution(observerService, contact);
                return;
            }

            contact = new BusinessObject(service);
            SetFields(contact, updateDetail);
            // Field 5 is the field used for the lookup, so a later event with the same email finds
            // this record.
            contact.Set(5, updateDetail.Email);
            contact.New();
        }

        /// <summary>
        /// Copies each mapped demographic into the record without saving; callers save or create
        /// afterwards. Unmapped demographics, unsupported field types and unmatched catalog texts
        /// are skipped silently. Parse and GetBooleanValue exceptions are not caught here.
        /// </summary>
        private void SetFields(IBusinessObject businessObject, ContactsUpdateDetailType updateDetail)
        {
            // The configuration string is parsed again on every call. A null or empty string, or
            // one with no '|' segments, leaves the record unchanged.
            var mapping = ParseMapping(_services.Get<ILyrisConfigurationProvider>().DoubleOptinMapping);
            if (mapping == null)
            {
                return;
            }

            Dictionary<int, int> infoAreaMapping;
            // Only the mapping for the record's own info area applies. For example, a KP record
            // ignores the FI entries.
            if (!mapping.TryGetValue(businessObject.InfoArea.InfoAreaId, out infoAreaMapping))
            {
                return;
            }

            var databaseService = _services.Get<IDatabaseService>();
            foreach (var demographic in updateDetail.Demographics)
            {
                int crmField;
                // The demographic ID is parsed as an int to use as the key. A non-numeric ID
                // throws FormatException.
                if (!infoAreaMapping.TryGetValue(int.Parse(demographic.ID), out crmField))
                {
                    continue;
                }

                var field = databaseService.Schema.Get(businessObject.InfoArea.InfoAreaId, crmField);
                // Same conversions as SetCrmFieldByLyrisDemographicValue. Types with no case, like
                // the listed unsupported ones, leave the field untouched instead of producing an
                // outcome.
                switch (field.DataType)
                {
                    case FieldDataType.Bitmask:
                    case FieldDataType.File:
                    case FieldDataType.None:
                    case FieldDataType.Password:
                    case FieldDataType.Phone:
                        break;
                    case FieldDataType.Checkbox:
                        var booleanValue = GetBooleanValue(demographic.Value);
                        businessObject.Set(field.FieldId, booleanValue);
                        break;
                    case FieldDataType.Text:
                        businessObject.Set(field.FieldId, demographic.Value);
                        break;
                    // Same day-count conversion as above: 366 maps to DateTime.MinValue and each
                    // further unit adds one day.
                    case FieldDataType.Date:
                        var intDate = int.Parse(demographic.Value);
                        var absoluteDifference = new TimeSpan(366, 0, 0, 0).Ticks;
                        var dateFieldValue = new DateTime((intDate * TimeSpan.TicksPerDay) - absoluteDifference);
                        businessObject.Set(field.FieldId, dateFieldValue);
                        break;
                    case FieldDataType.Number:
                        var doubleValue = double.Parse(demographic.Value, NumberStyles.Number, NumberFormatInfo);
                        businessObject.Set(field.FieldId, doubleValue);
                        break;
                    case FieldDataType.Int64:
                        var long64Value = long.Parse(demographic.Value, NumberStyles.Number, NumberFormatInfo);
                        businessObject.Set(field.FieldId, (double)long64Value);
                        break;
                    case FieldDataType.Int16:
                        var int16Value = short.Parse(demographic.Value, NumberStyles.Number, NumberFormatInfo);
                        businessObject.Set(field.FieldId, int16Value);
                        break;
                    case FieldDataType.Catalog:
                    case FieldDataType.FixedCatalog:
                        // Catalog matching is by exact text, as in
                        // SetCrmFieldByLyrisDemographicValue. A miss leaves the existing value in
                        // place.
                        var catalogValue = businessObject.GetCatalogValues(field.FieldId).FirstOrDefault(v => v.Text == demographic.Value);
                        if (catalogValue == null)
                        {
                            break;
                        }

                        businessObject.Set(field.FieldId, catalogValue.Text);
                        break;
                }
            }
        }

        /// <summary>
        /// Parses "area:demographic=field,demographic=field|area:..." into info area id, then
        /// demographic id, then CRM field id. Traced: "FI:3=12,4=15|KP:3=20" yields FI {3→12, 4→15}
        /// and KP {3→20}.
        /// </summary>
        private static Dictionary<string, Dictionary<int, int>> ParseMapping(string mappingString)
        {
            if (mappingString == null)
            {
                return null;
            }

            var result = new Dictionary<string, Dictionary<int, int>>();
            // Returns null only for a null string or one with no non-empty segments. If segments
            // exist but none are valid, the result is an empty dictionary.
            var infoAreaMappings = mappingString.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (infoAreaMappings.Length == 0)
            {
                return null;
            }

            foreach (var infoAreaMapping in infoAreaMappings)
            {
                // A segment must split into exactly two parts. "FI:" collapses to one part and
                // "FI:1=2:3" gives three, and both are skipped.
                var parts = infoAreaMapping.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                {
                    continue;
                }

                var infoAreaId = parts[0];
                var infoAreaFieldMappings = parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (infoAreaFieldMappings.Length == 0)
                {
                    continue;
                }

                foreach (var infoAreaFieldMapping in infoAreaFieldMappings)
                {
                    // Pairs without exactly one key and one value, such as "3=" or "3=4=5", are
                    // skipped. Numeric parts go to int.Parse, which throws FormatException on text
                    // like "a=4".
                    var keyAndValue = infoAreaFieldMapping.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (keyAndValue.Length == 2)
                    {
                        var lyrisField = int.Parse(keyAndValue[0]);
                        var crmField = int.Parse(keyAndValue[1]);
                        Dictionary<int, int> infoAreaDictionary;
                        // Repeated segments for the same info area merge into one dictionary
                        // rather than replacing it.
                        if (!result.TryGetValue(infoAreaId, out infoAreaDictionary))
                        {
                            infoAreaDictionary = new Dictionary<int, int>();
                            result.Add(infoAreaId, infoAreaDictionary);
                        }

                        // On a duplicate demographic id, the first occurrence wins.
                        // "FI:3=12|FI:3=99" keeps 3→12.
                        if (!infoAreaDictionary.ContainsKey(lyrisField))
                        {
                            infoAreaDictionary.Add(lyrisField, crmField);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Built once when the type is initialised. Only the decimal and group separators are
        /// overridden; other settings, such as the sign symbols, come from the culture current at
        /// that moment.
        /// </summary>
        private static readonly NumberFormatInfo NumberFormatInfo = CreateNumberFormatInfo();

        private static NumberFormatInfo CreateNumberFormatInfo()
        {
            // CurrentInfo can be read-only, so it is cloned before its separators are changed.
            var numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            numberFormatInfo.NumberDecimalSeparator = ".";
            numberFormatInfo.NumberGroupSeparator = ",";
            return numberFormatInfo;
        }

        /// <summary>
        /// Bundles what differs between the trashed and active paths: the value written to field
        /// 10, the log text, the localization ids with their default texts, and the status name
        /// used in log messages.
        /// </summary>
        private class ProcessLyrisContactStatusActiveOrTrashedSettings
        {
            public IBusinessObject TargetGroup { get; set; }

            /// <summary>
            /// This value is both compared with and written into the target group's field 10. True
            /// is used for trashed and false for active.
            /// </summary>
            public bool TargetGroupTargetInactiveStatus { get; set; }

            public string LogMessageOnSuccessfulSetOfInactiveField { get; set; }

            public string MessageTitleTextId { get; set; }

            public string MessageTextTextId { get; set; }

            public string MessageTitleDefaultText { get; set; }

            public string MessageTextDefaultText { get; set; }

            public string NewLyrisStatusName { get; set; }
        }
    }
}
