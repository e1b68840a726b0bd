using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Web.Http;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using ICredentials = System.Net.ICredentials;

namespace update.Lib.Web.Http
{
    /// <summary>
    /// Implements support for downloading of files over HTTP in a resilient manner.
    /// </summary>
    /// <example>
    /// <code>
    /// // setup
    /// HttpResilientDownload command = new HttpResilientDownload
    /// {
    ///		Url = "http://downloads.example/download/test.zip";
    ///		FileName = @"c:\temp\temp.zip";
    ///		RequestTimeout = 5000;
    /// }
    /// // do the download
    /// command.Execute();
    /// </code>
    /// </example>
    public class HttpResilientDownload : ICommand
    {
        /// <summary>
        /// The Authorization header is copied by name from CachedHeaders into each new request.
        /// </summary>
        private const string AuthorizationKey = "Authorization";

        /// <summary>Instantiates a new instance of this class.</summary>
        public HttpResilientDownload()
        {
            Log = Logging.Log.CreateFacilityLog(LogFacilities.Http);
        }

        /// <summary>
        ///		Gets or sets the direct URL of the file to download.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        ///		Gets or sets the local path where to save the downloaded file to.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        ///		Gets or sets a valid MD5 checksum for the file to download or null to ignore the check.
        /// </summary>
        public string Checksum { get; set; }

        /// <summary>
        ///		Gets or sets the timeout value in milliseconds (= MaxValue -> no timeout). The default timeout is 100 seconds.
        /// </summary>
        public TimeSpan RequestTimeout { get; set; }

        /// <summary>
        ///		Gets or sets the timeout value in milliseconds used for read/write operations on streams (= MaxValue -> no timeout). The default timeout is 300 seconds.
        /// </summary>
        public TimeSpan RequestReadWriteTimeout { get; set; }

        /// <summary>
        ///		Gets or sets the cookie container to use.
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        ///		Gets or sets a cached (server-side) version of Http headers from an earlier established connection.
        /// </summary>
        public WebHeaderCollection CachedHeaders { get; set; }

        /// <summary>
        ///		Gets or sets the maximum number of retries to perform before giving up.
        /// </summary>
        public int MaxRetries { get; set; }

        /// <summary>
        ///		Gets or sets the delay or wait time between retries.
        /// </summary>
        public TimeSpan RetryTimeout { get; set; }

        /// <summary>
        ///		Gets or sets the credentials to send along with download request.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        ///     Gets or sets whether a previously downloaded version of the file should not be overwritten.
        /// </summary>
        /// <value>True to suppress force of overwritten.</value>
        public bool SuppressForceRestart { get; set; }

        /// <summary>
        ///		Gets or sets the logger for this file download.
        /// </summary>
        public IFacilityLog Log { get; set; }

        /// <summary>
        ///     Gets or sets a <see cref="CancellationToken"/> to cancel the download.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }
        
        /// <summary>
        ///     Raised when the download has been started.
        /// </summary>
        public event EventHandler<DownloadStartEventArgs> Start;

        /// <summary>
        ///     Raised while the download progresses.
        /// </summary>
        public event EventHandler<DownloadProgressEventArgs> Progress;
        
        #region ICommand Members

