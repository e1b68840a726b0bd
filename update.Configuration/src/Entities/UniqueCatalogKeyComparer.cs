using System;
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class UniqueCatalogKeyComparer.
    /// </summary>
    internal class UniqueCatalogKeyComparer : IEqualityComparer<UniqueCatalogKey>
    {
        #region Implementation of IEqualityComparer<in UniqueCatalogKey>
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">x.</param>
        /// <param name="y">y.</param>
        /// <returns><c>true</c> if the specified objects are equal, otherwise <c>false</c>.</returns>
        public bool Equals(UniqueCatalogKey x, UniqueCatalogKey y)
        {
            // Keys match only when the tenant numbers are equal and the texts compare equal under
            // the current culture. string.Compare treats two null texts as equal and a null text
            // as unequal to any non-null one.
            return (x.TenantNo == y.TenantNo && string.Compare(x.DefaultText, y.DefaultText, StringComparison.CurrentCulture) == 0);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">obj.</param>
        /// <returns>A hash code for the specified object.</returns>
        public int GetHashCode(UniqueCatalogKey obj)
        {
            // A null text hashes by tenant alone. Otherwise the text hash is added to the tenant
            // number's hash, which is the number itself, so tenant 3 adds 3. Overflow wraps unless
            // checked arithmetic is enabled.
            return obj.DefaultText == null ? obj.TenantNo.GetHashCode() : (StringComparer.CurrentCulture.GetHashCode(obj.DefaultText) + obj.TenantNo.GetHashCode());
        }
        #endregion
    }
}
