namespace update.Lib.Web.Http
{
    /// <summary>
    /// Arguments class for download progress event.
    /// </summary>
    public class DownloadProgressEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Gets or sets count of bytes read of file
        /// </summary>
        public long BytesTransferred { get; set; }

        /// <summary>
        /// Gets or sets total bytes to read of the file.
        /// </summary>
        public long TotalBytes { get; set; }
    }
}
