using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// Describes a summation of many patches.
    /// </summary>
    public struct PatchesSummation : IEquatable<PatchesSummation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PatchesSummation"/> struct.
        /// </summary>
        public PatchesSummation(int fileCount, long totalBytes)
        {
            // Clears the struct first, because a struct constructor must assign every field before
            // it sets auto-properties.
            this = new PatchesSummation();
            FileCount = fileCount;
            TotalBytes = totalBytes;
        }

        /// <summary>
        /// Gets the total number of files.
        /// </summary>
        public int FileCount { get; private set; }

        /// <summary>
        /// Gets the total number of bytes.
        /// </summary>
        public long TotalBytes { get; private set; }

        /// <summary>
        /// Sums to objects of this type.
        /// </summary>
        public static PatchesSummation operator +(PatchesSummation left, PatchesSummation right)
        {
            // Adds the parts separately with no overflow check; a file count past int.MaxValue
            // wraps to a negative number.
            return new PatchesSummation
            {
                FileCount = left.FileCount + right.FileCount,
                TotalBytes = left.TotalBytes + right.TotalBytes
            };
        }

        /// <summary>
        /// Sums this instance with another.
        /// </summary>
        public PatchesSummation Add(PatchesSummation right)
        {
            // Same as the + operator, for languages that do not support operator overloading.
            return this + right;
        }

        /// <summary>
        /// Determines whether a specified instance of <see cref="PatchesSummation"/>
        /// is equal to another specified <see cref="PatchesSummation"/>.
        /// </summary>
        public bool Equals(PatchesSummation other)
        {
            // Equal only when both the file count and the byte count match.
            return FileCount == other.FileCount && TotalBytes == other.TotalBytes;
        }

        /// <summary>
        /// Determines whether a specified instance of <see cref="PatchesSummation"/>
        /// is equal to another specified <see cref="PatchesSummation"/>
        /// boxed in an <see cref="object"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null object is never equal, and neither is a boxed value of another type.
            if (obj == null)
            {
                return false;
            }
            return obj is PatchesSummation && Equals((PatchesSummation) obj);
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
                // With 3 files and 100 bytes the hash is (3*397)^100.
                return (FileCount*397) ^ TotalBytes.GetHashCode();
            }
        }

        /// <summary>
        /// Tests two objects of this type for equality.
        /// </summary>
        public static bool operator ==(PatchesSummation left, PatchesSummation right)
        {
            // Forwards to Equals, so == and Equals always agree.
            return left.Equals(right);
        }

        /// <summary>
        /// Tests two objects of this type for inequality.
        /// </summary>
        public static bool operator !=(PatchesSummation left, PatchesSummation right)
        {
            return !left.Equals(right);
        }
    }
}
