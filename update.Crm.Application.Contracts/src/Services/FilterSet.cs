/*
 * A named filter set whose items map info areas to filters and visibility. Sets sort predefined
 * ones first, then by name and id under the current culture, and equality and the == and !=
 * operators reuse that ordering.
 */
namespace update.Crm.Contracts.Services
{
    using System;
    using System.Globalization;
    using System.Linq;

    public class FilterSet : IComparable<FilterSet>, IEquatable<FilterSet>
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Predefined { get; set; }
        public bool IsDefault { get; set; }
        public bool IsReadOnly { get; set; }
        public FilterSetItem[] Items { get; set; }

        public int CompareTo(FilterSet other)
        {
            if (this.Predefined != other.Predefined)
            {
                // predefined sets first
                return this.Predefined ? -1 : 1;
            }

            // Name and Id compare culture-sensitively, so ordering can change with the current
            // culture; a null string sorts before any non-null one.
            var result = string.Compare(this.Name, other.Name, StringComparison.CurrentCulture);

            if (result != 0)
            {
                return result;
            }

            result = string.Compare(this.Id, other.Id, StringComparison.CurrentCulture);

            if (result != 0)
            {
                return result;
            }

            return 0;
        }

        public bool Equals(FilterSet other)
        {
            // Two sets are equal when Predefined, Name and Id match; Items and the default and
            // read-only flags are ignored.
            return 0 == this.CompareTo(other);
        }
        
        public override bool Equals(object obj)
        {
            var other = obj as FilterSet;

            if (other == null)
            {
                return false;
            }

            return this.Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashes only Name and Id, matching the fields equality depends on.
            return this.Name.GetHashCode() ^ this.Id.GetHashCode();
        }

        public bool IsVisible(string infoAreaId)
        {
            if (infoAreaId == null)
            {
                throw new ArgumentNullException("infoAreaId");
            }

            if (this.Items == null)
            {
                return false;
            }

            // Uses the first item for the given info area; if none matches, FirstOrDefault yields
            // false, so the set counts as hidden there. Example: items for area A with Visible
            // false then true give false.
            return this.Items.Where(item => item.InfoAreaId == infoAreaId).Select(item => item.Visible).FirstOrDefault();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} '{1}'", this.Id, this.Name);
        }

        public static bool operator ==(FilterSet left, FilterSet right)
        {
            // The static object.Equals handles null and identical references before calling the
            // overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(FilterSet left, FilterSet right)
        {
            return !Equals(left, right);
        }

        public static bool operator <(FilterSet left, FilterSet right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(FilterSet left, FilterSet right)
        {
            return left.CompareTo(right) > 0;
        }
    }
}
