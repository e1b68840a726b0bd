/*
 * Streams a file requested by an offline client over HTTP. Execute reads the file name, file type,
 * client station number and start position from the request parameters. It requires authentication
 * for station-specific files and for any type beyond database files. The physical path is resolved
 * through the offline server manager together with the session's temp storage. The file is then
 * passed to HttpFileTransmitter from the given offset, and its size is logged only when Info
 * logging is on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using update.Lib.Contracts;
using update.Lib.Contracts.IO;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Http;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
   /// <summary>
   /// Returns the requested file
   /// </summary>
   [Export(Name = "OfflineRequest/DownloadFile", Scope = "$transient")]
   internal class DownloadFile : OfflineRequestBase
   {
      public DownloadFile(HttpContext context) : base(context) { }

      #region ICommand Members

      public override void Execute()
      {
         DownloadFileRequest requestArguments = new DownloadFileRequest().FromUrlParameters(Request.Params);
         string fileName = requestArguments.FileName;
         OfflineFileTypes fileType = requestArguments.FileType;

         if (string.IsNullOrWhiteSpace(fileName))
         {
            throw new ArgumentException("Missing or empty parameter 'Filename'.");
         }

         if (fileType == OfflineFileTypes.None)
         {
            throw new ArgumentException("Missing or empty parameter 'FileType'.");
         }

         int clientStationNumber = requestArguments.ClientStationNumber;
         // Only files limited to AnyDatabase types, requested with no positive station number, can
         // be fetched without authentication.
         if (clientStationNumber > 0 || RequiresAuthentication(fileType))
         {
            AssertAuthenticated();
         }

         // The position lets a client resume a partial download from that byte offset.
         long offset = requestArguments.Position;
         IWebSession webSession = Services.TryGet<IWebSession>();
         if (webSession == null)
         {
            throw new ArgumentException("Failed to get current web session.");
         }

         // Temp storage is per client station, and the manager needs it to resolve files kept
         // there.
         ITempFolder tempStorage = webSession.GetTempStorage(clientStationNumber);

         string fileToDownload = OfflineServerManager.GetFullPath(fileName, fileType, clientStationNumber, tempStorage);
         if (fileToDownload == null)
         {
            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The path could not be constructed from the given arguments (fileName: {0}, fileType: {1}, clientStationNumber: {2}, tempStorage: {3}).", fileName, fileType, clientStationNumber, tempStorage.Path));
         }

         // Reading the size is guarded so that a missing or unreadable file affects only the log
         // message here; the transfer below still runs.
         if (Log.IsLogged(LogLevel.Info))
         {
            try
            {
               var fileInfo = new FileInfo(fileToDownload);
               long size = fileInfo.Length;
               Log.Info("Streaming file '{0}' ({1} bytes) to the client.", fileName, size);
            }
            catch (Exception ex)
            {
               Log.Write(LogLevel.Info, string.Format("Streaming file '{0}' (??? bytes) to the client. An attempt to determine the size of the file failed with the following exception:", fileName), ex);
            }
         }

         new HttpFileTransmitter
         {
            Response = new HttpResponseWrapper(Response),
            Request = new HttpRequestWrapper(Request),
            Offset = offset,
            FileName = fileToDownload,
         }.Execute();
      }

      #endregion
   }
}
