/*
 * Value type naming a configuration unit by its type, lookup scope, name and sub name. Its text
 * and Uri forms come from UriTools.Format, and equality compares all four parts, with the names
 * compared ordinally and case-sensitively.
 */
namespace update.Configuration
{
    using System;

    using update.Configuration.Contracts;

    public struct ConfigurationUnitUriSegments : IUnitName, IEquatable<ConfigurationUnitUriSegments>
    {
        public UnitType UnitType { get; set; }

        public UnitLookupScope Scope { get; set; }

        public string UnitName { get; set; }

        public string UnitSubName { get; set; }

        /// <summary>
        /// The Uri constructor throws UriFormatException when the formatted text is not an absolute
        /// URI.
        /// </summary>
        public Uri ToUri()
        {
            return new Uri(this.ToString());
        }

        public override string ToString()
        {
            return UriTools.Format(this);
        }

        public bool Equals(ConfigurationUnitUriSegments other)
        {
            return object.Equals(other.UnitType, this.UnitType) && object.Equals(other.Scope, this.Scope) && object.Equals(other.UnitName, this.UnitName) && object.Equals(other.UnitSubName, this.UnitSubName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // An exact type check, so only a boxed value of this struct can be equal.
            if (obj.GetType() != typeof(ConfigurationUnitUriSegments))
            {
                return false;
            }
            return this.Equals((ConfigurationUnitUriSegments)obj);
        }

        public override int GetHashCode()
        {
            // Combines the hashes in field order with the multiplier 397; a null name contributes
            // 0, which matches Equals treating two null names as equal.
            return (((this.UnitType.GetHashCode() * 397) ^ this.Scope.GetHashCode()) * 397 ^ (this.UnitName != null ? this.UnitName.GetHashCode() : 0)) * 397 ^ (this.UnitSubName != null ? this.UnitSubName.GetHashCode() : 0);
        }

        public static bool operator ==(ConfigurationUnitUriSegments left, ConfigurationUnitUriSegments right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ConfigurationUnitUriSegments left, ConfigurationUnitUriSegments right)
        {
            return !left.Equals(right);
        }
    }
}
