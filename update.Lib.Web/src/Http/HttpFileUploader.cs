namespace update.Lib.Web.Http
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Web.Http;
    using update.Lib.Logging;

    using NetworkCredential = System.Net.NetworkCredential;

    /// <summary>
    /// Uploads a given file to a given URL using <see cref="WebRequest"/>.
    /// </summary>
    public class HttpFileUploader : ICommand
    {
        #region Fields

        /// <summary>
        /// Timeout of the authentication request
        /// </summary>
        internal static TimeSpan AuthenticationTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Settings of http file uploader
        /// </summary>
        private IHttpFileUploaderSettings _settings;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpFileUploader"/> class with default CredentialCache, CookieContainer and LogFacility
        /// </summary>
        public HttpFileUploader()
        {
            this.CookieContainer = new CookieContainer();
            this.CredentialCache = new CredentialCache();
            this.Log = update.Lib.Logging.Log.CreateFacilityLog(LogFacilities.Http);
        }
        #endregion

        /// <summary>
        /// Gets or sets setting for HTTP file uploader to control web upload behavior.
        /// </summary>
        public IHttpFileUploaderSettings Settings
        {
            get
            {
                if (this._settings == null)
                {
                    this._settings = new HttpFileUploaderSettings();
                }
                
                return this._settings;
            }

            set
            {
                this._settings = value;
            }
        }

        /// <summary>
        /// Gets or sets credential cache to query from web
        /// </summary>
        public CredentialCache CredentialCache { get; set; }

        /// <summary>
        /// Gets or sets cookie container for the web request
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        #region Public Properties

        /// <summary>
        /// Gets or sets url of the upload target location
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the name of the source file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the logger
        /// </summary>
        public IFacilityLog Log { get; set; }
        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// The upload method which opens a stream, create a web request and authenticates the request. 
        /// On Authentication copy local file to remote stream, obtain remote web response and check for success status.
        /// </summary>
        public void Execute()
        {
            var uri = new Uri(this.Url);

            // Authenticate
            if (this.Settings.AuthenticationMode != HttpAuthenticationMode.None)
            {
                // The HEAD request runs before the upload so that credentials are checked without
                // sending the file body.
                this.Authenticate(uri);
            }

            var fileInfo = new FileInfo(this.FileName);
            long contentLength = fileInfo.Length;
            Log.Debug("HTTP Upload - Creating request to {0}", uri);
            var httpWebRequest = this.CreateRequest(uri, "POST");
            httpWebRequest.ContentType = "application/octet-stream";
            httpWebRequest.ContentLength = contentLength;
            Log.Debug("HTTP Upload - Transferring data");
            // ContentLength must be set before GetRequestStream, and the bytes written must total
            // exactly that number or the request fails.
            var requestStream = httpWebRequest.GetRequestStream();
            using (var sourceStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                sourceStream.CopyTo(requestStream);
                sourceStream.Close();
            }
            
            // The request stream must be closed before GetResponse, or the request is never
            // completed.
            requestStream.Close();

            Log.Debug("HTTP Upload - Getting response");
            // Obtain web response and check what went wrong in case status is other than OK
            var webResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            // Status and description are still readable after Close. A non-success status normally
            // makes GetResponse throw first, so this check mostly catches other 2xx codes.
            webResponse.Close();
            if (webResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new WebException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Upload of file {0} to location {1} failed with HTTP status {2} '{3}'.",
                        this.FileName,
                        this.Url,
                        webResponse.StatusCode,
                        webResponse.StatusDescription),
                    WebExceptionStatus.SendFailure);
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// To authenticate the user and verify the credentials. It also check for the response status of the given URL.
        /// </summary>
        /// <param name="uri">
        /// The given url to authenticate
        /// </param>
        private void Authenticate(Uri uri)
        {
            switch ((this.Settings.AuthenticationMode))
            {
                case HttpAuthenticationMode.Ntlm:
                    // Add the NTLM Credential cache
                    this.CredentialCache.Remove(uri, "NTLM");
                    this.CredentialCache.Add(uri, "NTLM", (NetworkCredential)CredentialCache.DefaultCredentials);
                    break;
                case HttpAuthenticationMode.Negotiate:
                    // Add the Negotiate (Kerberos) Credential cache
                    this.CredentialCache.Remove(uri, "Negotiate");
                    this.CredentialCache.Add(uri, "Negotiate", (NetworkCredential)CredentialCache.DefaultCredentials);
                    break;
            }

            Log.Debug("HTTP Upload -  Authenticating.");

            // Create a HEAD request with the Credential cache
            var authenticationRequest = this.CreateRequest(uri, WebRequestMethods.Http.Head);

            // Set a short timeout
            authenticationRequest.Timeout = (int)AuthenticationTimeout.TotalMilliseconds;

            Log.Debug("HTTP Upload -  Getting authentication response.");

            // Gets the response - this will fail if Authentication fails.
            var authenticationResponse = (HttpWebResponse)authenticationRequest.GetResponse();
            // The response is closed at once to free the connection; only its status is used
            // afterwards.
            authenticationResponse.Close();

            Log.Debug("HTTP Upload - Authentication finished with HTTP status {0} '{1}'.", (int)authenticationResponse.StatusCode, authenticationResponse.StatusDescription);

            // Check that the response gives the correct status code
            if (authenticationResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new WebException(
                    string.Format(
                        "Authentication for location {0} failed with HTTP status {1} '{2}.",
                        this.Url,
                        (int)authenticationResponse.StatusCode,
                        authenticationResponse.StatusDescription),
                    WebExceptionStatus.ProtocolError);
            }
        }

        /// <summary>
        /// Method to create a new web request to given URL and http request method
        /// </summary>
        /// <param name="uri">
        /// URI to create request
        /// </param>
        /// <param name="method">
        /// The HTTP method 
        /// </param>
        /// <returns>
        /// Http Web Request object.
        /// </returns>
        private HttpWebRequest CreateRequest(Uri uri, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);

            // Add the cookie jar
            request.CookieContainer = this.CookieContainer;

            // Set the credentials
            request.Credentials = this.CredentialCache;

            // Use the Timeouts            
            double timeout = this.Settings.WebRequestReadWriteTimeout.TotalMilliseconds;
            // A zero TimeSpan, the default when no setting is given, leaves the framework's own
            // timeout unchanged.
            if (timeout > 0)
            {
                request.ReadWriteTimeout = (int)timeout;
            }

            timeout = this.Settings.WebRequestTimeout.TotalMilliseconds;
            if (timeout > 0)
            {
                request.Timeout = (int)timeout;
            }

            // Tell the web request to send the credentials to the server before it's requested
            if (this.Settings.AuthenticationMode == HttpAuthenticationMode.Negotiate)
            {
                // With Negotiate the credentials go out with the first request, which saves a 401
                // round trip.
                request.PreAuthenticate = true;
            }

            // Speed up authenticated requests by reusing a connection instead of 
            // creating a new one
            request.UnsafeAuthenticatedConnectionSharing = true;

            request.UserAgent = "update.CRM";

            request.Method = method;

            return request;
        }
        #endregion
    }
}
