/*
 * Writes mail-merge data to a channel writer: execution results, merge options, document options
 * and completion results. The results feed reads the listed fields of each record live through its
 * info-area service. It then adds a session authentication ticket and the current request's Cookie
 * header, so it needs a service locator, a session and an active HTTP request. The options feed
 * writes the same header fields as the results feed, minus the upload file name, records and merge
 * data.
 */
using update.Crm.Contracts.Services;
using update.Web.Extensions;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration.Web.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using System.Web;

namespace update.Web.Extensions
{
    static class MailMergeResultsExtensions
    {
        public static void Feed(this MailMergeExecuteResults results, IChannelWriter writer, IServiceLocator services)
        {
            writer.WriteElementStart("mailMergeResults");

            // An empty or null format name is left out, not written as a blank.
            if (!string.IsNullOrEmpty(results.MailingFormatName)) 
                writer.Write("mailingFormatName", results.MailingFormatName);
            if (results.MailingFormatRecordId.IsValid) 
                writer.Write("mailingFormatRecordId", results.MailingFormatRecordId.ToString());

            var document = results.Document;
            if (document != null)
            {
                writer.WriteIfNotNull("label", document.Label);
                // A zero save mode is left out; any other value is written as its string form.
                if (document.SaveMode != 0) 
                    writer.Write("saveMode", document.SaveMode.ToString());
            }

            writer.Write("documentName", results.DocumentName);
            writer.Write("uploadFileName", results.UploadFileName);
            writer.Write("infoAreaId", results.InfoAreaId);
            // This array sets the column order that every record's values array below follows.
            if (results.FieldIds != null)
            {
                writer.WriteArrayStart("fieldIds");
                foreach (var fieldId in results.FieldIds)
                    writer.Write(fieldId);
                writer.WriteArrayEnd();
            }
            if (results.Records != null)
            {
                writer.WriteArrayStart("records");
                foreach (var record in results.Records)
                {
                    writer.WriteElementStart("record");
                    // A record with an invalid uid still gets an element, but holds at most its
                    // table caption and no link or values.
                    if (record.Uid.IsValid)
                    {
                        record.Uid.Feed(writer);

                        if (results.FieldIds != null)
                        {
                            if (record.Uid.IsValid)
                            {
                                // Each record costs one read that fetches only the listed field
                                // ids. For example, three records with field ids A and B make
                                // three reads of two fields each.
                                var bo = services.GetInfoAreaService(record.Uid.InfoAreaId).Read(record.Uid.RecordId, results.FieldIds);
                                // If the read returns null, the values array is left out for that
                                // record instead of being written empty.
                                if (bo != null)
                                {
                                    writer.WriteArrayStart("values");
                                    foreach (var fieldId in results.FieldIds)
                                        writer.Write(bo.Get(fieldId));
                                    writer.WriteArrayEnd();
                                }
                            }
                        }
                    }
                    if (record.TableCaption != null)
                        writer.Write("tableCaption", record.TableCaption);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }

            writer.WriteIfNotNull("templateFileName", results.TemplateFileName);
            writer.WriteIfNotNull("mergeDataXml", results.MergeDataXml);
            writer.WriteIfNotNull("mergeDataText", results.MergeDataText);

            if (results.Options != null)
                results.Options.Feed(writer);

			// HttpContext.Current is null outside a request, so calling this method off the
			// request thread throws here.
			writer.Write("authenticationTicket", services.Get<Crm.Contracts.ICrmBaseSession>().CreateAuthenticationTicket());
			writer.Write("cookies", HttpContext.Current.Request.Headers["Cookie"]);
            writer.WriteElementEnd();
        }

        public static void Feed(this MailMergeDocumentOptions options, IChannelWriter writer)
        {
            // Writes all six option fields unconditionally, including null ones.
            writer.WriteElementStart("options");
            writer.Write("readOnly", options.ReadOnly);
            writer.Write("background", options.Background);
            writer.Write("documentClass", options.DocumentClass);
            writer.Write("keyword", options.Keyword);
            writer.Write("mimeType", options.MimeType);
            writer.Write("docSaveName", options.DocSaveName);
            writer.WriteElementEnd();
        }

        // Options
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We really want this to be for 'MailMergeOptions' only!")]
        public static void Feed(this MailMergeOptions results, IChannelWriter writer)
        {
            // Uses the same conditional rules as the results header: a non-empty format name, a
            // valid record id and a non-zero save mode.
            writer.WriteElementStart("mailMergeOptions");

            if (!string.IsNullOrEmpty(results.MailingFormatName)) 
                writer.Write("mailingFormatName", results.MailingFormatName);
            if (results.MailingFormatRecordId.IsValid) 
                writer.Write("mailingFormatRecordId", results.MailingFormatRecordId.ToString());

            var document = results.Document;
            if (document != null)
            {
                writer.WriteIfNotNull("label", document.Label);
                if (document.SaveMode != 0) 
                    writer.Write("saveMode", document.SaveMode.ToString());
            }

            writer.Write("documentName", results.DocumentName);
            writer.Write("infoAreaId", results.InfoAreaId);
            if (results.FieldIds != null)
            {
                writer.WriteArrayStart("fieldIds");
                foreach (var fieldId in results.FieldIds)
                    writer.Write(fieldId);
                writer.WriteArrayEnd();
            }

            writer.WriteElementEnd();
        }

        public static void Feed(this MailMergeCompleteResults results, IChannelWriter writer)
        {
            writer.WriteElementStart("mailMergeCompleteResults");
            // DocumentInfo is used without a null check, so completion results must carry one.
            results.DocumentInfo.Feed(writer);
            writer.WriteElementEnd();
        }
    }
}
