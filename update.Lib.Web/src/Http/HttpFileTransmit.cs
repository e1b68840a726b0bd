namespace update.Lib.Web.Http
{
    using System;
    using System.IO;
    using System.Web;

    using update.Lib.Contracts;

    /// <summary>
    /// Http file transmitter command of type ICommand
    /// </summary>
    public class HttpFileTransmit : ICommand
    {
        /// <summary>
        /// HTTP Request on which stream is transmitted.
        /// </summary>
        private readonly HttpRequest _request;

        /// <summary>
        /// HTTP Response to transmit file from server.
        /// </summary>
        private readonly HttpResponse _response;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpFileTransmit"/> class.
        /// </summary>
        /// <param name="request">
        /// The request on which transmitter operates. 
        /// </param>
        /// <param name="response">
        /// The response on which transmitter operates.
        /// </param>
        public HttpFileTransmit(HttpRequest request, HttpResponse response)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            this._request = request;
            this._response = response;
        }

        /// <summary>
        /// Gets or sets the fileName property to be transmitted.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Execute the transmitter operation with request and response. Response TransmitFile 
        /// API is called with the starting byte of the requested range.
        /// </summary>
        public void Execute()
        {
            var start = 0L;

            var range = this._request.Headers.Get("Range");

            if (!string.IsNullOrEmpty(range))
            {
                // Only the start of the first range is used; for example "bytes=500-999" gives
                // 500. A suffix range such as "bytes=-500" starts 500 bytes before the end.
                // Otherwise the end, and any further ranges, are ignored.
                var length = new FileInfo(this.FileName).Length;
                var parts = range.Split(new[] { '=', '-' });
                start = parts[1].Length == 0
                    ? Math.Max(0L, length - Convert.ToInt64(parts[2]))
                    : Convert.ToInt64(parts[1]);
                this._response.StatusCode = 206;
                this._response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, length - 1, length));
            }

            // A length of -1 sends everything from start to the end of the file.
            this._response.TransmitFile(this.FileName, start, -1);
        }
    }
}
