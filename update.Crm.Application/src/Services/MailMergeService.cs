/*
 * Runs mail merges for a session and offers two commands that the client uses in turn.
 * ExecuteCommand runs MailMergeProcess for the records and saves the template document into
 * DocumentPath. It returns the merge data as XML, the name for the merged document and a fresh
 * upload file name. After the client has merged and uploaded the file under that upload name,
 * CompleteCommand stores it as a D1 document with the keyword and class taken from the command or
 * from the mailing format, then deletes the uploaded file. GetMailMergeDocumentKey and MailMerge
 * read the template's key and a record's field values directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Links;
using update.Crm.Processes;
using update.Crm.Security;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using FieldAndValue = update.Crm.Contracts.FieldAndValue;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped mail merge. A mailing format (FT, type 7) names its template document by a document link (D3,
    /// link 126) to the format record; the merge data of a record are the values of its info area's fields, labelled by
    /// their names. Its commands run a merge for records (the template is saved into the download folder and the data
    /// are returned as XML) and store the merged document that the client uploads as a document of a record.
    /// </summary>
    [Export(typeof(IMailMergeService), Scope = "update/Session/CrmBase")]
    internal sealed class MailMergeService : IMailMergeService
    {
        private readonly IServiceLocator _services;

        /// <summary>
        /// The locator is required here and is handed to every command this service creates.
        /// </summary>
        public MailMergeService(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        /// <summary>
        /// Each call returns a new command instance, so command properties are never shared between
        /// calls.
        /// </summary>
        public T CreateCommand<T>() where T : ICommand
        {
            if (typeof(T) == typeof(IMailMergeExecuteCommand))
            {
                return (T)(ICommand)new ExecuteCommand(_services);
            }

            if (typeof(T) == typeof(IMailMergeCompleteCommand))
            {
                return (T)(ICommand)new CompleteCommand(_services);
            }

            throw new NotSupportedException("A command with the specified type is not supported.");
        }

        /// <summary>
        /// The key of the document linked to the mailing format; null when the format has none.
        /// </summary>
        public string GetMailMergeDocumentKey(IServiceLocator services, RecordId formatRecordId)
        {
            var documentLinks = services.GetInfoAreaService("D3");
            // Looks for the first D3 document link of the format record with link id 126, then
            // follows it to its D1 record. The key is null when there is no link or the linked uid
            // is not valid.
            var link = documentLinks.FindFirst(RecordUid.From("FT", formatRecordId).AsLink(126));
            if (link == null)
            {
                return null;
            }

            RecordUid document = documentLinks.GetLinkedRecord(link.Uid.RecordId, LinkTools.FormatLinkName("D1"));
            return document.IsValid ? services.Get<IDocumentsService>().ToDocumentKey(document) : null;
        }

        /// <summary>
        /// The fields of the record's info area (not the system fields from 4000 on), labelled by their names, with the
        /// record's values.
        /// </summary>
        public MailMergeField[] MailMerge(IServiceLocator services, RecordId formatRecordId, RecordUid recordUid)
        {
            var infoArea = services.GetInfoAreaService(recordUid.InfoAreaId);
            // Only fields below 4000 are read. The labels are the schema field names, and the
            // values come in schema order.
            var fields = infoArea.Schema.Fields.Where(f => f.FieldId < 4000).ToArray();
            var record = infoArea.Read(recordUid.RecordId, fields.Select(f => f.FieldId).ToArray());
            if (record == null)
            {
                throw new RecordNotFoundException(recordUid);
            }

            return fields.Select(f => new MailMergeField { Label = f.Name, Value = record.Get(f.FieldId) }).ToArray();
        }

        private sealed class ExecuteCommand : IMailMergeExecuteCommand
        {
            private readonly IServiceLocator _services;

            public ExecuteCommand(IServiceLocator services)
            {
                _services = services;
            }

            public string DocumentGroupName { get; set; }

            public string DocumentNo { get; set; }

            public string FormatName { get; set; }

            public IList<RecordUid> Uids { get; set; }

            public string DocumentPath { get; set; }

            public string TableCaptionName { get; set; }

            public MailMergeExecuteResults Results { get; private set; }

            void ICommand.Execute()
            {
                Execute();
            }

            /// <summary>
            /// Merges the records with the mailing format of the configured document (or named by FormatName): the
            /// template document goes into DocumentPath, the merge data come back as XML, and the name under which the
            /// client uploads the merged document.
            /// </summary>
            public MailMergeExecuteResults Execute()
            {
                var results = new MailMergeExecuteResults();
                // The document configuration is loaded only when a group name or number is given.
                // Its format name is used only when FormatName is empty.
                if (!string.IsNullOrEmpty(DocumentGroupName) || !string.IsNullOrEmpty(DocumentNo))
                {
                    results.LoadDocumentConfiguration(_services, DocumentGroupName, DocumentNo);
                }

                var process = new MailMergeProcess { MailingFormatName = string.IsNullOrEmpty(FormatName) ? results.FormatName : FormatName, Uids = Uids };
                process.Execute(_services);

                var builder = new StringBuilder();
                // Disposing the writer flushes it into the builder, which must happen before
                // builder.ToString() further down.
                using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    process.WriteMergeDataTo(writer);
                }

                var template = _services.Get<IDocumentsService>().GetDocumentInfo(process.TemplateDocumentKeyOrFileName);
                // The template's extension is used both in the document name and in the upload
                // name.
                string extension = Path.GetExtension(template.DocumentName);
                // Uids needs at least one entry, because Uids[0] and records[0] are read below; an
                // empty list throws ArgumentOutOfRangeException.
                var records = Uids.Select(uid => new MailMergeResultRecord { Uid = uid, TableCaption = Caption(uid) }).ToList();

                results.MailingFormatName = process.MailingFormatName;
                results.MailingFormatRecordId = process.MailingFormatRecordId;
                // An info area from the document configuration wins; otherwise the first record's
                // info area is used.
                results.InfoAreaId = results.InfoAreaId ?? Uids[0].InfoAreaId;
                results.Options = process.Options;
                results.MergeDataXml = builder.ToString();
                results.TemplateDocumentName = template.DocumentName;
                results.TemplateFileName = _services.SaveDocumentIntoFolder(DocumentPath, process.TemplateDocumentKeyOrFileName, true);
                results.Records = records;
                // The replacements are case-sensitive. For example, "{tablecaption}
                // {rep}{extension}" with caption "Contact 1", user "U1" and ".docx" gives "Contact
                // 1 U1.docx".
                results.DocumentName = process.Options.DocSaveName
                    .Replace("{tablecaption}", records[0].TableCaption)
                    .Replace("{rep}", _services.Get<ICrmBaseSession>().User.UserName)
                    .Replace("{extension}", extension);
                // A random 32-hex-digit name plus the template's extension, so uploads from
                // separate merges do not overwrite each other.
                results.UploadFileName = Guid.NewGuid().ToString("N") + extension;
                Results = results;
                return results;
            }

            private string Caption(RecordUid uid)
            {
                // Uses the default table caption unless TableCaptionName names one, and falls back
                // to the uid's text when no caption is built.
                var caption = string.IsNullOrEmpty(TableCaptionName) ? TableCaptionTools.Build(_services, uid) : TableCaptionTools.Build(_services, uid, TableCaptionName);
                return caption == null ? uid.ToString() : caption.Text;
            }
        }

        private sealed class CompleteCommand : IMailMergeCompleteCommand
        {
            private readonly IServiceLocator _services;

            public CompleteCommand(IServiceLocator services)
            {
                _services = services;
                // -1 marks a value as not given. DocumentClass and DocumentFieldId are tested for
                // >= 0 below, while LinkId is passed on as it is.
                LinkId = -1;
                DocumentFieldId = -1;
                DocumentClass = -1;
            }

            public RecordUid Uid { get; set; }

            public int LinkId { get; set; }

            public int DocumentFieldId { get; set; }

            public string UploadFileName { get; set; }

            public string DocumentPath { get; set; }

            public RecordId MailingFormatRecordId { get; set; }

            public RecordUid DocumentUid { get; set; }

            public string DocumentName { get; set; }

            public string Keyword { get; set; }

            public int DocumentClass { get; set; }

            public string SecurityOptionsXml { get; set; }

            public MailMergeCompleteResults Results { get; private set; }

            void ICommand.Execute()
            {
                Execute();
            }

            /// <summary>
            /// Stores the uploaded merged document (UploadFileName in DocumentPath) as the document DocumentUid, or as a
            /// new document linked to Uid (its field DocumentFieldId then holds the document key), with the keyword and
            /// class given or else those of the mailing format; the uploaded file is removed.
            /// </summary>
            public MailMergeCompleteResults Execute()
            {
                if (string.IsNullOrEmpty(UploadFileName))
                {
                    throw new ArgumentException("The name of the uploaded merged document is missing.", "UploadFileName");
                }

                // Path.GetFileName keeps only the file name, so the file is looked for directly
                // inside DocumentPath. For example, "sub\x.docx" becomes "x.docx".
                string fileName = Path.Combine(DocumentPath, Path.GetFileName(UploadFileName));
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException(string.Format(CultureInfo.InvariantCulture, "The merged document '{0}' has not been uploaded.", UploadFileName), fileName);
                }

                var options = new MailMergeDocumentOptions();
                // Without a valid format id, the defaults of MailMergeDocumentOptions apply.
                if (MailingFormatRecordId.IsValid)
                {
                    MailMergeProcess.TryLoadOptions(_services, options, MailingFormatRecordId);
                }

                var fields = new List<FieldAndValue>();
                string keyword = string.IsNullOrEmpty(Keyword) ? options.Keyword : Keyword;
                if (!string.IsNullOrEmpty(keyword))
                {
                    fields.Add(new FieldAndValue { Field = "Keyword", Value = keyword });
                }

                // For example, DocumentClass -1 with a format class of 3 stores "3"; when both are
                // negative, no DocClass field is set.
                int documentClass = DocumentClass >= 0 ? DocumentClass : options.DocumentClass;
                if (documentClass >= 0)
                {
                    fields.Add(new FieldAndValue { Field = "DocClass", Value = documentClass.ToString(CultureInfo.InvariantCulture) });
                }

                // The name also picks the MIME type from its extension.
                string name = string.IsNullOrEmpty(DocumentName) ? Path.GetFileName(UploadFileName) : DocumentName;
                var documents = _services.Get<IDocumentsService>();
                DocumentUploadResult result;
                // The stream is closed when this block ends, before the file is deleted. If the
                // upload throws, the file stays in DocumentPath.
                using (var stream = File.OpenRead(fileName))
                {
                    result = documents.UploadDocument(_services, new DocumentUploadOptions
                        {
                            InputStream = stream,
                            DocumentInfoAreaId = "D1",
                            Uid = DocumentUid,
                            LinkUid = Uid.IsValid ? new LinkRecordUid(Uid, LinkId) : null,
                            LinkFieldId = DocumentFieldId >= 0 ? DocumentFieldId : (int?)null,
                            DocumentFileName = name,
                            DocumentContentType = MimeTypes.GetMimeType(name),
                            DocumentFieldValues = fields.ToArrayOrNull(),
                            StoreDocumentOptions = string.IsNullOrEmpty(SecurityOptionsXml) ? new StoreDocumentOptions() : SecureDocumentTools.XmlToStoreDocumentOptions(_services, SecurityOptionsXml)
                        });
                }

                File.Delete(fileName);
                // Reads the document info again through the uid that the upload returned.
                Results = new MailMergeCompleteResults { DocumentInfo = documents.GetDocumentInfo(result.RecordUid) };
                return Results;
            }
        }
    }
}
