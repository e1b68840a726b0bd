/*
 * Builds an outgoing email for one CRM record: it resolves the record's subject, body, recipient,
 * rep and document fields, reads them in a single read command, and turns the result into an
 * EmailMessage. Build drives the flow: BuildFields fills the field-id properties, BuildReadCommand
 * selects those ids, and the loaded BusinessObject is then shared by every Build* method. Options
 * and Policy must both be set before Build is called, because both are read without null checks.
 * Recipients and attachments pass through EnforcePolicy, which filters, deduplicates and caps them
 * before the arrays are made. The protected virtual methods let derived builders replace any
 * single step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Services
{
    /// <exclude />
    [Export(Name = "EmailMessageBuilders/Default", Scope = "$transient")]
    public class DefaultEmailMessageBuilder : IEmailMessageBuilder
    {
        /// <summary>
        /// Schema field names that BuildFields looks up when Options gives no explicit field id.
        /// </summary>
        private static class FieldNames
        {
            public const string Text = "Text";
            public const string Subject = "Subject";
            public const string Date = "Date";
        }

        /// <summary>
        /// Numeric field ids read from document records in the linked-documents query and in the
        /// attachment exclusion checks.
        /// </summary>
        private static class DocumentFields
        {
            public const int DocType = 15;
            public const int Size = 10;
            public const int Name = 6;
            public const int Category = 2;
            public const int ContentType = 31;
        }

        /// <summary>
        /// Initializes a new <see cref="DefaultEmailMessageBuilder"/> instance.
        /// </summary>
        /// <param name="services">An <see cref="IServiceLocator"/> that provides access to CRM services.</param>
        /// <param name="uid">The <see cref="RecordUid"/> that identifies the record the email is about.</param>
        public DefaultEmailMessageBuilder([NotNull] IServiceLocator services, RecordUid uid)
        {
            // Both checks run before any state is stored, so a failed construction leaves no
            // half-built builder.
            if (services == null)
                throw new ArgumentNullException("services");

            if (!uid.IsValid)
                throw new ArgumentException("The record uid must be valid", "uid");

            Services = services;
            Uid = uid;

            // The info area service is resolved once, from the uid's info area id. Every later
            // schema lookup and command goes through it.
            InfoArea = Services.GetInfoAreaService(uid.InfoAreaId);
        }

        #region IEmailMessageBuilder Members

        public IServiceLocator Services { get; private set; }

        public RecordUid Uid { get; private set; }

        /// <summary>
        /// This must be assigned before Build, because BuildFields reads it straight away.
        /// </summary>
        public EmailMessageBuilderOptions Options { get; set; }

        /// <summary>
        /// This must be assigned before Build. The attachment filter and the linked-documents row
        /// limit both read it.
        /// </summary>
        public EmailPolicy Policy { get; set; }

        #endregion

        protected IInfoAreaService InfoArea { get; set; }

        /// <summary>
        /// Set by BuildFields. A negative value means the record has no body field, and every
        /// reader checks for &gt;= 0 before using it.
        /// </summary>
        protected int TextFieldId { get; set; }

        protected int DateFieldId { get; set; }

        protected int SubjectFieldId { get; set; }

        /// <summary>
        /// Null or empty means that no rep-field recipients are built.
        /// </summary>
        protected IList<int> RepFieldIds { get; set; }

        /// <summary>
        /// Stays null when explicit recipient fields were configured, so email-address fields are
        /// then not read at all.
        /// </summary>
        protected IList<int> EmailFieldIds { get; set; }

        protected IList<int> DocumentFieldIds { get; set; }

        /// <summary>
        /// The record loaded by Build. It stays null until the read command has run, and the Build*
        /// methods handle a null record.
        /// </summary>
        protected IBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// The order matters: the field ids must exist before the command selects them, and
        /// BusinessObject must be loaded before the initializer below calls the Build* methods that
        /// read it.
        /// </summary>
        public EmailMessage Build()
        {
            BuildFields();

            IReadCommand command = BuildReadCommand();

            BusinessObject = command.Execute();

            // Initializer members are evaluated in written order. Recipients and attachments are
            // materialized here, which forces the lazy FilterRecipients iterator to run.
            return new EmailMessage
            {
                Subject = BuildSubject(),
                Body = BuildBody(),
                IsHtmlBody = IsHtmlBody(),
                Recipients = EnforcePolicy(BuildRecipients()).ToArrayOrNull(),
                Attachments = EnforcePolicy(BuildAttachments()).ToArrayOrNull(),
                DeliveryOptions = BuildDeliveryOptions(),
                From = BuildSender()
            };
        }

        protected virtual IReadCommand BuildReadCommand()
        {
            // Only the ids that BuildFields resolved are selected. Skipping this step would leave
            // the Build* methods reading fields that were never loaded.
            IReadCommand command = InfoArea.CreateCommand<IReadCommand>();
            command.RecordId = Uid.RecordId;

            if (EmailFieldIds != null)
                command.Select(EmailFieldIds);

            if (RepFieldIds != null)
                command.Select(RepFieldIds);

            if (DocumentFieldIds != null)
                command.Select(DocumentFieldIds);

            if (SubjectFieldId >= 0)
                command.Select(SubjectFieldId);

            if (TextFieldId >= 0)
                command.Select(TextFieldId);

            if (DateFieldId >= 0)
                command.Select(DateFieldId);

            // When the info area has a rep field, that field is loaded too. BuildSender and
            // BuildRecipients read it for the RecordsRep sender and the rep-only recipient.
            IAssignedToRep infoAreaRep = InfoArea as IAssignedToRep;
            if (infoAreaRep != null)
                command.Select(infoAreaRep.RepFieldId);

            return command;
        }

        protected virtual void BuildFields()
        {
            IInfoAreaSchema schema = InfoArea.Schema;

            // An explicit id from Options takes precedence; a negative value means the field is
            // looked up by name in the schema. For example, BodyFieldId = -1 makes the schema
            // field named "Text" the body field, if the schema has one.
            int textFieldId = Options.BodyFieldId;
            if (textFieldId < 0)
                schema.TryGetFieldId(FieldNames.Text, out textFieldId);
            TextFieldId = textFieldId;

            int subjectFieldId = Options.SubjectFieldId;
            if (subjectFieldId < 0)
                schema.TryGetFieldId(FieldNames.Subject, out subjectFieldId);
            SubjectFieldId = subjectFieldId;

            // The date field is always taken from the schema by name; Options cannot override it.
            int dateFieldId;
            schema.TryGetFieldId(FieldNames.Date, out dateFieldId);
            DateFieldId = dateFieldId;

            // This is reset first so that a builder run twice does not keep email fields from an
            // earlier run.
            EmailFieldIds = null;
            IList<int> recipientFieldIds = Options.RecipientFields;

            // A configured field group replaces Options.RecipientFields, even when RecipientFields
            // is set.
            if (!string.IsNullOrEmpty(Options.RecipientsFieldGroupName))
                recipientFieldIds = BuildRecipientFieldsFromFieldGroup();

            // With no explicit recipient fields, the schema is searched for all rep and email
            // fields. Otherwise only rep fields are derived from the given ids, and email-address
            // fields stay unused.
            if (recipientFieldIds == null)
            {
                RepFieldIds = EmailTools.FindRepFieldIds(schema);
                EmailFieldIds = EmailTools.FindEmailFieldIds(schema);
            }
            else
                RepFieldIds = EmailTools.FindRepFieldIds(schema, recipientFieldIds);

            // Document fields are found in the schema regardless of the recipient options.
            DocumentFieldIds = EmailTools.FindDocumentFieldIds(schema);
        }

        protected virtual IList<int> BuildRecipientFieldsFromFieldGroup()
        {
            // The group is loaded as a Details field control by its configured name.
            FieldControl fieldGroup = Services.Get<update.Configuration.Contracts.IConfigurationSession>().
                GetUnitService<update.Configuration.Contracts.Services.IFieldControlService>().
                GetUnit(Options.RecipientsFieldGroupName, update.Configuration.Contracts.FieldControlType.Details);

            // A group without fields returns null, so BuildFields falls back to the schema-wide
            // rep and email fields.
            if (!fieldGroup.HasFields())
                return null;

            // Only the first panel is read, and only fields of the record's own info area are
            // kept. A group whose fields all belong to other info areas yields an empty list
            // rather than null, so no fallback happens and no rep fields are found.
            string infoAreaId = Uid.InfoAreaId;
            return fieldGroup.Panels[0].Fields.
                Where(field => field.InfoAreaId == infoAreaId).
                Select(field => field.FieldId).
                ToList();
        }

        /// <summary>
        /// Attachments come from three sources, added in this order: document-key fields of the
        /// record, the document behind a D1 or D3 record, and documents linked to the record
        /// through the query in BuildAttachmentsFromLinkedDocuments.
        /// </summary>
        protected virtual IEnumerable<EmailMessageAttachment> BuildAttachments()
        {
            IBusinessObject businessObject = BusinessObject;

            List<EmailMessageAttachment> attachments = new List<EmailMessageAttachment>();

            // With no loaded record, or with attachments turned off, an empty list is returned,
            // and even the linked-documents query is skipped.
            if (businessObject == null || !Options.AddAttachments)
                return attachments;

            if (DocumentFieldIds != null && Options.AddAttachments)
            {
                foreach (var fieldId in DocumentFieldIds)
                {
                    // Each non-empty field value is treated as a document key or file name, and
                    // Read fills in the remaining attachment data through the services.
                    string key = businessObject.Get(fieldId);

                    if (!string.IsNullOrEmpty(key)) {
                        var attachment = new EmailMessageAttachment { DocumentKeyOrFileName = key };
                        attachment.Read(Services);
                        attachments.Add(attachment);
                    }
                }
            }

            // If the business object is a document, add it as an attachment, too
            if (businessObject.InfoArea.InfoAreaId == "D1")
            {
                // TryGet is used here, so an environment without a documents service simply adds
                // no record document.
                var documents = Services.TryGet<IDocumentsService>();
                if (documents != null)
                {
                    DocumentInfo info = documents.GetDocumentInfo(businessObject.Uid);
                    if (info != null)
                    {
                        // The document is added only if no attachment with the same key was
                        // already taken from a document field.
                        if (attachments.FirstOrDefault(a => a.DocumentKeyOrFileName == info.DocumentKey) == null)
                        {
                            var attachment = new EmailMessageAttachment
                            {
                                DocumentKeyOrFileName = info.DocumentKey,
                                SizeInBytes = info.SizeInBytes,
                                Name = info.DocumentName,
                                ContentType = MimeTypes.GetMimeType(info.DocumentName),
                                DocumentClass = info.DocumentClass
                            };
                            attachments.Add(attachment);
                        }
                    }
                }
            }
            else if (businessObject.InfoArea.InfoAreaId == "D3")
                // check if this is a document flow record
            {
                // if so, try to add its linked document as attachment
                IBusinessObject linkedDocument = businessObject.GetLinkedBusinessObject("$Link[D1]");
                // The service is fetched before the null checks, and both the linked document and
                // the service must exist before the D1 info is read.
                var documents = Services.TryGet<IDocumentsService>();

                if (linkedDocument != null && documents != null)
                {
                    DocumentInfo info = documents.GetDocumentInfo(linkedDocument.Uid);
                    if (info != null)
                    {
                        // This uses the same key check as the D1 branch, so a document already
                        // attached through a field is not added twice.
                        if (attachments.FirstOrDefault(a => a.DocumentKeyOrFileName == info.DocumentKey) == null)
                        {
                            var attachment = new EmailMessageAttachment
                            {
                                DocumentKeyOrFileName = info.DocumentKey,
                                SizeInBytes = info.SizeInBytes,
                                Name = info.DocumentName,
                                ContentType = MimeTypes.GetMimeType(info.DocumentName),
                                DocumentClass = info.DocumentClass
                            };
                            attachments.Add(attachment);
                        }
                    }
                }
            }

            // A null result means the query was denied, so the attachments gathered so far are
            // still returned.
            IEnumerable<EmailMessageAttachment> linkedAttachments = BuildAttachmentsFromLinkedDocuments();
            if (linkedAttachments != null)
                attachments.AddRange(linkedAttachments);

            return attachments;
        }

        /// <summary>
        /// The options are tried in a fixed order: a resolved subject field on a loaded record,
        /// then Options.DefaultSubject, then the table caption. A present subject field with an
        /// empty value is returned as it is, and the later sources are not tried.
        /// </summary>
        protected virtual string BuildSubject()
        {
            // the subject can either come from a field (e.g. the Subject field of a Notes record)
            // - or be provided explicitly (e.g. "write email" in task list/tasks)
            // - or be taken from the table caption

            string subject;
            IBusinessObject businessObject = BusinessObject;

            if (SubjectFieldId >= 0 && businessObject != null)
                subject = businessObject.Get(SubjectFieldId);
            else if (Options.DefaultSubject != null)
                subject = Options.DefaultSubject;
            else
            {
                // The caption is built from the Uid, not from the loaded record, so this path also
                // works when the read returned nothing. A missing caption gives a null subject.
                TableCaptionResultItem item = TableCaptionTools.Build(Services, Uid);
                subject = item != null ? item.Text : null;
            }

            return subject;
        }

        protected virtual string BuildBody()
        {
            string body = null;
            IBusinessObject businessObject = BusinessObject;

            // The body is null unless both a record and a body field exist.
            if (businessObject != null && TextFieldId >= 0)
                body = businessObject.Get(TextFieldId);

            return body;
        }

        protected virtual bool IsHtmlBody()
        {
            // A missing body field means plain text. Otherwise the schema decides, and a field
            // that the schema cannot find also counts as plain text.
            if (TextFieldId < 0)
                return false;

            IFieldSchema field;

            return InfoArea.Schema.TryGetField(TextFieldId, out field) && field.IsHtmlField();
        }

        protected virtual EmailParticipantBase BuildSender()
        {
            IBusinessObject businessObject = BusinessObject;

            if (businessObject == null)
                return null;

            // With RecordsRep, the sender is the rep stored in the record's rep field. The session
            // user's rep is used when the info area has no rep field or the stored id is not
            // positive, for example 0.
            if (Options.FromType == EmailFromType.RecordsRep)
            {
                IAssignedToRep assignedToRep = InfoArea as IAssignedToRep;

                if (assignedToRep == null)
                    return EmailTools.CreateRepParticipant(businessObject.InfoArea.Services, businessObject.Session.User.RepId);

                int repId = businessObject.GetInt32(assignedToRep.RepFieldId);
                if (repId > 0)
                    return EmailTools.CreateRepParticipant(businessObject.InfoArea.Services, repId);

                return EmailTools.CreateRepParticipant(businessObject.InfoArea.Services, businessObject.Session.User.RepId);
            }
            else
            {
                // Otherwise the sender is the logged-in user, identified by rep id plus the group
                // and number fields of the user's person record.
                int userRepId = businessObject.Session.User.RepId;
                int userPeGrp = businessObject.Session.User.Person.GetInt32(PersonFieldIds.PeGrp);
                int userPeNo = businessObject.Session.User.Person.GetInt32(PersonFieldIds.PeNo);

                return EmailTools.CreateUserParticipant(businessObject.InfoArea.Services, userRepId, userPeGrp, userPeNo);
            }
        }

        protected virtual IEnumerable<EmailMessageAttachment> BuildAttachmentsFromLinkedDocuments()
        {
            // The filter keeps document-flow records whose doc-type field differs from the
            // session's string form of true.
            FilterLeafNode docTypeFilter = Filter.NotEquals(DocumentFields.DocType, InfoArea.Session.TypeConverter.ToString(true));

            QueryCommand queryCommand = new QueryCommand();

            queryCommand.
                Statement.
                From("D3").Where(docTypeFilter).
                With("D1").
                Select(DocumentsCustomFieldIds.DocumentKey, DocumentFields.Size, DocumentFields.Name, DocumentFields.Category, DocumentFields.ContentType);

            // Only document-flow records linked to this record are queried.
            queryCommand.Links = new[] { Uid.AsLink(127) };

            IQueryResultSet rawResultSet;
            try {
                // Rows are capped at Policy.MaxAttachments before the Options exclusions below, so
                // excluded rows still count toward the cap.
                queryCommand.CatalogValueEncoding = CatalogValueEncoding.Format;
                queryCommand.MaxRows = Policy.MaxAttachments;

                rawResultSet = queryCommand.Execute(InfoArea.Services);
            } catch (DatabaseAccessDeniedException) {
                LogExtensions.Warning(Log.Current, LogFacilities.Default, "Access denied on retrieving attachments (D1 or D3).");
                return null;
            }

            // Get is used here rather than TryGet, unlike the record-document lookups in
            // BuildAttachments.
            IDocumentsService documents = Services.Get<IDocumentsService>();

            List<EmailMessageAttachment> attachments = new List<EmailMessageAttachment>();

            foreach (IResultSetRow row in rawResultSet.Rows)
            {
                // Index 1 is the second table of the statement, the joined document record.
                IBusinessObject doc = row[1];

                string key = documents.ToDocumentKey(doc.Uid);
                // A document that cannot be mapped to a key is skipped, because the key is what
                // identifies the attachment.
                if (string.IsNullOrEmpty(key))
                    continue;

                // These Options exclusions compare values exactly as stored. The later Policy
                // check upper-cases values first.
                string category = doc.Get(DocumentFields.Category);
                if (!string.IsNullOrEmpty(category) && Options.ExcludedDocClasses != null && Options.ExcludedDocClasses.Contains(category))
                    continue;

                string type = doc.Get(DocumentFields.ContentType);
                if (!string.IsNullOrEmpty(type) && Options.ExcludedContentTypes != null && Options.ExcludedContentTypes.Contains(type))
                    continue;

                var attachment = new EmailMessageAttachment {
                    DocumentKeyOrFileName = key,
                    SizeInBytes = doc.GetInt32(DocumentFields.Size),
                    Name = doc.Get(DocumentFields.Name),
                    DocumentClass = doc.Get(DocumentFields.Category)
                };

                // The MIME type is derived from the document name, not from the stored
                // content-type field, which is used only for the exclusion check.
                attachment.ContentType = MimeTypes.GetMimeType(attachment.Name);

                attachments.Add(attachment);
            }

            return attachments;
        }

        protected virtual IEnumerable<EmailParticipantBase> BuildRecipients()
        {
            // the 'TO' recipients come from several sources:
            // - email address fields of the record (if a record exists)
            // - rep fields of the record (if a record exists)
            // - external recipients (unless excluded)

            List<EmailParticipantBase> recipients = new List<EmailParticipantBase>();

            IBusinessObject businessObject = BusinessObject;

            // Email-address fields are skipped when only the rep should be an active recipient,
            // since they would be deactivated anyway.
            if (businessObject != null && EmailFieldIds != null && !Options.AddRepRecipientOnly)
            {
                foreach (int fieldId in EmailFieldIds)
                {
                    string address = businessObject.Get(fieldId);

                    if (!string.IsNullOrEmpty(address))
                    {
                        var recipient = new EmailParticipantBase { EmailAddress = address, IsActive = Options.ActivateEmailFieldsRecipients };
                        recipients.Add(recipient);
                    }
                }
            }

            IEnumerable<EmailParticipantBase> internalRecipients = BuildInternalRecipients();
            if (internalRecipients != null)
                recipients.AddRange(internalRecipients);

            if (!Options.ExcludeExternalRecipients)
            {
                IEnumerable<EmailParticipantBase> externalRecipients = BuildExternalRecipients();
                if (externalRecipients != null)
                    recipients.AddRange(externalRecipients);
            }

            // In rep-only mode every recipient gathered so far is kept but set inactive. The
            // record's rep, if its id is positive and a participant can be created, goes first in
            // the list.
            if (Options.AddRepRecipientOnly)
            {
                // Deactivate all other recipients and then add the rep
                foreach (EmailParticipantBase rec in recipients)
                    rec.IsActive = false;

                if (businessObject != null)
                {
                    IAssignedToRep assignedToRep = InfoArea as IAssignedToRep;
                    if (assignedToRep != null)
                    {
                        int repId = businessObject.GetInt32(assignedToRep.RepFieldId);
                        EmailRepParticipant repRecipient = repId > 0 ? EmailTools.CreateRepParticipant(Services, repId) : null;
                        if (repRecipient != null)
                            recipients.Insert(0, repRecipient);
                    }
                }
            }

            // The current user's rep is added once. If the rep is already a recipient, only its
            // participation type is overwritten, so no second entry appears.
            if (Options.AddCurrentRepParticipationType.HasValue)
            {
                ICrmPrincipalBase user = Services.Get<ICrmBaseSession>().User;

                EmailRepParticipant currentRepRecipient = recipients.OfType<EmailRepParticipant>().FirstOrDefault(rep => rep.RepId == user.RepId);

                if (currentRepRecipient == null) {
                    // Currently logged-in user's rep is not yet recipient on this email. Add him:
                    currentRepRecipient = EmailTools.CreateRepParticipant(Services, user.RepId);
                    if (currentRepRecipient != null)
                    {
                        currentRepRecipient.ParticipationType = Options.AddCurrentRepParticipationType.Value;
                        recipients.Add(currentRepRecipient);
                    }
                } else {
                    // Logged-in user's rep is actually a recipient. Set proper participation type:
                    currentRepRecipient.ParticipationType = Options.AddCurrentRepParticipationType.Value;
                }
            }

            // Names are filled in last, so that participants from every source above get a
            // caption.
            return BuildRecipientNames(recipients);
        }

        protected virtual IEnumerable<EmailParticipantBase> BuildInternalRecipients()
        {
            // A missing record or no rep fields gives null, and BuildRecipients then adds nothing
            // from this source.
            if (RepFieldIds == null || RepFieldIds.Count <= 0 || BusinessObject == null)
                return null;

            IServiceLocator services = Services;
            IBusinessObject businessObject = BusinessObject;
            IInfoAreaSchema schema = InfoArea.Schema;

            var recipients = new List<EmailRepParticipant>();

            foreach (int fieldId in RepFieldIds)
            {
                // Restrict recipients to those taken from rep fields of the actual (non-derived) table of this record:
                if (FieldCategoryTools.ToFieldCategory(fieldId) == FieldCategory.Derived)
                    continue;

                // This loop runs only when RepFieldIds is non-empty. BusinessObject was checked
                // for null above.
                string value = businessObject.Get(fieldId);

                // An empty field means no rep is set in it, and parsing an empty string as an
                // integer would throw.
                if (string.IsNullOrEmpty(value))
                    continue;

                // A rep-list value can hold several participants, each with its own participation
                // type. Entries with a rep id of zero or less are skipped.
                if (schema[fieldId].DataType == Core.Contracts.FieldDataType.RepList)
                {
                    foreach (Participant participant in ParticipantTools.Parse(value))
                    {
                        if (participant.RepId <= 0)
                            continue;

                        EmailRepParticipant recipient = EmailTools.CreateRepParticipant(services, participant.RepId);

                        if (recipient != null)
                        {
                            recipient.ParticipationType = participant.Participation;
                            recipients.Add(recipient);
                        }
                    }
                }
                else if (schema[fieldId].DataType == Core.Contracts.FieldDataType.Rep)
                {
                    // A single rep field holds one numeric id, parsed with the current culture. A
                    // non-numeric value makes int.Parse throw, and the exception leaves Build.
                    EmailRepParticipant recipient = EmailTools.CreateRepParticipant(services, int.Parse(value, CultureInfo.CurrentCulture));

                    if (recipient != null)
                        recipients.Add(recipient);
                }
            }

            return recipients;
        }

        /// <summary>
        /// Returns null, which BuildRecipients skips. Derived builders can return extra recipients
        /// here.
        /// </summary>
        protected virtual IEnumerable<EmailParticipantBase> BuildExternalRecipients()
        {
            // currently unused in default case

            return null;
        }

        /// <summary>
        /// A list input is reused as is, so the names are set on the same participant objects that
        /// BuildRecipients collected.
        /// </summary>
        protected virtual IEnumerable<EmailParticipantBase> BuildRecipientNames(IEnumerable<EmailParticipantBase> recipients)
        {
            // Each record participant's Name is set from its table caption, when one can be built.
            // Build then reads it again.
            IEnumerable<EmailParticipantBase> items = recipients as IList<EmailParticipantBase> ?? recipients.ToList();
            foreach (EmailRecordParticipant t in items.OfType<EmailRecordParticipant>())
            {
                TableCaptionResultItem caption = TableCaptionTools.Build(Services, t.Uid);
                if (caption != null)
                    t.Name = caption.Text;
            }

            return items;
        }

        protected virtual EmailMessageDeliveryOptions BuildDeliveryOptions()
        {
            // The current values of a new options object serve as defaults when a setting is
            // absent.
            ISettingsManager settingsManager = Services.Get<ISettingsManager>();

            EmailMessageDeliveryOptions options = new EmailMessageDeliveryOptions();
            options.RequestReadReceipt = settingsManager.GetValueAs(Services, "EMail.SendReadNotification", options.RequestReadReceipt);
            options.RequestDeliveryReceipt = settingsManager.GetValueAs(Services, "EMail.SendDeliveryNotification", options.RequestDeliveryReceipt);

            return options;
        }

        /// <summary>
        /// An attachment is kept unless its upper-cased content type or document class is in the
        /// Policy lists, so those lists must hold upper-case entries to match. Empty values are
        /// never excluded. Take then caps the survivors; for example, with MaxAttachments 3 and
        /// five kept attachments, only the first three are returned.
        /// </summary>
        protected virtual IEnumerable<EmailMessageAttachment> EnforcePolicy(IEnumerable<EmailMessageAttachment> attachments)
        {
            return attachments.
                Where(a =>
                    (Policy.ExcludeContentTypes == null || string.IsNullOrEmpty(a.ContentType) || !Policy.ExcludeContentTypes.Contains(a.ContentType.ToUpperInvariant())) &&
                    (Policy.ExcludeFileDocumentClasses == null || string.IsNullOrEmpty(a.DocumentClass) || !Policy.ExcludeFileDocumentClasses.Contains(a.DocumentClass.ToUpperInvariant()))).
                Take(Policy.MaxAttachments);
        }

        protected virtual IEnumerable<EmailParticipantBase> EnforcePolicy(IEnumerable<EmailParticipantBase> recipients)
        {
            return FilterRecipients(recipients);
        }

        /// <summary>
        /// This is a lazy iterator: nothing runs until the result is enumerated, as ToArrayOrNull
        /// in Build does.
        /// </summary>
        private IEnumerable<EmailParticipantBase> FilterRecipients(IEnumerable<EmailParticipantBase> recipients)
        {
            bool addRecipientsWithoutEmailAddresses = Options.AddRecipientsWithoutEmailAddresses;

            ICollection<EmailParticipantBase> filteredRecipients = new List<EmailParticipantBase>();

            // The input is materialized once, because the rep-address lookup below scans all
            // recipients again for each rep.
            IEnumerable<EmailParticipantBase> allRecipients = recipients as IList<EmailParticipantBase> ?? recipients.ToList();

            foreach (EmailParticipantBase recipient in allRecipients)
            {
                // The address check runs before the rep address lookup below. When
                // AddRecipientsWithoutEmailAddresses is off, a rep without its own address is
                // skipped before it could take one from a matching record participant.
                if (addRecipientsWithoutEmailAddresses ||
                    !string.IsNullOrEmpty(recipient.EmailAddress))
                {
                    if (Options.ExcludeCurrentRep)
                    {
                        // The current rep is dropped only when it is a rep participant; a record
                        // or plain participant with the same address is kept.
                        ICrmPrincipalBase user = Services.Get<ICrmBaseSession>().User;

                        EmailRepParticipant repParticipant = recipient as EmailRepParticipant;
                        if (repParticipant != null && repParticipant.RepId == user.RepId)
                            continue;
                    }

                    EmailRepParticipant repRecipient = recipient as EmailRepParticipant;

                    // A rep without an address takes the address of a record participant in the
                    // same list whose Uid equals the rep's linked person or company.
                    if (repRecipient != null && !EmailTools.HasEmailAddress(repRecipient))
                    {
                        IBusinessObject linkedObject = repRecipient.ReadLinkedPersonOrCompany(Services);

                        if (linkedObject != null)
                        {
                            EmailRecordParticipant p = allRecipients.OfType<EmailRecordParticipant>().FirstOrDefault(p1 => p1.Uid.Equals(linkedObject.Uid));

                            if (EmailTools.HasEmailAddress(p))
                                repRecipient.EmailAddress = p.EmailAddress;
                        }
                    }

                    // The first occurrence wins, so list order decides which duplicate survives.
                    // For example, a rep inserted at index 0 in rep-only mode is kept over a later
                    // field recipient with the same address.
                    if (!ContainsRecipient(filteredRecipients, recipient))
                    {
                        filteredRecipients.Add(recipient);
                        yield return recipient;
                    }
                }
            }
        }

        /// <summary>
        /// Two recipients count as the same if they are equal, or if the candidate has an address
        /// that EmailTools considers equal to an already kept one. A candidate without an address
        /// is matched only by equality.
        /// </summary>
        private static bool ContainsRecipient(IEnumerable<EmailParticipantBase> recipients, EmailParticipantBase recipient)
        {
            bool hasEmailAddress = !string.IsNullOrEmpty(recipient.EmailAddress);

            foreach (var r in recipients)
            {
                if (r.Equals(recipient))
                    return true;

                if (hasEmailAddress && EmailTools.EqualsEmailAddress(r.EmailAddress, recipient.EmailAddress))
                    return true;
            }

            return false;
        }
    }
}
