/*
 * Lists the server files of the requested types for one client station and writes them as the
 * response file list. Clients with an API version below 2 that ask for configuration also get
 * workflow definitions. Authentication is enforced only when the resulting types need it, and the
 * session's per-station temp storage is passed to the lookup.
 */
using System;
using System.Web;
using update.Lib.Contracts;
using update.Lib.Contracts.IO;
using update.Lib.Extensions;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/BrowseFiles", Scope = "$transient")]
    internal class BrowseFiles : OfflineRequestBase
    {
        public BrowseFiles(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            BrowseFilesRequest request = new BrowseFilesRequest().FromUrlParameters(Request.Params);
            int requestClientStationNumber = request.ClientStationNumber;
            OfflineFileTypes requestFileTypes = request.FileTypes;
            // For example, ApiVersion 1 with Configuration requested adds WorkflowDefinitions.
            // This runs before the authentication check, so the added type is also considered
            // there.
            if (ApiVersion < 2 && requestFileTypes.HasFlag(OfflineFileTypes.Configuration))
            {
                requestFileTypes |= OfflineFileTypes.WorkflowDefinitions;
            }

            if (RequiresAuthentication(requestFileTypes))
            {
                AssertAuthenticated();
            }

            IWebSession session = Services.TryGet<IWebSession>() ?? throw new ArgumentException("Failed to get current web session.");
            ITempFolder storage = session.GetTempStorage(requestClientStationNumber);

            WriteFileList(OfflineServerManager.GetFiles(requestClientStationNumber, requestFileTypes, storage, request.LauncherVersion));
        }
    }
}
