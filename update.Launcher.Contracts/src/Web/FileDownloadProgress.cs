using System;

namespace update.Launcher.Contracts.Web
{
    /// <summary>
    /// Describes the progress of a file download.
    /// </summary>
    public struct FileDownloadProgress : IEquatable<FileDownloadProgress>
    {
        /// <summary>
        /// Gets or sets the number of bytes transferred.
        /// </summary>
        public long BytesTransferred { get; set; }

        /// <summary>
        /// Gets or sets the total number of bytes that will be transferred.
        /// </summary>
        public long TotalBytes { get; set; }

        /// <summary>
        /// Tests two objects of this type for equality.
        /// </summary>
        public static bool operator ==(FileDownloadProgress left, FileDownloadProgress right)
        {
            // Value equality: two reports are equal only when both the transferred and the total
            // byte counts match.
            return left.Equals(right);
        }

        /// <summary>
        /// Tests two objects of this type for inequality.
        /// </summary>
        public static bool operator !=(FileDownloadProgress left, FileDownloadProgress right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Determines whether a specified instance of <see cref="T:update.Launcher.Contracts.Web.FileDownloadProgress" />
        /// is equal to another specified <see cref="T:update.Launcher.Contracts.Web.FileDownloadProgress" />.
        /// </summary>
        public bool Equals(FileDownloadProgress other)
        {
            // Both fields take part, so a report whose total changes while the transferred count
            // stays the same is not equal to the earlier one.
            return BytesTransferred == other.BytesTransferred && TotalBytes == other.TotalBytes;
        }

        /// <summary>
        /// Determines whether a specified instance of <see cref="T:update.Launcher.Contracts.Web.FileDownloadProgress" />
        /// is equal to another specified <see cref="T:update.Launcher.Contracts.Web.FileDownloadProgress" />
        /// boxed in an <see cref="object" /> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null object is never equal, and neither is a boxed value of another type.
            if (obj == null)
            {
                return false;
            }
            return obj is FileDownloadProgress && Equals((FileDownloadProgress) obj);
        }

        /// <summary>
        /// Returns the hash code of this object.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply may overflow, and unchecked lets it wrap instead of throwing in a
            // checked build.
            unchecked
            {
                // The first field is multiplied by 397 before XOR, so swapping the two counts
                // gives a different hash; with 5 and 10, (5*397)^10 is not (10*397)^5.
                return (BytesTransferred.GetHashCode() * 397) ^ TotalBytes.GetHashCode();
            }
        }
    }
}
