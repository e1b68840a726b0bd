/*
 * Handles mobile requests against stored documents, choosing one of three paths from the request
 * parameters: upload, delete, or streaming a document back to the client. Uploads create a
 * document record and save the posted file under that record's document key. An upload can also
 * link the document to a target record and put the document key into one of that record's fields.
 * The upload then returns the new record ids plus sync blocks for every business object it created
 * or changed. Deletes and uploads answer with JSON through MobileJsonWriter. Downloads write the
 * document content straight into the HTTP response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using update.Configuration.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;
using update.Mobile.Services.Synchronization;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services {
    /// <summary>
    /// The class has no fields, so all per-request state lives in the RequestContext and its
    /// services.
    /// </summary>
    [Export(Name = "MobileService/Documents", Scope = "update/Application")]
    public sealed class DocumentsService : IMobileService, IVersionedService {
        #region methods

        #region public methods

        /// <summary>
        /// Resolves how to perform the document request
        /// </summary>
        /// <param name="context">Request context</param>
        public void ProcessRequest(RequestContext context) {
            // Mode is checked first, so an upload request ignores Method, DocumentKey and the
            // other download parameters.
            string mode = context["Mode"];

            if (!String.IsNullOrEmpty(mode) && mode == "Upload") {
                ProcessUploadRequest(context);
                return;
            }

            string method = context["Method"];
            string documentKey = context["DocumentKey"];
            // This one IDocumentsService instance serves both the delete path and the download
            // path below.
            var documentService = context.Services.Get<IDocumentsService>();

            // The match is case-sensitive: only the exact value "Delete" takes this branch, and
            // any other Method value falls through to the download path.
            if (!String.IsNullOrEmpty(method) && method == "Delete") {
                string result;
                string message;
                result = String.Empty;
                message = String.Empty;

                try {
                    string strRecordId = context["RecordId"];
                    if (!String.IsNullOrEmpty(strRecordId)) {
                        // RecordId is always treated as a record of info area "D1", whatever
                        // InfoAreaId the request carries.
                        RecordUid docUid = RecordUid.From("D1", RecordId.FromString(strRecordId));

                        documentService.DeleteDocument(docUid);

                        result = "OK";
                        message = "Document deleted successfully.";
                    } else {
                        // not specified
                        result = "ERROR";
                        message = "No RecordId provided.";
                    }
                    // Both branches return, and so does the catch, so a delete request never falls
                    // through to the download code below.
                    return;
                } catch (Exception exc) {
                    // The exception's own message is sent back to the client as the message text.
                    result = "ERROR";
                    message = exc.Message;
                    return;
                } finally {
                    // The finally block writes the reply for every delete outcome, including
                    // exceptions, so the client always gets one object such as
                    // {"result":"OK","message":"Document deleted successfully."}.
                    var recordJson = new MobileJsonWriter(context.Output);
                    recordJson.WriteElementStart();
                    recordJson.Write("result", result);
                    recordJson.Write("message", message);
                    recordJson.WriteElementEnd();
                }
            }


            // An explicit DocumentKey takes precedence, and the key is built from InfoAreaId and
            // RecordId only when DocumentKey is missing or empty.
            if (String.IsNullOrEmpty(documentKey)) {
                var infoAreaId = context["InfoAreaId"];
                var recordId = context["RecordId"];

                // When the infoarea is D3 then we need the corresponding D1 document to load
                if (infoAreaId == "D3") {
                    // The D3 record is used as a link filter on a D1 search, and MaxRows of 1
                    // means only the first matching D1 record is used.
                    var link = RecordUid.From(infoAreaId, RecordId.FromString(recordId)).AsLink();
                    var findCmd = BusinessObjectTools.GetInfoAreaService("D1").CreateCommand<IFindCommand>();
                    findCmd.Links = new List<IBusinessObjectLink> { link };
                    findCmd.MaxRows = 1;
                    var findResult = findCmd.Execute();
                    // If no D1 record is found, infoAreaId stays "D3" and the document key is
                    // built from the D3 record itself.
                    if (findResult.Count > 0) {
                        var firstDoc = findResult[0];
                        infoAreaId = "D1";
                        recordId = firstDoc.RecordId.ToString();
                    }
                }

                documentKey = documentService.ToDocumentKey(RecordUid.Parse(infoAreaId, recordId));
            }

            var response = context.HttpContext.Response;
            // LoadDocument writes the content into the response stream, and the returned object
            // supplies the content type and file name for the headers.
            var doc = documentService.LoadDocument(documentKey, response.OutputStream, null);
            response.AddHeader("Content-Type", doc.ContentType);
            // The "attachment" disposition with the document name is encoded by MimeTools so the
            // client receives it as a named download.
            response.AddHeader("Content-Disposition", MimeTools.EncodeContentDisposition("attachment", doc.DocumentName));
        }
        /// <summary>
        /// Returning false means this service is always run synchronously, within the request.
        /// </summary>
        public bool SupportsAsynchronousExecution {
            get { return false; }
        }
        public string Version {
            get { return "1.1"; }
        }
        public string VersionInfo {
            get { return String.Empty; }
        }
        #endregion // public methods

        #region private methods

        /// <summary>
        /// Writes one sync block for a single business object, using an OfflineDataSet for the
        /// object's info area and the object's own uid as the record link.
        /// </summary>
        private static void WriteSyncSetForBusinessObject(RecordDataWriter recordDataWriter, IChannelWriter writer, IBusinessObject bo) {
            var dataSet = new OfflineDataSet();
            dataSet.InfoAreaId = bo.Uid.InfoAreaId;
            var recordUid = bo.Uid.AsLink(0);
            recordDataWriter.WriteBlock(writer, dataSet, recordUid, 100, null, null, null);
        }
        /// <summary>
        /// Processes the upload request
        /// </summary>
        /// <param name="context">Request context</param>
        private static void ProcessUploadRequest(RequestContext context) {
            // RecordId is expected as "<infoAreaId>.<recordId>", and NoD3Link and FieldId are
            // optional switches that control linking and the field update.
            var fieldIdInput = context["FieldId"];
            var recordId = context["RecordId"];
            var noD3Link = context["NoD3Link"];

            int fieldId;
            // A missing or non-numeric FieldId becomes -1, which later skips writing the document
            // key into a record field.
            if (!Int32.TryParse(fieldIdInput, out fieldId)) {
                fieldId = -1;
            }

            // The same writer serves every outcome, and each outcome writes exactly one top-level
            // value: either a StatusInfo object or the result array.
            var writer = new MobileJsonWriter(context.Output);
            try {
                Fault fault = null;

                var files = context.HttpContext.Request.Files;
                // The request must carry exactly one file; both exceptions land in the catch below
                // and are reported with code -2.
                if (files.Count == 0) {
                    throw new NotSupportedException("no file posted");
                }
                if (files.Count > 1) {
                    throw new NotSupportedException("uploading multiple files is not supported");
                }

                // create document
                var postedFile = files[0];
                var bo = new Documents {
                    Name = postedFile.FileName,
                    ContentType = postedFile.ContentType
                };
                // The document key and the ids returned to the client are both derived from
                // bo.Uid, and that is only done after New has been called.
                bo.New();

                // save document
                var documentsService = context.Services.Get<IDocumentsService>();
                var contentInfo = documentsService.SaveDocument(documentsService.ToDocumentKey(bo.Uid), postedFile.InputStream, null);
                // With no content info the client gets a -1 fault and the method stops, leaving no
                // link and no field update.
                if (contentInfo == null) {
                    fault = new Fault(-1, "saving document did not work", "saving document did not work", null);
                    // write information to client
                    writer.WriteElementStart();
                    writer.Write(fault, "StatusInfo");
                    writer.WriteElementEnd();
                    return;
                }

                // create D3 link
                IBusinessObject docLink = null;
                // updated/changed documents
                IBusinessObject orderPhoto = null;
                // Split runs whether or not linking is requested; for example "AB.17" gives "AB"
                // as the info area and "17" as the record id. A null RecordId, or one without a
                // dot, makes a later step throw, which becomes a -2 fault.
                var recordLinkParts = recordId.Split(new[] { '.' });
                // Any non-empty NoD3Link value skips link creation, so docLink stays null and the
                // response carries null in its second slot.
                if (String.IsNullOrEmpty(noD3Link)) {
                    docLink = DocumentsService.CreateDocumentLink(recordLinkParts[0], RecordId.FromString(recordLinkParts[1]), bo.RecordId);

                    // CreateDocumentLink returns null only for the swallowed -1002 error, which is
                    // turned into a -1 fault here.
                    if (docLink == null) {
                        fault = new Fault(-1, "error creating link", "error creating link", null);
                    }
                }

                // link document to record
                if (fault == null && fieldId >= 0) {
                    var documentKey = documentsService.ToDocumentKey(bo.Uid);
                    context.Services.GetInfoAreaService(recordLinkParts[0]).CreateCommand<IReadCommand>().RecordId = RecordId.FromString(recordLinkParts[1]);
                    var recordUid = RecordUid.From(recordLinkParts[0], RecordId.FromString(recordLinkParts[1]));
                    orderPhoto = context.Services.From(recordUid).Select().Execute();
                    orderPhoto.Set(fieldId, documentKey);
                    orderPhoto.Update();
                }

                // return new document
                if (fault == null) {
                    // The success reply is an array such as ["D1.5","D3.9",[...]], holding the
                    // document uid, the link uid or null, and a nested array of sync blocks.
                    writer.WriteArrayStart();
                    writer.WriteArrayValue(String.Format(CultureInfo.InvariantCulture, "{0}.{1}", bo.Uid.InfoAreaId, bo.RecordId.ToString()));
                    if (docLink != null) {
                        writer.WriteArrayValue(String.Format(CultureInfo.InvariantCulture, "{0}.{1}", docLink.Uid.InfoAreaId, docLink.RecordId.ToString()));
                    } else {
                        writer.WriteNull();
                    }

                    // A single RecordDataWriter writes all the sync blocks for this upload.
                    var recordDataWriter = new RecordDataWriter(context.Services, context.Configuration, null, String.Empty);
                    // The blocks appear in a fixed order: the document first, then the link if one
                    // was created, then the updated target record.
                    writer.WriteArrayStart();
                    // write sync set for documents
                    WriteSyncSetForBusinessObject(recordDataWriter, writer, bo);
                    // write sync set for document link
                    if (docLink != null) {
                        WriteSyncSetForBusinessObject(recordDataWriter, writer, docLink);
                    }

                    // write sync set for changed/updated business objects
                    if (orderPhoto != null) {
                        WriteSyncSetForBusinessObject(recordDataWriter, writer, orderPhoto);
                    }

                    writer.WriteArrayEnd();

                    writer.WriteArrayEnd();
                } else {
                    // write information to client
                    writer.WriteElementStart();
                    writer.Write(fault, "StatusInfo");
                    writer.WriteElementEnd();
                    return;
                }
            } catch (Exception exc) {
                // Any exception in the upload, including the single-file checks, becomes a fault
                // with code -2, and its Details and UserText are replaced by "Error".
                var fault = new Fault(exc) {
                    Code = -2,
                    Details = "Error",
                    UserText = "Error"
                };
                // write information to client
                writer.WriteElementStart();
                writer.Write(fault, "StatusInfo");
                writer.WriteElementEnd();
            }
        }
        /// <summary>
        /// Creates a DocumentLink from D1 document documentRecordId to the target record, with
        /// LinkType set to the target's info area. A CoreException with code -1002 is swallowed and
        /// yields null, while every other exception propagates to the caller.
        /// </summary>
        private static IBusinessObject CreateDocumentLink(string infoAreaId, RecordId recordId, RecordId documentRecordId) {
            var link = new DocumentLink {
                LinkType = infoAreaId
            };
            try {
                link.New(RecordUid.From("D1", documentRecordId).AsLink(),
                    RecordUid.From(infoAreaId, recordId).AsLink(126));
                return link;
            } catch (CoreException exc) {
                if (exc.ErrorCode != -1002) {
                    throw;
                }
            }
            return null;
        }
        #endregion // private methods

        #endregion // methods
    }
}
