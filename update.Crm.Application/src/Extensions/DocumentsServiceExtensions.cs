using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Lib;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace update.Crm.Extensions
{
    /// <summary>
    /// Various extensions for <see cref="IDocumentsService"/>.
    /// </summary>
    public static class DocumentsServiceExtensions
    {
        /// <summary>
        /// Upload a user's file to CRM and link it to a record.
        /// </summary>
        /// <param name="documentsService">The documents service that provides access to the documents repository.</param>
        /// <param name="services">The service locator which provides all services.</param>
        /// <param name="options">The extension options that specifies the document and the record to that the document
        /// should be linked to.</param>
        /// <returns>The upload result contains information of how the request was processed 
        /// as well as a record UID (that may or may not have been created during this 
        /// processing).</returns>
        /// <exception cref="ArgumentException">Thrown if
        /// <list type="bullet">
        /// <item>
        ///     <c>options.</c><see cref="DocumentUploadOptions.Uid"/> is valid but does not refer to a document info area; or if
        /// </item>
        /// <item>
        ///     no document key is available and <c>options.</c><see cref="DocumentUploadOptions.DocumentInfoAreaId"/> is not a 
        ///     valid document info area identifier.
        /// </item>
        /// </list>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static DocumentUploadResult UploadDocument(this IDocumentsService documentsService, IServiceLocator services, DocumentUploadOptions options)
        {
            // Abort is checked before any record is read or created, and again before the document
            // content is written.
            if (options.IsAbortedPredicate != null && options.IsAbortedPredicate())
                throw new OperationAbortedException();

            var uid         = options.Uid;
            string docKey   = options.DocumentKey;

            // Check preconditions.
            // If a document record UID is specified, the document key is taken from that UID. 
            // If no document key is available then a new document record is created.
            // If the specified document record UID does not point to a document record we throw an error.
            if (uid.IsValid)
            {
                // A D3 uid stands for a link record; it is replaced by the uid of the linked D1
                // record so that the key and the returned uid refer to the document itself.
                if (uid.InfoAreaId == "D3")
                {
                    // The document is managed as a link record. In this case we want to return a document UID
                    // that refers to the actual document, not the link, so we read the linked document.
                    var documentLink  = new DocumentLink(services);
                    documentLink.RecordId = uid.RecordId;
                    var linkedDocument = documentLink.GetLinkedBusinessObject("D1");
                    uid = linkedDocument.Uid;
                }

                // Verify info area.
                if (!DocumentsTools.IsDocumentInfoArea(uid.InfoAreaId))
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "DocumentRecordUid: '{0}' is not a document info area.", uid.InfoAreaId));

                // A valid uid always takes precedence over options.DocumentKey.
                docKey = documentsService.ToDocumentKey(uid);
            }

            // Get document record.
            IInfoAreaService documentInfoArea; 
            IBusinessObject  documentRecord;
            var linkUid = options.LinkUid;
            // An empty key means a new record; DocumentInfoAreaId is only checked on this path.
            if (String.IsNullOrEmpty(docKey))            // create new document record
            {
                if (!DocumentsTools.IsDocumentInfoArea(options.DocumentInfoAreaId))
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "DocumentInfoAreaId: '{0}' is not a document info area.", options.DocumentInfoAreaId));

                documentInfoArea = services.GetInfoAreaService(options.DocumentInfoAreaId);
                documentRecord   = new BusinessObject(documentInfoArea, (string)null);
                // With a LinkUid the new record is created linked to that record; otherwise it
                // stands alone.
                if (linkUid == null)
                    documentRecord.New();
                else
                    documentRecord.New(linkUid.AsLink());

                // The key is derived from the uid that New assigned, so New must run first.
                docKey = documentsService.ToDocumentKey(documentRecord.Uid);
            }
            else                    // update existing document 
            {
                // If no document UID, we need to create it from the document key.
                if (!uid.IsValid)
                    uid = documentsService.ToRecordUid(docKey);

                // Read document record with correct info area.
                documentInfoArea = services.GetInfoAreaService(uid.InfoAreaId);
                // Records of existing documents are read through the service of their own info
                // area, which can differ from DocumentInfoAreaId.
                documentRecord   = documentInfoArea.Read(uid.RecordId);
            }

            if (options.IsAbortedPredicate != null && options.IsAbortedPredicate())
                throw new OperationAbortedException();

            // Store document.
            DocumentInfoBase info = documentsService.SaveDocument(docKey, options.InputStream, options.StoreDocumentOptions);

            // Update "content type" and "file name" fields in document record.
            bool documentUpdated = false;
            // Empty content type or file name leaves the stored values unchanged.
            if(!String.IsNullOrEmpty(options.DocumentContentType))
            {
                documentRecord.Set(documentInfoArea.Schema.ToFieldId("ContentType"), options.DocumentContentType);
                documentUpdated = true;
            }
            if (!String.IsNullOrEmpty(options.DocumentFileName))
            {
                documentRecord.Set(documentInfoArea.Schema.ToFieldId("Name"), options.DocumentFileName);
                documentUpdated = true;
            }

            if (options.DocumentFieldValues != null && options.DocumentFieldValues.Length > 0)
            {
                documentUpdated = true;
                foreach (var field in options.DocumentFieldValues)
                    documentRecord.Set(documentInfoArea.ToFieldId(field.Field), field.Value);
            }

            // Written only when a field changed, which saves an update for content-only uploads.
            if (documentUpdated)
                documentRecord.Update();

            // Link to some other thing.
            if (linkUid == null || !options.LinkFieldId.HasValue)
                return new DocumentUploadResult(info, documentRecord.Uid);

            // Link document to  record field.
            var linkServ   = services.GetInfoAreaService(linkUid.InfoAreaId);
            // The linked record gets the document key in LinkFieldId; both LinkUid and LinkFieldId
            // are needed, otherwise this step is skipped.
            var linkRecord = linkServ.Read(linkUid.RecordId);
            linkRecord.Set(options.LinkFieldId.Value, docKey);
            linkRecord.Update();

            return  new DocumentUploadResult(info, documentRecord.Uid);
        }

    }
}
