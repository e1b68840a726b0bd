using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Formats {
    /// <summary>
    /// Strongly typed structure holding the segments of an Url pointing to a <see cref="IFormat"/>.
    /// </summary>
    public struct FormatUriSegments : System.IEquatable<FormatUriSegments> {
        /// <summary>
        /// Gets or sets the format type (broadcast, menu etc.).
        /// </summary>
        /// <value>Always valid.</value>
        public FormatType FormatType { get; set; }

        /// <summary>
        /// Gets or sets the internal record id of the format record.
        /// </summary>
        /// <value>Zero, if no record is referenced; invalid, if the internal record id is unknown (e.g. if
        /// it is a new format for the client); otherwise a valid internal record id.</value>
        public RecordId RecordId { get; set; }

        /// <summary>
        /// Determines whether the current object is equal to the specified object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c>, if the current object is equal to the <paramref name="other"/> parameter; otherwise <c>false</c>.
        /// </returns>
        public bool Equals(FormatUriSegments other) {
            // Two instances are equal only when both FormatType and RecordId are equal.
            // object.Equals boxes the format type.
            return object.Equals(other.FormatType, this.FormatType) && other.RecordId.Equals(this.RecordId);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals", Justification = "Handled by comparer infrastructure.")]
        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }

            // The exact type check makes a boxed value of any other type compare unequal.
            if(obj.GetType() != typeof(FormatUriSegments)) {
                return false;
            }

            return this.Equals((FormatUriSegments)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode() {
            // 397 spreads the format hash before the XOR; overflow wraps in the default unchecked
            // context. Example: a type hash of 2 and a record hash of 5 give 2*397 = 794, and 794
            // ^ 5 = 799.
            return (this.FormatType.GetHashCode() * 397) ^ this.RecordId.GetHashCode();
        }

        /// <summary>
        /// Checks for equality of the first and the second object.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True, if objects are equal, otherwise false.</returns>
        public static bool operator ==(FormatUriSegments left, FormatUriSegments right) {
            // Both operators delegate to Equals, so ==, != and Equals always agree.
            return left.Equals(right);
        }

        /// <summary>
        /// Checks for inequality of the first and the second object.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True, if both object are inequal, otherwise false.</returns>
        public static bool operator !=(FormatUriSegments left, FormatUriSegments right) {
            return !left.Equals(right);
        }
    }
}
