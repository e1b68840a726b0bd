/*
 * Records a client's acknowledgement that it received a file, identified by name, type, MD5
 * checksum and last write time, against the station's temp storage. A station number of zero or
 * below returns at once with an empty response, before any authentication check. For communication
 * files, when the server setting asks for it, the acknowledged file is resolved to its full path
 * and deleted.
 */
using System;
using System.IO;
using System.Web;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/DownloadFileAcknowledge", Scope = "$transient")]
    internal class DownloadFileAcknowledge : OfflineRequestBase
    {
        public DownloadFileAcknowledge(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            DownloadFileAcknowledgeRequest request = new DownloadFileAcknowledgeRequest().FromUrlParameters(Request.Params);
            int requestClientStationNumber = request.ClientStationNumber;
            string requestFileName = request.FileName;
            var requestFileType = request.FileType;

            // This return comes before AssertAuthenticated, so such requests end with no check and
            // no effect.
            if (requestClientStationNumber <= 0)
            {
                return;
            }

            AssertAuthenticated();

            string requestChecksum = request.MD5;
            var requestLastWriteTime = request.LastWriteTime;

            var acknowledgedFile = new AcknowledgedFile { FileName = requestFileName, FileType = requestFileType, Md5Checksum = requestChecksum, LastWriteTime = requestLastWriteTime };

            IWebSession session = Services.TryGet<IWebSession>() ?? throw new ArgumentException("Failed to get current web session.");
            var storage = session.GetTempStorage(requestClientStationNumber);

            // The acknowledgement is stored before the deletion below, so a file is deleted only
            // after its acknowledgement was handed to the manager.
            OfflineServerManager.AcknowledgeFile(acknowledgedFile, requestClientStationNumber, storage);

            if (requestFileType == OfflineFileTypes.Communication && OfflineServerManager.Settings.DeleteCommunicationFilesAfterTransfer)
            {
                string fileName = OfflineServerManager.GetFullPath(acknowledgedFile.FileName, requestFileType, requestClientStationNumber, storage);
                // A null path raises ArgumentException, which the HTTP handler turns into a 400
                // response carrying this message.
                if (fileName == null)
                {
                    throw new ArgumentException("The path could not be constructed from the given arguments.");
                }
                Log.Info("Deleting communication file '{0}' after having received an acknowledge.", acknowledgedFile.FileName);
                File.Delete(fileName);
            }
        }
    }
}