        /// <summary>
        /// Executes the file download.
        /// </summary>
        public void Execute()
        {
            if(string.IsNullOrEmpty(FileName))
            {
                throw new InvalidOperationException("Cannot download a file without property 'FileName' being set.");
            }

            Log.Info("Downloading file from URL '{0}' to local path '{1}'.", Url, FileName);

            // Data goes to a ".part" file, which is renamed only after success, so FileName never
            // holds a partial download.
            var intermediateFileName = FileName + ".part";
            // By default each run starts fresh; with SuppressForceRestart an existing .part file
            // is resumed.
            if(!SuppressForceRestart)
            {
                DeleteFile(intermediateFileName);
            }

            var directoryName = Path.GetDirectoryName(intermediateFileName);
            // A bare file name has no directory part and is rejected rather than written to the
            // working directory.
            if (string.IsNullOrEmpty(directoryName))
            {
                throw new FileNotFoundException(string.Format(CultureInfo.InvariantCulture,
                    "The parent directory for file path {0} not found!", intermediateFileName));
            }
            Directory.CreateDirectory(directoryName);

            var offset = 0L;
            var hash = false;
            // MaxRetries is the total attempt count: zero or less makes no attempt and ends in the
            // failure exception.
            for (var runs = 0; runs < MaxRetries && !hash; runs++)
            {
                CancellationToken.ThrowIfCancellationRequested();
                try
                {
                    var exists = File.Exists(intermediateFileName);
                    // while loop will end if request (and download) was successfully finished or download was canceled
                    using (var fileStream = new FileStream(intermediateFileName, exists ? FileMode.Open : FileMode.Create, FileAccess.Write))
                    {
                        // After a failed attempt the next one appends from the current .part
                        // length and requests only the remaining range.
                        offset = PrepareIntermediateFile(exists, offset, fileStream);

                        var request = CreateHttpRequest(offset);
                        using (var response = GetResponse(request))
                        {
                            var responseStream = Assumes.NotNull(response.GetResponseStream());
                            var httpResponse = response as HttpWebResponse;
                            if (offset > 0 && httpResponse != null && httpResponse.StatusCode != HttpStatusCode.PartialContent)
                            {
                                fileStream.SetLength(0);
                                fileStream.Seek(0, SeekOrigin.Begin);
                                offset = 0;
                            }

                            long contentLength;
                            if (!long.TryParse(response.Headers[HttpResponseHeader.ContentLength], out contentLength))
                            {
                                contentLength = -1;
                            }
                            // The total adds the resume offset because a range response reports
                            // only the remaining length: offset 4000 plus 6000 gives 10000.
                            var totalBytes = contentLength < 0 ? -1 : offset + contentLength;

                            if (Start != null)
                            {
                                Start(this, new DownloadStartEventArgs { Response = response, Offset = offset, TotalBytes = totalBytes });
                            }
                            var progress = new DownloadProgressEventArgs {Cancel = false, BytesTransferred = offset, TotalBytes = totalBytes};
                            hash = TryResponseStreamToFileStream(responseStream, fileStream, progress);
                            if(progress.Cancel)
                            {
                                // A progress-handler cancel leaves the loop with hash false, so it
                                // ends in the failure exception.
                                break;
                            }
                        }
                    }

                    if(hash && !string.IsNullOrEmpty(Checksum))
                    {
                        // A checksum mismatch deletes the .part file and retries from the
                        // beginning.
                        hash = CheckChecksum(intermediateFileName);
                        if(!hash)
                        {
                            DeleteFile(intermediateFileName);
                            offset = 0;
                        }
                    }
                }
                catch(AuthenticationException)
                {
                    // A 401 is not retried because repeated attempts with the same credentials
                    // would fail the same way.
                    throw;      // authentication exceptions can never be normalized
                }
                catch(Exception ex)
                {
                    if(ex.IsCanceledException())
                    {
                        throw;
                    }
                    try
                    {
                        hash = false;
                        Log.Error("The server returned an unexpected response.\r\n" +
                            "Possible cause: The server is temporarily unavailable or is just starting up.", ex);

                        // runs is always below MaxRetries here, so only a non-positive
                        // RetryTimeout skips the wait.
                        if(runs >= MaxRetries || RetryTimeout.TotalMilliseconds <= 0)
                        {
                            continue;
                        }
                        Log.Info("Waiting for {0} and retrying ...", RetryTimeout);
                        // Waiting on the token's handle lets cancellation cut the delay short;
                        // cancellation is then raised at the top of the next attempt.
                        CancellationToken.WaitHandle.WaitOne(RetryTimeout);   
                    }
                    catch (Exception resultingException)
                    {
                        // throw normalized or new business exception
                        throw CreateException(resultingException);
                    }
                }
            }
            if(hash)
            {
                FinalizeDownload(FileName, intermediateFileName);
            }
            else
            {
                throw CreateException();
            }
        }

        /// <summary>
        /// The seek positions an existing stream at its end so new data is appended.
        /// </summary>
        private static long PrepareIntermediateFile(bool intermediateFileExists, long offset, Stream fileStream)
        {
            if(intermediateFileExists)
            {
                offset = fileStream.Length;
                fileStream.Seek(0, SeekOrigin.End);
            }
            return offset;
        }

