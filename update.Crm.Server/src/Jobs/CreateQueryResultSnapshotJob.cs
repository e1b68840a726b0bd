using System;
using System.Globalization;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Server.TodoJobs;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/7", Scope = "$transient")]
    internal class CreateQueryResultSnapshotJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            //parse the parameters
            var nameParts = request.Parameters;
            int maxRows = 0;
            int isPrivate = 0;
            string snapshotName = null;
            string contentType = null;
            // The options can come in any order, a later duplicate overrides an earlier one, and
            // unknown entries are ignored. For example, "-n:Report", "-r:500", "-csv" gives the
            // name Report, 500 rows and a CSV export. The -r and -f values must be integers, or
            // int.Parse throws.
            foreach (var namePart in nameParts)
            {
                if (namePart.StartsWith("-n:", StringComparison.CurrentCulture))
                    snapshotName = namePart.Substring("-n:".Length);
                else if (namePart.StartsWith("-r:", StringComparison.CurrentCulture))
                    maxRows = int.Parse(namePart.Substring("-r:".Length), CultureInfo.CurrentCulture);
                else if (namePart.StartsWith("-f:", StringComparison.CurrentCulture))
                    isPrivate = int.Parse(namePart.Substring("-f:".Length), CultureInfo.CurrentCulture);
                else if (string.Compare(namePart, "-csv", StringComparison.OrdinalIgnoreCase) == 0)
                    contentType = "text/csv";
            }
            // A null name is left null, so the export falls back to "query" and the snapshot gets
            // no name.
            if (snapshotName != null)
                snapshotName = PathTools.ValidateFileName(snapshotName);

            //find the query to execute
            IBusinessObject queryDocumentLink = null;
            var documentLinks = new update.Crm.BusinessObjects.DocumentLink(services).InfoArea.Find(
                request.Todo.AsLink(127));
            if (documentLinks != null && documentLinks.Count == 1)
            {
                var documentLinkEx = documentLinks[0];
                var foundDocuments = new update.Crm.BusinessObjects.Documents(services).InfoArea.Find(documentLinkEx.AsLink());
                if (foundDocuments != null && foundDocuments.Count == 1)
                    queryDocumentLink = foundDocuments[0];
            }

            if (queryDocumentLink == null)
                throw new InvalidOperationException(
                    "Failed to create query result! No document containing the query was linked to the todo record.");

            var document = queryDocumentLink.Uid;
            // Any record that resolves must still belong to a document info area before its text
            // is read as query XML.
            if (!DocumentsTools.IsDocumentInfoArea(document.InfoAreaId))
            {
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture,
                    "Failed to create query result! The record linked to the todo record is expected to be a document but was {0}.",
                    queryDocumentLink.Uid));
            }

            IDocumentsService documentsService = services.Get<IDocumentsService>();
            string queryXml = documentsService.LoadAllText(queryDocumentLink.Uid);

            //check if snapshot or file
            var session = services.Get<ISession>();
            // When -csv was given, the result is exported to a file instead of being saved as a
            // snapshot.
            if (!String.IsNullOrEmpty(contentType))
            {
                var exportToFileRequest = new ExportQueryToFileRequest
                {
                    OnBehalfOfRepId = request.OnBehalfOfRepId,
                    QueryXml = queryXml,
                    MaxRows = maxRows,
                    Name = (snapshotName ?? "query"),
                    ContentType = contentType
                };
                // The returned full path is sent back in FileNames, and only its file name appears
                // in the message.
                string fullPath = session.Queries.ExportToFile(exportToFileRequest);
                string message = StringTools.sprintf(session.LoadString(20023), Path.GetFileName(fullPath));
                // The query document is deleted only after the export succeeds, so a failed export
                // leaves it linked for a retry.
                queryDocumentLink.Delete();
                return new TodoExecutionResponse { Success = true, Message = message, FileNames = new[] { fullPath } };
            }

            // A -f value greater than zero makes the snapshot private, and zero or a negative
            // value keeps it public.
            var request2 = new CreateQueryResultSnapshotRequest
            {
                OnBehalfOfRepId = request.OnBehalfOfRepId,
                QueryXml = queryXml,
                SnapshotName = snapshotName,
                MaxRows = maxRows,
                IsPrivate = isPrivate > 0,
            };
            long querySnapshotId = session.Queries.CreateSnapshot(request2);
            RecordUid querySnapshotLink = RecordUid.From("Q1", RecordId.FromInt64(querySnapshotId));

            // delete the linked document, it is not needed
            queryDocumentLink.Delete();

            // update the Todo with the query snapshot link 
            request.Todo.Update(new IBusinessObjectLink[] { querySnapshotLink.AsLink() });

            // The snapshot name may be null here when no -n option was given.
            return new TodoExecutionResponse { Success = true, Message = StringTools.sprintf(session.LoadString(19719), snapshotName) };
        }
    }
}
