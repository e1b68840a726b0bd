namespace update.Lib.Web.Http
{
    using System;
    using System.IO;
    using System.Net.Http;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;

    /// <summary>
    /// Downloads a file using <see cref="HttpClient"/>.
    /// </summary>
    public class HttpDownload : ICommand
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpDownload"/> class with the given client.
        /// </summary>
        /// <param name="client">
        /// The client.
        /// </param>
        public HttpDownload(
            [NotNull] HttpClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            this.Client = client;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the client.
        /// </summary>
        public HttpClient Client { get; private set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        public Uri Url { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the folder.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether append original extension.
        /// </summary>
        public bool AppendOriginalExtension { get; set; }
        #endregion

        /// <summary>
        /// Executes the download.
        /// </summary>
        public void Execute()
        {
            // Blocking on Result wraps failures in AggregateException and can deadlock on a
            // captured synchronization context.
            HttpResponseMessage response = this.Client.GetAsync(this.Url).Result;
            response.EnsureSuccessStatusCode();

            var filename = this.DetermineFileName(response);

            if (string.IsNullOrEmpty(this.FileName))
            {
                this.FileName = filename;
            }
            else if (this.AppendOriginalExtension)
            {
                // Only the extension of the server's name is added. For example, "pkg" with a
                // server name of "a.zip" becomes "pkg.zip".
                this.FileName += Path.GetExtension(filename);
            }

            // An existing file is always overwritten. The target folder must already exist.
            response.Content.ReadAsFileAsync(this.FileName, true).Wait();
        }

        /// <summary>
        /// The determine file name.
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        /// <returns>
        /// The determine file name.
        /// </returns>
        private string DetermineFileName(HttpResponseMessage response)
        {
            var folderPath = this.Folder ?? Path.GetTempPath();
            var contentType = response.Content.Headers.ContentType;
            var disposition = response.Content.Headers.ContentDisposition;

            // FileName is preferred over the RFC 5987 FileNameStar form.
            var filename = disposition != null ? disposition.FileName ?? disposition.FileNameStar : null;
            if (!string.IsNullOrEmpty(filename))
            {
                // GetFileName drops any path the server sends, so the file stays inside
                // folderPath.
                filename = Path.GetFileName(filename.Trim('"'));
            }

            if (string.IsNullOrEmpty(filename))
            {
                var extension = contentType != null ? MimeTypes.GetExtension(contentType.MediaType) : null;

                // A GUID keeps names unique when the server supplies none; ".tmp" is used when the
                // media type has no known extension.
                filename = Guid.NewGuid() + (extension ?? ".tmp");
                return Path.Combine(folderPath, filename);
            }

            return Path.Combine(folderPath, filename);
        }
    }
}
