/*
 * Turns incoming email-campaign events (delivery status, recipient data, opens, bounces and link
 * clicks) into changes on CRM mailing records that hang off marketing activity target groups.
 * Every Handle overload first calls Validate with the message's site and message ids and returns
 * quietly if it fails. It then resolves target group records, either from the mailing list id or
 * from each event email, and FindMailing gathers each group's linked activity, execution, person
 * and company records and looks up the mailing linked to them. Delivery creates missing mailings;
 * recipient, open and bounce events update existing ones; clicks store a mapped response value in
 * a free response slot. Outcomes go to the debug log, not to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Links;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    /// <summary>
    /// Holds no instance state: every collaborator is taken from the service locator passed into
    /// each Handle call, so one instance can serve any number of messages.
    /// </summary>
    [update.Lib.Contracts.Export(typeof (ILyrisEmailEventsHandler), Scope = "update/Application/CrmBase")]
    public class LyrisEmailEventsHandler : ILyrisEmailEventsHandler
    {
        /// <summary>
        /// Numeric CRM field ids used by the queries below. This one is matched against the message
        /// id on activity execution records in Validate.
        /// </summary>
        private const int MailingListIdFieldId = 110;
        /// <summary>
        /// Email field of a target group record; used to skip groups without an email and to pair
        /// groups with event recipients.
        /// </summary>
        private const int TargetGroupEmailFieldId = 27;
        /// <summary>
        /// Read on the activity execution to find the plan format that holds default values for new
        /// mailings.
        /// </summary>
        private const int FormatNumberFieldId = 76;
        /// <summary>
        /// Activity response field compared against the clicked link to decide which response a
        /// click maps to.
        /// </summary>
        private const int ActivityResponseQuestionFieldId = 36;
        /// <summary>
        /// Activity response field whose catalog value is copied into a mailing response slot.
        /// </summary>
        private const int ActivityResponseFieldId = 3;

        /// <summary>
        /// Records linked to one target group, filled by FindMailing. Any property may be null;
        /// Mailing stays null until the lookup finds one or a handler creates it.
        /// </summary>
        private class MailingAndRelatedRecords
        {
            public IBusinessObject Mailing { get; set; }
            public IBusinessObject Activity { get; set; }
            public IBusinessObject ActivityExecution { get; set; }
            public IBusinessObject PersonInCompany { get; set; }
            public IBusinessObject Human { get; set; }
            public IBusinessObject Company { get; set; }
        }

        /// <summary>
        /// Returns false as soon as the site id is rejected, so the execution query runs only for
        /// accepted sites. Otherwise the validator decides from the message id and the execution
        /// records found for it, which may be none.
        /// </summary>
        private static bool Validate(IServiceLocator services, string siteId, string messageId)
        {
            var lyrisEventsValidator = services.Get<ILyrisEventsValidator>();

            if (!lyrisEventsValidator.ValidateSiteId(siteId))
            {
                return false;
            }

            // Activity executions whose MailingListIdFieldId field equals the message id; the
            // whole result set goes to ValidateMessageId.
            var mailingListIds = services.GetInfoAreaService(InfoAreaId.ActivityExecution)
                .Find()
                .Where(Filter.Equals(Filter.Field(MailingListIdFieldId), Filter.Value(messageId)))
                .Execute()
                .ResultSet.BusinessObjects.Values;

            return lyrisEventsValidator.ValidateMessageId(messageId, mailingListIds);
        }

        /// <summary>
        /// Returns null, not an empty list, when no activity matches the mailing list id, so
        /// callers must test for both. For each activity it appends the linked target groups that
        /// have a non-null email; an activity with none is logged and skipped. Example: two
        /// activities with 3 and 0 such groups give a list of 3 and one debug line.
        /// </summary>
        private static List<IBusinessObject> GetTargetGroups(IServiceLocator services, string mailingListId, string messageId)
        {
            var lyrisLogger = services.Get<ILyrisLogger>();
            var activityEntities = services.Get<ILyrisBusinessService>().GetActivitiesFromLyrisMailingListId(mailingListId, messageId);

            if (activityEntities == null || activityEntities.Count == 0)
            {
                lyrisLogger.Debug(string.Format("Could not find activity entities with Lyris mailing list id {0}.", mailingListId));
                return null;
            }

            var retVal = new List<IBusinessObject>();

            var targetGroupInfoArea = services.GetInfoAreaService(InfoAreaId.ActivityTargetGroup);

            foreach (var bo in activityEntities)
            {
                var targetGroupRecords = targetGroupInfoArea.Find()
                    .LinkedTo(bo.AsLink())
                    .Where(Filter.NotEquals(Filter.Field(TargetGroupEmailFieldId), Filter.Value(null)))
                    .Execute();

                if (targetGroupRecords == null || targetGroupRecords.ResultSet.BusinessObjects.Values.Count == 0)
                {
                    lyrisLogger.Debug(string.Format("Could not find target group entities for activity with uid {0}", bo.Uid));
                }
                else
                {
                    retVal.AddRange(targetGroupRecords.ResultSet.BusinessObjects.Values);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Queries target groups once per email and concatenates the results, so an email listed
        /// twice has its records appended twice. It never returns null; when nothing matches, the
        /// list is empty.
        /// </summary>
        private static List<IBusinessObject> GetTargetGroups(IServiceLocator services, IEnumerable<string> emailsList, string mailingListId, string messageId)
        {
            var lyrisLogger = services.Get<ILyrisLogger>();
            var lyrisBusinessService = services.Get<ILyrisBusinessService>();
            var retVal  = new List<IBusinessObject>();

            foreach (var email in emailsList)
            {
                // ToList enumerates the service result once, so the Count check and the AddRange
                // below see the same records.
                var targetGroupEntites = lyrisBusinessService.GetTargetGroupEntities(email, mailingListId, messageId).ToList();

                if (targetGroupEntites.Count == 0)
                {
                    lyrisLogger.Debug(string.Format("Could not find target group entities for email {0} and mailing list id {1}", email, mailingListId));
                }
                else
                {
                    retVal.AddRange(targetGroupEntites);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Never returns null. With no linked records it returns an empty holder. Otherwise it
        /// takes the first linked record of each info area and, only when CreateLinksForMailing
        /// yields links, queries the single mailing linked to all of them. Mailing stays null when
        /// there are no person, human or company records, or when no mailing is linked.
        /// </summary>
        [NotNull]
        private static MailingAndRelatedRecords FindMailing(IServiceLocator services, IBusinessObject targetGroup)
        {
            var lyrisLogger = services.Get<ILyrisLogger>();
            var linkedBos = targetGroup.GetLinkedBusinessObjects();

            if (linkedBos == null || linkedBos.Count == 0)
            {
                lyrisLogger.Debug(string.Format("Could not find target group linked entities for target group with uid {0}", targetGroup.Uid));
                return new MailingAndRelatedRecords();
            }

            var retVal = new MailingAndRelatedRecords
            {
                Activity = linkedBos.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == InfoAreaId.Activity),
                ActivityExecution = linkedBos.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == InfoAreaId.ActivityExecution),
                PersonInCompany = linkedBos.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == InfoAreaId.PersonInCompany),
                Human = linkedBos.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == InfoAreaId.Human),
                Company = linkedBos.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == InfoAreaId.Company)
            };

            var links = CreateLinksForMailing(retVal);

            if (links == null)
            {
                return retVal;
            }

            var mailingInfoArea = services.GetInfoAreaService(InfoAreaId.Mailing);

            // By-value catalog encoding matches the encoding the handlers set before writing
            // catalog fields such as Result on this mailing.
            retVal.Mailing = mailingInfoArea.Find()
                .ReturnCatalogsAs(CatalogValueEncoding.ByValue)
                .LinkedTo(links.ToArray())
                .ExecuteSingle();

            return retVal;
        }

        /// <summary>
        /// Resolves default field values from the plan format named on the activity execution.
        /// Returns null at the first missing step: no execution, no format or a format of another
        /// type, no readable contents, no body, or values that are not a List&lt;FieldAndValue&gt;,
        /// which the final as cast turns into null.
        /// </summary>
        private static List<FieldAndValue> GetDefaultValuesForMailing(IServiceLocator services, IBusinessObject activityExecution)
        {
            if (activityExecution == null)
            {
                return null;
            }

            // The format number must be loaded before Get below can return it.
            activityExecution.Read(FormatNumberFieldId);

            var format = services.Get<update.Crm.Contracts.Services.IFormatsService>()
                .Read(FormatType.PlanFormat, activityExecution.Get(FormatNumberFieldId), FormatScope.Original) as update.Crm.BusinessObjects.Format;

            var defaultValuesFormat = format != null ? format.ReadContents<DefaultValuesFormatBody>() : null;

            return defaultValuesFormat != null && defaultValuesFormat.Body != null ? defaultValuesFormat.Body.GetValues(services) as List<FieldAndValue> : null;
        }

        /// <summary>
        /// Returns null when none of the person-in-company, company or human records is present;
        /// callers treat that as meaning no mailing can be found or created. Otherwise the activity
        /// link comes first, followed by each present record in fixed order. Example: activity plus
        /// company only gives [activity, company].
        /// </summary>
        private static IEnumerable<IBusinessObjectLink> CreateLinksForMailing(MailingAndRelatedRecords mailingAndRelatedRecords)
        {
            if (mailingAndRelatedRecords.PersonInCompany == null && mailingAndRelatedRecords.Company == null && mailingAndRelatedRecords.Human == null)
            {
                return null;
            }

            var links = new List<IBusinessObjectLink> { mailingAndRelatedRecords.Activity.AsLink() };

            if (mailingAndRelatedRecords.PersonInCompany != null)
            {
                links.Add(mailingAndRelatedRecords.PersonInCompany.AsLink());
            }
            if (mailingAndRelatedRecords.Company != null)
            {
                links.Add(mailingAndRelatedRecords.Company.AsLink());
            }
            if (mailingAndRelatedRecords.Human != null)
            {
                links.Add(mailingAndRelatedRecords.Human.AsLink());
            }

            return links;
        }

        /// <summary>
        /// Implementing method which handles the lyris Delivery Status Type and updates the CRM Marketing Activity Target Group Mailing Record entity with the received information.
        /// </summary>
        /// <param name="services"> Service Locator</param>
        /// <param name="deliveryStatusMessage">deliveryStatus Record.</param>
        public void Handle(IServiceLocator services, DeliveryStatusMessage deliveryStatusMessage)
        {
            // Delivery events create the mailing record; the other handlers only update one that
            // already exists.
            if (!Validate(services, deliveryStatusMessage.SiteID, deliveryStatusMessage.MessageID))
            {
                return;
            }
            // Target groups come from the mailing list id rather than from emails, so every group
            // with an email on the matched activities is processed.
            var targetGroups = GetTargetGroups(services, deliveryStatusMessage.MailingListID, deliveryStatusMessage.MessageID);
            if (targetGroups == null || targetGroups.Count == 0)
            {
                return;
            }
            // Each group is handled independently; a skipped or failed group does not stop the
            // loop.
            var lyrisLogger = services.Get<ILyrisLogger>();
            foreach (var targetGroup in targetGroups)
            {
                var mar = FindMailing(services, targetGroup);

                // For this event we shouldn't have the Mailing entity.
                if (mar.Mailing != null)
                {
                    lyrisLogger.Debug(string.Format("Mailing entity for target group with uid {0} already exists. Mailing uid {1}", targetGroup.Uid,
                        mar.Mailing.Uid));
                    continue;
                }

                // Null here means the group has no person, company or human record to link a new
                // mailing to, so it is skipped.
                var links = CreateLinksForMailing(mar);

                if (links == null) continue;

                // By-value encoding must be set before any Set so that catalog values such as
                // Result are written as values.
                mar.Mailing = new update.Crm.BusinessObjects.Mailing(services)
                {
                    CatalogValueEncoding = CatalogValueEncoding.ByValue
                };

                var defValues = GetDefaultValuesForMailing(services, mar.ActivityExecution);

                // If we have Default Value format in the Activity Execution entity create a Mailing entity and get its default values.
                // These values shouldn't have really an influence the logic of this event but we will set them anyway.

                if (defValues != null)
                {
                    // Defaults are applied first so the Result and Date set afterwards overwrite
                    // any default given for those fields.
                    foreach (var defValue in defValues)
                    {
                        mar.Mailing.Set(defValue.FieldId, defValue.Value);
                    }
                }
                mar.Mailing.Set(MailingFieldIds.Result, (int)ActResult.Delivered);
                mar.Mailing.Set(MailingFieldIds.Date, deliveryStatusMessage.SentStatus.DeliveryDateTime);
                
                // Creates the mailing linked to the activity and party records. A null
                // BusinessObject in the result means creation failed; this is only logged.
                var result = mar.Mailing.New(links);

                lyrisLogger.Debug(result.BusinessObject == null
                    ? string.Format("Could not create mailing entity for target group uid {0}",
                        targetGroup.Uid)
                    : string.Format("Mailing entity for target group with uid {0} was created successfully with uid {1}.",
                        targetGroup.Uid, mar.Mailing.Uid));
            }
        }

        /// <summary>
        /// Implementing method which handles the lyris Recipients Data Type and updates the CRM Marketing Activity Target Group Mailing Id entity with the received information.
        /// </summary>
        /// <param name="services"> Service Locator</param>
        /// <param name="recipientsDataMessage">recipients Record.</param>
        public void Handle(IServiceLocator services, RecipientsDataMessage recipientsDataMessage)
        {
            // Updates the result and date of existing mailings for recipients named in the
            // message.
            if (!Validate(services, recipientsDataMessage.SiteID, recipientsDataMessage.MessageID))
            {
                return;
            }

            var lyrisLogger = services.Get<ILyrisLogger>();

            // Only target groups matching a recipient email are fetched. The email overload never
            // returns null, so only Count is checked below.
            var targetGroups = GetTargetGroups(services, recipientsDataMessage.Recipient.Select(r => r.Email), recipientsDataMessage.MailingListID, recipientsDataMessage.MessageID);

            if (targetGroups.Count == 0)
            {
                lyrisLogger.Debug(string.Format("Could not find target group entities for mailing list id {0}", recipientsDataMessage.MailingListID));
                return;
            }

            //Get email address 
            targetGroups.ForEach(tg => tg.Read(TargetGroupEmailFieldId));

            // Target group emails were read just before this loop, so Get can compare them with
            // the message emails.
            foreach (var targetGroup in targetGroups)
            {
                // Plain string equality, so matching is case-sensitive. When two recipients share
                // an email, the first one's timestamp is used.
                var recipientData = recipientsDataMessage.Recipient.FirstOrDefault(r => r.Email == targetGroup.Get(TargetGroupEmailFieldId));

                // there is no need to update the record so continue to the next one.
                if (recipientData == null) continue;

                var mar = FindMailing(services, targetGroup);

                // Recipient, open and bounce events never create a mailing; a group without one is
                // logged and skipped.
                if (mar.Mailing == null)
                {
                    lyrisLogger.Debug(string.Format("Mailing entity for target group with uid {0} doesn't exists.", targetGroup.Uid));  
                    continue;
                }
                // By-value encoding is set before the Result catalog value is written, as on newly
                // created mailings.
                mar.Mailing.CatalogValueEncoding = CatalogValueEncoding.ByValue;
                mar.Mailing.Set(MailingFieldIds.Result, (int)ActResult.Sent);
                mar.Mailing.Set(MailingFieldIds.Date, recipientData.TimeStamp);

                // A null BusinessObject in the result marks a failed update. It is logged, and the
                // loop moves on.
                var result = mar.Mailing.Update();

                lyrisLogger.Debug(result.BusinessObject == null
                    ? string.Format("Update of mailing entity with uid {0} for target group with uid {1} failed",
                        mar.Mailing.Uid, targetGroup.Uid)
                    : string.Format("Mailing entity with uid {0} for target group with uid {1} was updated successfully",
                        mar.Mailing.Uid, targetGroup.Uid));
            }
        }

        /// <summary>
        /// Implementing method which handles the lyris Email Open Type and updates the CRM Marketing Activity Target Group Mailing Id entity with the received information.
        /// </summary>
        /// <param name="services"> Service locator.</param>
        /// <param name="emailOpenMessage">EmailOpen Record.</param>
        public void Handle(IServiceLocator services, EmailOpenMessage emailOpenMessage)
        {
            // Same flow as the recipient handler, but it records an opened result with the open
            // event's timestamp.
            if (!Validate(services, emailOpenMessage.SiteID, emailOpenMessage.MessageID))
            {
                return;
            }

            var lyrisLogger = services.Get<ILyrisLogger>();

            // Only target groups matching an open event email are fetched.
            var targetGroups = GetTargetGroups(services, emailOpenMessage.OpenEvent.Select(e => e.Email), emailOpenMessage.MailingListID, emailOpenMessage.MessageID);

            if (targetGroups.Count == 0)
            {
                lyrisLogger.Debug(string.Format("Could not find target group entities for mailing list id {0}", emailOpenMessage.MailingListID));
                return;
            }

            //Get email address 
            targetGroups.ForEach(tg => tg.Read(TargetGroupEmailFieldId));

            foreach (var targetGroup in targetGroups)
            {
                // Case-sensitive exact email match; the first open event for an email supplies the
                // timestamp.
                var openEvent = emailOpenMessage.OpenEvent.FirstOrDefault(e => e.Email == targetGroup.Get(TargetGroupEmailFieldId));

                // there is no need to update the record so continue to the next one.
                if (openEvent == null) continue;

                // Mailings are only updated here; without one the group is skipped.
                var mar = FindMailing(services, targetGroup);

                if (mar.Mailing == null)
                {
                    lyrisLogger.Debug(string.Format("Mailing entity for target group with uid {0} doesn't exists.", targetGroup.Uid));
                    continue;                 
                }
            
                // Encoding must precede the Result write so the catalog value is stored by value.
                mar.Mailing.CatalogValueEncoding = CatalogValueEncoding.ByValue;
                mar.Mailing.Set(MailingFieldIds.Result, (int)ActResult.Opened);
                mar.Mailing.Set(MailingFieldIds.Date, openEvent.TimeStamp);

                // Update failures are logged only.
                var result = mar.Mailing.Update();

                lyrisLogger.Debug(result.BusinessObject == null
                    ? string.Format("Update of mailing entity with uid {0} for target group with uid {1} failed",
                        mar.Mailing.Uid, targetGroup.Uid)
                    : string.Format("Mailing entity with uid {0} for target group with uid {1} was updated successfully",
                        mar.Mailing.Uid, targetGroup.Uid));
            }
        }

        /// <summary>
        /// Implementing method which handles the lyris BounceDetailMessage Type and updates the CRM Marketing Activity Target Group Mailing Id entity with the received information.
        /// </summary>
        /// <param name="services"> Service locator.</param>
        /// <param name="bounceDetailsMessage">BounceDetails Record.</param>
        public void Handle(IServiceLocator services, BounceDetailsMessage bounceDetailsMessage)
        {
            // Same flow as the recipient and open handlers, plus a bounce reason field.
            if (!Validate(services, bounceDetailsMessage.SiteID, bounceDetailsMessage.MessageID))
            {
                return;
            }

            var lyrisLogger = services.Get<ILyrisLogger>();

            // Only target groups matching a bounce detail email are fetched.
            var targetGroups = GetTargetGroups(services, bounceDetailsMessage.BounceDetail.Select(e => e.Email), bounceDetailsMessage.MailingListID, bounceDetailsMessage.MessageID);

            if (targetGroups.Count == 0)
            {
                lyrisLogger.Debug(string.Format("Could not find target group entities for mailing list id {0}", bounceDetailsMessage.MailingListID));
                return;
            }

            //Get email address 
            targetGroups.ForEach(tg => tg.Read(TargetGroupEmailFieldId));

            foreach (var targetGroup in targetGroups)
            {
                // Case-sensitive exact email match; the first bounce detail for an email supplies
                // the timestamp and reason.
                var bounceDetail = bounceDetailsMessage.BounceDetail.FirstOrDefault(e => e.Email == targetGroup.Get(TargetGroupEmailFieldId));

                // there is no need to update the record so continue to the next one.
                if (bounceDetail == null) continue;

                // Mailings are only updated here; without one the group is skipped.
                var mar = FindMailing(services, targetGroup);

                if (mar.Mailing == null)
                {
                    lyrisLogger.Debug(string.Format("Mailing entity for target group with uid {0} doesn't exists.", targetGroup.Uid));
                    continue;
                }

                // Encoding is set before the Result catalog value is written.
                mar.Mailing.CatalogValueEncoding = CatalogValueEncoding.ByValue;
                mar.Mailing.Set(MailingFieldIds.Result, (int)ActResult.Bounced);
                mar.Mailing.Set(MailingFieldIds.Date, bounceDetail.TimeStamp);
                // The bounce detail's ActionTaken text is stored as the bounce reason alongside
                // the result and date.
                mar.Mailing.Set(MailingFieldIds.LyrisEmailBounceReason, bounceDetail.ActionTaken);

                // Update failures are logged only.
                var result = mar.Mailing.Update();

                lyrisLogger.Debug(result.BusinessObject == null
                    ? string.Format("Update of mailing entity with uid {0} for target group with uid {1} failed",
                        mar.Mailing.Uid, targetGroup.Uid)
                    : string.Format("Mailing entity with uid {0} for target group with uid {1} was updated successfully",
                        mar.Mailing.Uid, targetGroup.Uid));
            }
        }

        /// <summary>
        /// Implementing method which handles the lyris Clicked Detail Type and updates the CRM Marketing Activity Response entities with the received information.
        /// </summary>
        /// <param name="services"> Service locator.</param>
        /// <param name="clickedDetailsMessage">ClickedDetails Message</param>
        public void Handle(IServiceLocator services, ClickedDetailsMessage clickedDetailsMessage)
        {
            // Each click is processed on its own. Target groups are looked up by the click's
            // email; each group's marketing activity responses are searched for one whose question
            // matches the clicked link, and that response's catalog value is stored on the group's
            // mailing, in a new mailing's first slot or in the first empty slot of an existing
            // one.
            if (!Validate(services, clickedDetailsMessage.SiteID, clickedDetailsMessage.MessageID))
            {
                return;
            }

            var lyrisLogger = services.Get<ILyrisLogger>();

            foreach (var clickDetails in clickedDetailsMessage.ClickedDetail)
            {
                // Lookup is per click email and is not shared across clicks, so repeated emails
                // query again.
                var targetGroupEntities = services.Get<ILyrisBusinessService>()
                    .GetTargetGroupEntities(clickDetails.Email, clickedDetailsMessage.MailingListID, clickedDetailsMessage.MessageID).ToList();

                if (!targetGroupEntities.Any())
                {
                    lyrisLogger.Debug(string.Format("Could not find target group entities for email {0} and mailing list id {1}", clickDetails.Email, clickedDetailsMessage.MailingListID));
                    continue;
                }

                foreach (var targetGroupEntity in targetGroupEntities)
                {
                    // The marketing activity owning this target group; its responses are the
                    // candidates for the click.
                    var marketingActivityUid = services.Get<IActivityTargetGroupService>().GetActivityRecordUid(targetGroupEntity);

                    // Only the question and response fields are selected, since those are all the
                    // match and the copy below need.
                    var responseFindCommand = services.GetInfoAreaService(InfoAreaId.ActivityResponse)
                                        .Find()
                                        .LinkedTo(marketingActivityUid.AsLink())
                                        .Select(ActivityResponseQuestionFieldId, ActivityResponseFieldId);

                    // By-value encoding makes GetInt32 on the response field comparable with the
                    // values held in the mailing slots.
                    responseFindCommand.CatalogValueEncoding = CatalogValueEncoding.ByValue;

                    // The first response whose question matches the link wins; later matching
                    // responses are ignored.
                    var response = responseFindCommand
                                        .Execute()
                                        .FirstOrDefault(activityResponse => ClickedLinkMatchesUrl(activityResponse.Get(ActivityResponseQuestionFieldId), clickDetails.Link));

                    if (response == null)
                    {
                        lyrisLogger.Debug(
                            string.Format("Lyris url clicked: \"{0}\" is not mapped to any marketing activity response for marketing activity: {1}",
                                clickDetails.Link, marketingActivityUid));

                        continue;
                    }

                    // Resolves the mailing and the party records that a new mailing would be
                    // linked to.
                    var mar = FindMailing(services, targetGroupEntity);
                    var mailing = mar.Mailing;
                    // Catalog value to store; it is also compared with existing slots to avoid
                    // storing it twice.
                    var responseCatalogValue = response.GetInt32(ActivityResponseFieldId);

                    if (mailing == null)
                    {
                        // Without a mailing, a new one is created with the response in the first
                        // slot, so the log reports slot 1.
                        mailing = new update.Crm.BusinessObjects.Mailing(services) { CatalogValueEncoding = CatalogValueEncoding.ByValue };
                        
                        mailing.Set(MailingFieldIds.ActR1, responseCatalogValue);

                        mailing.New(CreateLinksForMailing(mar));

                        LogSuccessfulMailingRecordUpdate(services, mailing.Uid, indexOfResponseSet: 1, linkUrl: clickDetails.Link);
                    }
                    else
                    {
                        // 'Clicked URL' is not used to map to a response here as it would create a new record.
                        // Instead only update existing target group mailing records found via email of target group record.  
                        
                        var mailingResponseFields = new[] { MailingFieldIds.ActR1, MailingFieldIds.ActR2, MailingFieldIds.ActR3, MailingFieldIds.ActR4, MailingFieldIds.ActR5 };

                        // All five slots are read with by-value encoding, so their values can be
                        // compared with responseCatalogValue.
                        mailing.CatalogValueEncoding = CatalogValueEncoding.ByValue;
                        mailing.Read(mailingResponseFields);

                        // Pairs each slot field id with its current value; a value of 0 is treated
                        // below as an empty slot.
                        var mailingResponses = mailingResponseFields
                                                .Select(responseFieldId => new { ResponseFieldId = responseFieldId, ActResponse = mailing.GetInt32(responseFieldId) })
                                                .ToArray();

                        // If the value is already in any slot, nothing is written, and break
                        // leaves the loop over this click's target groups.
                        if (mailingResponses.Any(existingResponse => existingResponse.ActResponse == responseCatalogValue))
                        {
                            lyrisLogger.Debug(string.Format("Response {0} corresponding to activity response {1} already set in mailing record {2}",
                                responseCatalogValue, response.Uid, mailing.Uid));

                            break;
                        }

                        // Picks the first empty slot in ActR1 to ActR5 order. Example: values 5,
                        // 0, 7, 0, 0 select ActR2.
                        var mailingResponse = mailingResponses.FirstOrDefault(existingResponse => existingResponse.ActResponse == 0);

                        // All five slots hold other values, so the response cannot be stored; a
                        // warning is logged and the next target group is tried.
                        if (mailingResponse == null)
                        {
                            lyrisLogger.Warning(string.Format("No empty response field found to store new response corresponding to Lyris url click \"{0}\"", clickDetails.Link));

                            continue;
                        }

                        mailing.Set(mailingResponse.ResponseFieldId, responseCatalogValue);

                        mailing.Update();

                        // Converts the slot's array position to a 1-based number for the log; in
                        // the example above ActR2 gives 2.
                        var indexOfResponseSet = mailingResponseFields.IndexOf(mailingResponse.ResponseFieldId) + 1;

                        LogSuccessfulMailingRecordUpdate(services, mailing.Uid, indexOfResponseSet, linkUrl: clickDetails.Link);
                    }
                }
            }
        }

        /// <summary>
        /// Trims both strings and compares them with invariant-culture, case-insensitive rules.
        /// Example: "  Offer " matches "offer".
        /// </summary>
        private static bool ClickedLinkMatchesUrl(string url, string clickedLink)
        {
            url = url.Trim();
            clickedLink = clickedLink.Trim();

            var isMatching = string.Compare(url, clickedLink, System.StringComparison.InvariantCultureIgnoreCase) == 0;
            
            return isMatching;
        }

        /// <summary>
        /// Shared log line for a response stored after a click; indexOfResponseSet is the 1-based
        /// slot number.
        /// </summary>
        private static void LogSuccessfulMailingRecordUpdate(IServiceLocator services, 
                                                             RecordUid mailingUid, int indexOfResponseSet, string linkUrl)
        {
            services.Get<ILyrisLogger>()
                .Debug(string.Format("Mailing record {0} activity response {1} was set due to Lyris url click: \"{2}\"",
                    mailingUid, indexOfResponseSet, linkUrl));
        }
    }
}
