/*
 * Sends an update's content to the client named in its DownloadRequest. A file URL is handed to an
 * IHttpFileTransmitter by name. Any other URL is fetched with a WebRequest and streamed through
 * the same transmitter. The client's first Range is forwarded upstream. When the upstream server
 * ignores it, the range is cut locally and the answer is still sent as a 206 partial response. A
 * transmitter must be initialized before TransmitData, because both transmit paths read
 * _downloadRequest.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using update.Lib.Contracts;
using update.Lib.Web.Http;
using update.Server.Contracts;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Pages
{
   /// <summary>
   /// Used to process the download request.
   /// </summary>
   public class DownloadTransmitter : IDownloadTransmitter
   {
      /// <summary><see cref="DownloadRequest"/>
      ///  .</summary>
      private DownloadRequest _downloadRequest;

      /// <summary>
      /// Instantiates a new <see cref="DownloadTransmitter"/>.
      /// </summary>
      public DownloadTransmitter()
      {
      } // DownloadTransmitter

      /// <summary>
      /// Instantiates a new <see cref="DownloadTransmitter"/> and initializes it with the corresponding <see cref="DownloadRequest"/>.
      /// </summary>
      /// <param name="downloadRequest">
      /// An instance of <see cref="DownloadRequest"/>.
      /// </param>
      public DownloadTransmitter(DownloadRequest downloadRequest)
      {
         // Same effect as the parameterless constructor followed by Initialize.
         Initialize(downloadRequest);
      } // DownloadTransmitter

      /// <summary>
      /// Called by <see cref="AutoUpdateDownload.GetDownloadTransmitter"/> to initialize this instance with the <see cref="DownloadRequest"/>
      /// to be processed.
      /// </summary>
      /// <param name="downloadRequest">
      /// An instance of <see cref="DownloadRequest"/>. Retrieve http code to process from it.
      /// </param>
      public void Initialize(DownloadRequest downloadRequest)
      {
         // Later calls replace the request, so one instance serves one request at a time.
         _downloadRequest = downloadRequest;
      } // Initialize

      /// <summary>
      /// Prepares for downloading the specified file/URI.
      /// </summary>
      /// <param name="autoUpdateInfo">
      /// A <see cref="AutoUpdateInfo"/> instance containing information about the file or whether to download it.
      /// </param>
      public void TransmitData(AutoUpdateInfo autoUpdateInfo)
      {
         // Checks whether the file URI in the autoupdateInfo is a file or a link to download the file.
         var uri = new Uri(autoUpdateInfo.Url);

         // new Uri requires an absolute URL. A "file:" URI is sent as a local file, and any other
         // scheme is fetched from its server.
         if (uri.IsFile)
         {
            // The original Url string is passed on as the file name, not the Uri's LocalPath.
            TransmitFile(autoUpdateInfo.Url);
         }
         else
         {
            TransmitPage(uri);
         }
      } // TransmitData

      /// <summary>
      /// Request a tranmitter instance, prepare supply it with transmitting information and finally execute it.
      /// </summary>
      /// <param name="fileName">
      /// The file name to transmit.
      /// </param>
      internal virtual void TransmitFile(string fileName)
      {
         IHttpFileTransmitter ft = CreateTransmitterCommand();
         // Gives the file transmitter both request and response, so it can read request headers
         // itself.
         ft.Request = _downloadRequest.Request;
         ft.Response = _downloadRequest.Response;
         ft.FileName = fileName;
         ft.Execute();
      } // TransmitFile

      /// <summary>
      /// Transmits the page through uri.
      /// </summary>
      internal virtual void TransmitPage(Uri uri)
      {
         // Create a new web request using the given URI 
         WebRequest webRequest = CreateWebRequest(uri);
         // Only the first range of the header is used. "bytes=100-199" calls AddRange(100,199),
         // "bytes=500-" calls AddRange(500), and "bytes=-300" calls AddRange(-300), which asks for
         // the last 300 bytes.
         string rangeHeader = _downloadRequest.Request.Headers["Range"];
         RangeItemHeaderValue range = null;
         if (!string.IsNullOrEmpty(rangeHeader))
         {
            // HttpWebRequest takes a range only through AddRange.
            range = RangeHeaderValue.Parse(rangeHeader).Ranges.First();
            if (range.From.HasValue && range.To.HasValue) ((HttpWebRequest)webRequest).AddRange(range.From.Value, range.To.Value);
            else ((HttpWebRequest)webRequest).AddRange(range.From ?? -range.To.Value);
         }

         // The upstream response and its stream are disposed when sending ends, before the client
         // response is flushed.
         using (WebResponse webResponse = webRequest.GetResponse())
         using (Stream serverStream = webResponse.GetResponseStream())
         {
            // "/files/setup.exe" gives the client file name "setup.exe".
            string fileName = GetFileName(uri.AbsolutePath);
            // A seekable stream gives its own length; otherwise the upstream Content-Length header
            // is used, which for an honoured range is the length of the part.
            var contentLength = serverStream != null && serverStream.CanSeek ? serverStream.Length : webResponse.ContentLength;
            IHttpFileTransmitter ft = CreateTransmitterCommand();
            ft.Response = _downloadRequest.Response;
            ft.InputStream = serverStream;
            ft.ClientFileName = fileName;
            ft.ContentLength = contentLength;
            // The part of the file is answered as such; from a server that sent the whole file it is cut here.
            string contentRange = webResponse.Headers["Content-Range"];
            // No Content-Range with a requested range means the upstream sent the whole file, so
            // the bytes are cut here.
            if (range != null && contentRange == null)
            {
               // With a 1000-byte body, "bytes=-300" gives from 700 and to 999, "bytes=100-199"
               // gives 100 to 199, and "bytes=500-" gives 500 to 999. An end past the file is
               // capped at 999.
               long from = range.From ?? contentLength - range.To.Value, to = range.From.HasValue && range.To.HasValue ? Math.Min(range.To.Value, contentLength - 1) : contentLength - 1;
               var skipped = new byte[HttpFileTransmitter.FileTransferChunkSize];
               // Reads and discards up to one chunk at a time until the start offset is reached,
               // or until Read returns 0 at the end of the stream.
               for (long skip = from, read = 1; skip > 0 && read > 0; skip -= read) read = serverStream.Read(skipped, 0, (int)Math.Min(skipped.Length, skip));
               // Replaces the full length set above with the length of the part: 999 - 700 + 1 =
               // 300 in the example.
               ft.ContentLength = to - from + 1;
               // Builds the header as "bytes 700-999/1000" for the example.
               contentRange = "bytes " + from + "-" + to + "/" + contentLength;
            }
            if (contentRange != null)
            {
               // Whether the upstream sent the part or it was cut here, the client receives 206
               // with a Content-Range header.
               _downloadRequest.Response.StatusCode = 206;
               _downloadRequest.Response.AddHeader("Content-Range", contentRange);
            }
            ft.Execute();
         }

         // Flush and Close end the client response once the stream has been copied.
         _downloadRequest.Response.Flush();
         _downloadRequest.Response.Close();
      } // TransmitPage

      /// <summary>
      /// Creates a service instance of type <see cref="IHttpFileTransmitter"/>.
      /// </summary>
      /// <returns>
      /// An instance of <see cref="IHttpFileTransmitter"/>.
      /// </returns>
      protected virtual IHttpFileTransmitter CreateTransmitterCommand()
      {
         return ServerWebResolver.Get<Lib.Web.Http.IHttpFileTransmitter>();
      } // CreateTransmitterCommand

      /// <summary>
      /// Gets called to create an <see cref="WebRequest"/> instance.
      /// </summary>
      /// <returns>
      /// An instance of <see cref="WebRequest"/>.
      /// </returns>
      internal virtual WebRequest CreateWebRequest(Uri uri)
      {
         // Virtual, so a derived class can supply its own request; TransmitPage casts the result
         // to HttpWebRequest when a range is set.
         return WebRequest.Create(uri);
      } // CreateWebRequest

      /// <summary>
      /// Returns the file name part from a <i>Url</i>'s <i>LocalPath</i> property. (Same-Name static method
      /// from <see cref="System.IO.Path"/> will not work for <i>Urls</i>.)
      /// </summary>
      /// <returns>The file name part contained within path.</returns>
      internal virtual string GetFileName(string path)
      {
         return ServerWebResolver.Get<IFileHelper>().GetFileName(path);
      } // GetFileName
   } // class DownloadTransmitter
} // namespace update.Server.Web.Pages
