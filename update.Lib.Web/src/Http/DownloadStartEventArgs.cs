namespace update.Lib.Web.Http
{
    using System;
    using System.Net;

    /// <summary>
    /// Arguments class for download start event.
    /// </summary>
    public class DownloadStartEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets web response of type WebResponse
        /// </summary>
        public WebResponse Response { get; set; }

        /// <summary>
        /// Gets or sets count of offset bytes of the file download is of type long
        /// </summary>
        public long Offset { get; set; }

        /// <summary>
        /// Gets or sets total bytes to download of the file.
        /// </summary>
        public long TotalBytes { get; set; }
    }
}
