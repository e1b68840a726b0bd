namespace update.Lib.Web.Http
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using update.Lib.Contracts.Annotations;
    using update.Lib.Extensions;

    /// <summary>
    /// Web caching tools class
    /// </summary>
    public static class HttpCachingTools
    {
        /// <summary>
        /// Md5 hash generator to generate an identity on the file on system
        /// </summary>
        private static readonly MD5 _hasher = MD5.Create();

        /// <summary>
        /// Commonly used to determine if content of a page has changed since it was last requested
        /// </summary>
        /// <param name="etagHeader">
        /// The etag header to verify for match
        /// </param>
        /// <param name="etagToMatch">
        /// The etag to match with etag header
        /// </param>
        /// <returns>
        /// True if the etags does match otherwise false
        /// </returns>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "etag")]// VS naming violation
        public static bool MatchesETag(string etagHeader, string etagToMatch)
        {
            if (string.IsNullOrEmpty(etagHeader))
            {
                return false;
            }

            // If-None-Match may list several tags separated by commas, for example "a", "b"; each
            // tag is trimmed and compared exactly, quotes included.
            var arr = etagHeader.Split(',');
            foreach (var s in arr)
            {
                if (string.Compare(s.Trim(), etagToMatch, StringComparison.Ordinal) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Commonly used to determine whether a page has been modified since it was last requested.
        /// </summary>
        /// <param name="ifModifiedSinceHeader">
        /// The if modified since header to compare
        /// </param>
        /// <param name="lastModified">
        /// last modification date and time
        /// </param>
        /// <returns>
        /// True if time has changed since last modification
        /// </returns>
        public static bool IfModifiedSince(string ifModifiedSinceHeader, DateTime lastModified)
        {
            if (string.IsNullOrEmpty(ifModifiedSinceHeader))
            {
                return false;
            }

            DateTime headerValue;
            // An unparsable date counts as modified, so the full content is sent again.
            if (!DateTime.TryParse(ifModifiedSinceHeader, out headerValue))
            {
                return true;
            }

            // Must compare to seconds resolution only
            return (lastModified - headerValue).TotalSeconds >= 1;
        }

        /// <summary>
        /// To generate an ETag from the given FileSystemInfo. ETag is combination of file name and last modified date. 
        /// ETag is used to determine the last modification of the file from auto update downloads to ensure optimal downloads.
        /// </summary>
        /// <param name="info">
        /// The file system info to create etag.
        /// </param>
        /// <returns>
        /// ETag to the specified file system.
        /// </returns>
        [NotNull]
        public static string ToETag(FileSystemInfo info)
        {
            // The "o" format keeps the full time precision, so any write changes the tag even
            // within the same second.
            var str = info.Name + info.LastWriteTimeUtc.ToString("o");
            // Access is locked because ComputeHash on a shared MD5 instance is not thread-safe.
            lock (_hasher)
            {
                // The quotes form a strong ETag as HTTP requires; MatchesETag compares them
                // literally.
                return "\"" + _hasher.ComputeHash((Encoding.UTF8.GetBytes(str))).ToHexLower() + "\"";
            }
        }

        /// <summary>
        /// Converts a file name to etag with last modified date of that file.
        /// </summary>
        /// <param name="fileName">
        /// The file name to generate etag.
        /// </param>
        /// <returns>
        /// ETag to the specified file.
        /// </returns>
        [CanBeNull]
        public static string FileNameToETag(string fileName)
        {
            var info = new FileInfo(fileName);
            if (info.Exists)
            {
                return ToETag(info);
            }

            return null;
        }
    }
}