        private HttpWebRequest CreateHttpRequest(long offset)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(Url));
            request.Method = "GET";
            request.ContentType = "application/xml";
            request.Credentials = Credentials;
            request.CookieContainer = CookieContainer;
            if (RequestReadWriteTimeout > TimeSpan.Zero)
            {
                request.ReadWriteTimeout = RequestReadWriteTimeout.TotalMilliseconds >= int.MaxValue ? Timeout.Infinite : (int)RequestReadWriteTimeout.TotalMilliseconds;
            }
            if (RequestTimeout > TimeSpan.Zero)
            {
                request.Timeout = RequestTimeout.TotalMilliseconds >= int.MaxValue ? Timeout.Infinite : (int)RequestTimeout.TotalMilliseconds;
            }
            // Keep-alive is off so each attempt, including retries after stalls, opens a new
            // connection.
            request.KeepAlive = false;
            // re-use authorization header sent to a server before 
            if(CachedHeaders != null && CachedHeaders.AllKeys.Contains(AuthorizationKey))
            {
                request.Headers[AuthorizationKey] = CachedHeaders[AuthorizationKey];
            }
            request.UserAgent = HttpHeaders.UserAgent;
            request.PreAuthenticate = true;
            request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;

            if(offset > 0)
            {
                // AddRange(offset) sends "bytes=offset-" to continue after the bytes already on
                // disk.
                request.AddRange(offset);
            }

            return request;
        }

        private WebResponse GetResponse(WebRequest request)
        {
            try
            {
                return request.GetResponse();
            }
            catch(WebException ex)
            {
                var response = ex.Response as HttpWebResponse;
                if(response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthenticationException(string.Format("Authentication required for web request ({0})", Url));
                }
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the stream reports end of data; a cancel returns false.
        /// </summary>
        private bool TryResponseStreamToFileStream(Stream responseStream, Stream fileStream, DownloadProgressEventArgs progress)
        {
            var hash = false;

            var readBuffer = new byte[64 * 1024];
            var retries = 0;
            while (!progress.Cancel && !hash)
            {
                // One ReadAsync is polled in one-second waits so the progress event still fires
                // while a read is pending.
                var readAsync = responseStream.ReadAsync(readBuffer, 0, readBuffer.Length, CancellationToken);

                // read loop with cancel support and timeout support
                var readSuccess = false;
                do
                {
                    if (readAsync.IsCompleted)
                    {
                        var read = readAsync.Result;
                        if (read == 0)
                        {
                            hash = true;
                            break;
                        }
                        fileStream.Write(readBuffer, 0, read);
                        progress.BytesTransferred += read;
                        readSuccess = true;
                        retries = 0;
                    }
                    else
                    {
                        // read not returning for 5 seconds -> abort download
                        if (!readAsync.Wait(1000) && retries > 5)
                        {
                            throw new WebException("Download not responding for 5 seconds.");
                        }
                        retries++;
                    }
                    if(readAsync.IsFaulted)
                    {
                        if (readAsync.Exception == null)
                        {
                            break;
                        }
                        // This rethrows the AggregateException, which the retry loop in Execute
                        // handles like other failures.
                        throw readAsync.Exception;
                    }
                    if(Progress != null)
                    {
                        Progress(this, progress);
                    }
                }
                while (!readSuccess && !progress.Cancel);
            }
            return hash;
        }

        private BusinessLogicException CreateException(Exception ex = null)
        {
            return new BusinessLogicException(ErrorUids.Default.Unspecified,
                string.Format("Downloading file '{1}' from URL '{0}' failed.", Url, FileName), ex);
        }

        private bool CheckChecksum(string fileName)
        {
            try
            {
                // The comparison is case-sensitive, so Checksum must match the format returned by
                // Checksums.GetMd5.
                return Checksum == Checksums.GetMd5(fileName, false);
            }
            catch(Exception ex)
            {
                Log.Error(string.Format("Checking checksum for file {0} failed.", fileName), ex);
                return false;
            }
        }
        
        private void FinalizeDownload(string oldFileName, string newFileName)
        {
            // The previous target is deleted first because File.Move fails if the destination
            // already exists.
            DeleteFile(oldFileName);
            File.Move(newFileName, oldFileName);
        }

        private void DeleteFile(string fileName)
        {
            try
            {
                // A missing file or directory is a no-op; only real delete failures are logged and
                // rethrown.
                var directory = Path.GetDirectoryName(fileName) ?? string.Empty;
                if(Directory.Exists(directory) && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch(UnauthorizedAccessException e)
            {
                Log.Error(string.Format("Unauthorized access on deleting file '{0}'.", fileName), e);
                throw;
            }
            catch(IOException e)
            {
                Log.Error(string.Format("IO exception on deleting file '{0}'.", fileName), e);
                throw;
            }
            catch(Exception e)
            {
                Log.Error(
                    string.Format("Failed to process downloaded file! Failed to delete file '{0}'. ",
                                        fileName), e);
                throw;
            }
        }

        #endregion
    }
}
