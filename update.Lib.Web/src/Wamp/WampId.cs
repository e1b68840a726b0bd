/*
 * Wraps a long as a value-typed WAMP identifier with value-based equality, hashing and an
 * invariant-culture text form. It also offers a shared comparer for hashed collections.
 * Non-negative values count as valid, and Invalid (-1) marks the absence of an id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using update.Lib.Contracts;

namespace update.Lib.Web.Wamp
{
    [TypeConverter(typeof(WampIdTypeConverter))]
    public struct WampId : IEquatable<WampId>
    {
        public static readonly WampId Invalid = new WampId(-1);

        private readonly long _value;

        public WampId(long value) {
            _value = value;
        }

        public WampId(WampId id) {

            _value = id._value;
        }

        public long Value {
            get { return _value; }
        }

        public bool Equals(WampId other) {

            return _value == other._value;
        }

        public override bool Equals(object obj) {

            // A null or a boxed value of another type is never equal. Only a boxed WampId is
            // unboxed and compared by value.
            if (obj == null) {

                return false;
            }

            return ((obj is WampId) && Equals((WampId) obj));
        }

        public override int GetHashCode() {

            return _value.GetHashCode();
        }

        public static bool operator == (WampId left, WampId right) {

            return left.Equals(right);
        }

        public static bool operator !=(WampId left, WampId right) {

            return !left.Equals(right);
        }

        /// <summary>
        /// Invariant culture keeps the text stable across locales; for example, Invalid always
        /// renders as "-1" whatever the current culture's negative sign is.
        /// </summary>
        public override string ToString() {

            return _value.ToString(CultureInfo.InvariantCulture);
        }

        private static readonly IEqualityComparer<WampId> _idComparerInstance = new IdEqualityComparer();

        public static IEqualityComparer<WampId> IdComparer {
            get { return _idComparerInstance; }
        }

        [Volatile]
        public bool IsValid {
            // Zero counts as valid, while any negative value, including Invalid, does not.
            get { return _value >= 0; }
        }

        /// <summary>
        /// Compares and hashes exactly as the struct's own Equals and GetHashCode do, and is
        /// exposed through IdComparer as a single shared instance.
        /// </summary>
        private sealed class IdEqualityComparer : IEqualityComparer<WampId>
        {
             public bool Equals(WampId x, WampId y) {

                return (x._value == y._value);
            }

            public int GetHashCode(WampId obj) {

                return obj._value.GetHashCode();
            }
        }
    }
}
