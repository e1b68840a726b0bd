using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Lib
{
    /// <summary>Provides method for dealing with filter names</summary>
    /// <remarks>Use this instead of simply writing '.'+'.' to avoid name-clashes accross infoareas</remarks>
    public static class FilterName
    {
        /// <summary>Creates a new filter name</summary>
        public static string Create([NotNull] IUnitName unitName)
        {
            if(unitName == null) throw new System.ArgumentNullException("unitName");
            // A null or empty sub name gives the plain name: "Company" with "" gives "Company",
            // with "Main" it gives "Company.Main".
            return Create(unitName.UnitName, unitName.UnitSubName);
        }

        /// <summary>Creates a new filter name</summary>
        public static string Create([NotNull] string name, string subName)
        {
            if (name == null) throw new System.ArgumentNullException("name");
            // An empty name is refused because the result would start with a bare dot.
            if (name.Length == 0) throw new System.ArgumentException("Failed to create filter name! Name must not be empty.", "name");

            if (subName == null) return name;
            if (subName.Length == 0) return name; 

            return name + "." + subName;
        }

        /// <summary>Strips the unit-name from a filter name</summary>
        public static string StripInfoAreaId(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;

            // Only up to the first dot is removed: "A.B.C" gives "B.C"; a name with no dot comes
            // back as is.
            int index = name.IndexOf(".", System.StringComparison.Ordinal);
            if (index >= 0) return name.Substring(index + 1);

            return name;
        }

        /// <summary>Determines if the filter name is from the specified info-area</summary>
        public static bool IsFromInfoAreaId(string name, string infoAreaId)
        {
            // The trailing dot keeps "FI" from matching "FIX.Main"; the compare uses the current
            // culture.
            return !string.IsNullOrEmpty(name)
                // Make sure that we don't strip off a 'sub name'
                && name.StartsWith(infoAreaId + ".", System.StringComparison.CurrentCulture);
        }
    }
}
