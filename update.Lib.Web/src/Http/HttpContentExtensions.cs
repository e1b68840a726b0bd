namespace update.Lib.Web.Http
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Extensions class for http content type framework.
    /// </summary>
    public static class HttpContentExtensions
    {
        /// <summary>
        /// Asynchronously reads content from a remote server and transfer it to a file stream content specified in the fileName.
        /// </summary>
        /// <param name="content">
        /// The HttpContent to use in extension method.
        /// </param>
        /// <param name="fileName">
        /// The file Name to which content will be downloaded.
        /// </param>
        /// <param name="overwrite">
        /// A value indicating whether to overwrite the existing file.
        /// </param>
        /// <returns>
        /// Task result onf read as file operation.
        /// </returns>
        // ReSharper disable once InconsistentNaming
        public static Task ReadAsFileAsync(this HttpContent content, string fileName, bool overwrite)
        {
            string pathname = Path.GetFullPath(fileName);
            // The existence check and the create below are separate steps, so a file created
            // between them is still overwritten.
            if (!overwrite && File.Exists(fileName))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "File {0} already exists.", pathname));
            }

            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(pathname, FileMode.Create, FileAccess.Write, FileShare.None);
                // The stream is closed whether the copy succeeds or fails. A failed copy faults
                // the returned task, and the partial file is removed.
                return content.CopyToAsync(fileStream).ContinueWith(copyTask =>
                {
                    fileStream.Close();
                    if (copyTask.Status != TaskStatus.RanToCompletion)
                    {
                        File.Delete(pathname);
                    }

                    copyTask.GetAwaiter().GetResult();
                });
            }
            catch
            {
                // This runs only if creating the stream or starting the copy threw synchronously.
                if (fileStream != null)
                {
                    fileStream.Close();
                }

                throw;
            }
        }
    }
}
