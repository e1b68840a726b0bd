using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Headers;
using System.Web;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Web.Http
{
    /// <summary>
    /// Implements support for transmitting a file over an HTTP connection.
    /// </summary>
    /// <example>
    /// <code>
    ///		public void ProcessRequest(HttpContext context)
    ///		{
    ///			var transmitter = new HttpFileTransmitter
    ///			{
    ///				Response = context.Response,
    ///				Request = context.Request,
    ///				FileName = "test.txt",
    ///				ContentType = "text/plain",
    ///				Compress = false
    ///			};
    ///
    ///			transmitter.Execute();
    ///		}
    /// </code>
    /// </example>
    public class HttpFileTransmitter : IHttpFileTransmitter
    {
        /// <summary>
        /// Default chunk size used to send file blocks in a response.
        /// </summary>
        public const int FileTransferChunkSize = 10*1024;


        /// <summary>Instantiates a new instance of this class.</summary>
        public HttpFileTransmitter()
        {
            // Defaults to attachment so browsers offer a download; set to null or empty to omit
            // the Content-Disposition header.
            ContentDisposition = "attachment";
            Log = Logging.Log.CreateFacilityLog(LogFacilities.Http);
        }

        #region IHttpFileTransmitter Members

        /// <summary>
        ///		Gets or sets the name of the file to transmit to the browser.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        ///		Gets or sets the <see cref="HttpResponse"/> object that is used to transmit a file.
        /// </summary>
        public HttpResponseBase Response { get; set; }

        /// <summary>
        ///		Gets or sets the <see cref="HttpRequest"/> object that has requested a file.
        /// </summary>
        public HttpRequestBase Request { get; set; }

        /// <summary>
        ///		Gets or sets the mime type of the content that is being transmitted.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        ///		Gets or sets whether to transfer the file as an attachment.
        /// </summary>
        public string ContentDisposition { get; set; }

        /// <summary>
        ///		Gets or sets the number of bytes from the start of the file to skip
        ///		while reading.
        /// </summary>
        /// <value>The start offset of the file or 0 to read the entire file.</value>
        public long Offset { get; set; }

        /// <summary>
        /// The number of bytes to transmit to the client.
        /// </summary>
        /// <value>Length of the content or -1 to read to the end of the file or the end of the stream.</value>
        public long ContentLength { get; set; }

        /// <summary>
        /// The actual name of the transmitted file as received from the client.
        /// </summary>
        /// <value>Null, if the original ClientFileName should not be sent to the client.</value>
        public string ClientFileName { get; set; }

        /// <summary>
        /// Enables gzip-compression while transmitting the file. 
        /// </summary>
        /// <value><com>true</com> to enable gzip-compression for the output stream, <com>false</com> otherwise.</value>
        public bool Compress { get; set; }

        /// <summary>
        /// The stream to read the file contents from.
        /// </summary>
        /// <value>The file stream.</value>
        /// <remarks>If a value is assigned, it is prepended to the stream processed.</remarks>
        public Stream InputStream { get; set; }

        /// <summary>
        ///		Gets or sets the logger for this transmission.
        /// </summary>
        public IFacilityLog Log { get; set; }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Transmits a file or data stream into an output stream of an HTTP response.
        /// </summary>
        public void Execute()
        {
            // Response is required in both paths; Request is optional and only enables byte-range
            // handling.
            if (Response == null)
            {
                throw new InvalidOperationException("Property 'Response' must not be null");
            }
            // An assigned stream takes precedence over FileName, and Offset and ContentLength are
            // not recomputed from a file for it.
            if (InputStream != null)
            {
                Execute(InputStream);
                return;
            }
            // no input stream assigned, open local file
            if (string.IsNullOrEmpty(FileName))
            {
                throw new InvalidOperationException("Property 'FileName' must not be null or empty.");
            }
            // get total content length and mime type
            var fileInfo = new FileInfo(FileName);
            // Zero or negative means "to end of file": e.g. a 1000-byte file with Offset 200 sends
            // 800 bytes. This overwrites the property, so a reused instance keeps the computed
            // length.
            if(ContentLength <= 0)
            {
                ContentLength = fileInfo.Length - Offset;
            }
            if(string.IsNullOrEmpty(ContentType))
            {
                // The octet-stream fallback makes browsers treat an unknown type as a generic
                // download.
                ContentType = MimeTypes.GetMimeType(FileName) ?? "application/octet-stream";
            }
            // open input stream (file)
            using (Stream stream = new FileStream(fileInfo.FullName, FileMode.Open,
                FileAccess.Read, FileShare.Read))
            {
                // The file is opened with FileShare.Read so other readers can keep it open while
                // it is streamed.
                Execute(stream);
            }
        }

        #endregion

        private void Execute(Stream inputStream)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            // prepare output stream
            var response = Response;
            var outputStream = response.OutputStream;
            // With compression the Content-Length header below still counts uncompressed bytes.
            if(Compress)
            {
                outputStream = new GZipStream(outputStream, CompressionLevel.Optimal);
            }
            // A Range header overrides Offset and ContentLength; without one, Offset is applied
            // only if the stream can seek or ContentLength is set.
            var offset = Offset;
            var exitPosition = -1L;
            var rangeRequested = false;
            #region Request analysis (byte range requests)
            if (Request != null)
            {
                // check whether a partial request is present
                string rangeHeader = Request.Headers.Get("Range");
                if (!string.IsNullOrEmpty(rangeHeader))
                {
                    RangeHeaderValue parsed;
                    // Failures here return a status and write no body, so the caller sees no
                    // exception.
                    if (!RangeHeaderValue.TryParse(rangeHeader, out parsed))
                    {
                        response.StatusCode = 400;
                        response.SetStatusDescription("Invalid value in HTTP header RANGE");
                        return;
                    }
                    // Only a single range is served; multipart byte ranges are answered with 501.
                    if (parsed.Ranges.Count != 1)
                    {
                        response.StatusCode = 501;
                        response.SetStatusDescription("Unsupported value in HTTP header RANGE");
                        return;
                    }
                    if (!inputStream.CanSeek)
                    {
                        response.StatusCode = 501;
                        response.SetStatusDescription("Cannot read range of bytes from a stream that does not support seeking.");
                        return;
                    }
                    rangeRequested = true;
                    var range = parsed.Ranges.First();
                    // A suffix range "-500" has no From and starts 500 bytes before the end.
                    offset = (range.From ?? Math.Max(0, inputStream.Length - range.To.Value));
                    // HTTP ranges are inclusive, so "bytes=0-499" gives exitPosition 500 and 500
                    // bytes. An open range such as "bytes=500-" and a suffix range run to the
                    // stream length.
                    exitPosition = range.From.HasValue ? (range.To + 1) ?? inputStream.Length : inputStream.Length;

                    // skip to 'from' position
                    inputStream.Seek(offset, SeekOrigin.Begin);
                }
            }
            #endregion
            if(!rangeRequested)
            {
                // calculate output stream exit position based on offset and contentLength
                if(ContentLength >= 0)
                {
                    // With an explicit length a seekable input is also read from the offset.
                    exitPosition = offset + ContentLength;
                    if(inputStream.CanSeek)
                    {
                        inputStream.Seek(offset, SeekOrigin.Begin);
                    }
                }
                else
                {
                    if(inputStream.CanSeek)
                    {
                        exitPosition = inputStream.Length;
                        // skip content until file offset position
                        inputStream.Seek(offset, SeekOrigin.Begin);
                    }
                    else
                    {
                        // A non-seekable stream cannot skip bytes, so the offset is dropped and
                        // the whole stream is sent with no Content-Length.
                        offset = 0;
                    }
                }
            }
            var actualContentLength = -1L;
            var maxBytes = long.MaxValue;
            var hasContentLength = false;
            // exitPosition stays -1 only for non-seekable input with no length; the loop then runs
            // until the stream ends.
            if(exitPosition >= 0)
            {
                actualContentLength = exitPosition - offset;
                maxBytes = actualContentLength;
                hasContentLength = true;
            }

            #region Set HTTP Headers
            if(hasContentLength)
            {
                response.AddHeader("Content-Length", maxBytes.ToString(CultureInfo.InvariantCulture));
            }
            if(!string.IsNullOrEmpty(ContentType))
            {
                response.ContentType = ContentType;
            }
            if(!string.IsNullOrEmpty(ContentDisposition))
            {
                string contentDispositionFileName = ClientFileName;
                // An explicit ClientFileName, even empty, takes precedence over the local file
                // name.
                if(contentDispositionFileName == null && !string.IsNullOrEmpty(FileName))
                {
                    contentDispositionFileName = Path.GetFileName(FileName);
                }
                response.AddHeader("Content-Disposition", MimeTools.EncodeContentDisposition(ContentDisposition, contentDispositionFileName));
            }
            // The status is set after the headers and before any body write, because the first
            // flush commits them; a part of a stream that the caller answers as such (206) stays so.
            response.StatusCode = (rangeRequested || response.StatusCode == 206 ? 206 : 200);
            #endregion

            // start output streaming
            var buffer = new byte[FileTransferChunkSize];
            while(maxBytes > 0)
            {
                // The client check makes aborted downloads stop early instead of reading the rest
                // of the file.
                if(!response.IsClientConnected)
                {
                    Log.Debug("The download of '{0}' was aborted because the client disconnected.", FileName);
                    break;
                }
                // The read is capped at maxBytes so a range or length limit is never overshot.
                var chunkSize = inputStream.Read(buffer, 0, (int)Math.Min(buffer.Length, maxBytes));
                if(chunkSize <= 0)
                {
                    // Without a known length, end of stream is the normal finish; with one, it
                    // means the file was shorter than announced.
                    if(!hasContentLength)
                    {
                        break;
                    }
                    Log.Warning("The download of '{0}' might be corrupted. " +
                                    "Unexpected end of file while still having {1} of {2} bytes to transfer!", FileName, maxBytes, actualContentLength);
                    break;
                }
                try
                {
                    outputStream.Write(buffer, 0, chunkSize);
                    // Each chunk is flushed through the gzip layer and the response, so data
                    // streams out instead of being buffered whole.
                    outputStream.Flush();
                }
                catch(Exception)
                {
                    // Closing the gzip wrapper also closes the response output stream.
                    outputStream.Close();
                    throw;
                }
                response.Flush();
                maxBytes -= chunkSize;
            }
            // Closing the GZipStream writes the gzip trailer; without it the compressed body is
            // truncated.
            if(Compress)
            {
                outputStream.Close();
            }
        }
    }
}
