/*
 * Wraps one field value read from a RecordSet and compares by that value. ToString and the
 * implicit string conversion give null for both null and DBNull, and the value's own text
 * otherwise.
 */
#region Usings

using System;

#endregion

namespace update.Configuration.Designer {
    public struct RecordSetFieldValue {
        #region Properties

        public object Value { get; set; }

        #endregion
        #region Overrides

        public override string ToString() {
            return DBNull.Value != Value && Value != null ? Value.ToString() : null;
        }

        #endregion
        #region Equality

        public bool Equals(RecordSetFieldValue other) {
            // Static object.Equals handles null on either side; DBNull and null differ here even
            // though both print as null.
            return Equals(other.Value, Value);
        }

        public override bool Equals(object obj) {
            if ( obj == null )
                return false;
            if ( obj.GetType() != typeof(RecordSetFieldValue) )
                return false;
            return Equals((RecordSetFieldValue)obj);
        }

        /// <summary>
        /// Null hashes to 0, matching Equals for two null values.
        /// </summary>
        public override int GetHashCode() {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public static implicit operator string(RecordSetFieldValue value) {
            return value.ToString();
        }

        public static bool operator ==(RecordSetFieldValue value1, RecordSetFieldValue value2) {
            return value1.Equals(value2);
        }

        public static bool operator !=(RecordSetFieldValue value1, RecordSetFieldValue value2) {
            return !value1.Equals(value2);
        }

        #endregion
    }
}
