using System;
using System.Reflection;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Reflection;

namespace update.Crm.Catalogs
{
    /// <summary>
    /// Provides extension methods to work with fixed catalogs
    /// </summary>
    public static class FixedCatalogTools
    {
        /// <summary>
        /// Reads all attributes of type <see cref="FixedCatalogAttribute"/> in the given <paramref name="assembly"/>
        /// and registers them in the service.
        /// </summary>
        /// <param name="verticalService">The vertical service instance.</param>
        /// <param name="assembly">The assembly.</param>
        /// <param name="vertical">The service vertical.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="verticalService"/> is <b>null</b>.</exception>
        public static void RegisterFixedCatalogs(this IVerticalService verticalService, Assembly assembly, VerticalType vertical)
        {
            if (verticalService == null) throw new ArgumentNullException("verticalService");

            // An attribute applies when either side is invalid, so VerticalType.invalid on the
            // attribute or the argument acts as a wildcard; only a mismatch between two valid
            // verticals skips the type.
            Action<FixedCatalogAttribute, Type> deleg = delegate(FixedCatalogAttribute attribute, Type type)
            {
                if (attribute.Vertical != VerticalType.invalid && vertical != VerticalType.invalid && attribute.Vertical != vertical)
                    return;

                verticalService.RegisterFixedCatalogEnumType(attribute.CatalogNo, type);
            };

            // Each attribute is matched with the type it is declared on, which becomes the enum
            // type registered under the catalog number.
            ReflectionTools.VisitAllAttributesIn(assembly, deleg);
        }

        /// <summary>
        /// Reads all attributes of type <see cref="FixedCatalogAttribute"/> in the given <paramref name="assembly"/>
        /// and unregisters them in the service.
        /// </summary>
        /// <param name="verticalService">The vertical service instance.</param>
        /// <param name="assembly">The assembly.</param>
        /// <param name="vertical">The service vertical.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="verticalService"/> is <b>null</b>.</exception>
        public static void UnregisterFixedCatalog(this IVerticalService verticalService, Assembly assembly, VerticalType vertical)
        {
            // Checked before the visit so a null service fails at once rather than inside the
            // callback.
            if (verticalService == null) throw new ArgumentNullException("verticalService");

            Action<FixedCatalogAttribute, Type> deleg = delegate(FixedCatalogAttribute attribute, Type type)
            {
                // Uses the same vertical filter as registration, so a call with the same vertical
                // removes exactly the catalogs that registration added.
                if (attribute.Vertical != VerticalType.invalid && vertical != VerticalType.invalid && attribute.Vertical != vertical)
                    return;

                // Unregistering is keyed by catalog number alone; the enum type is not needed.
                verticalService.UnregisterFixedCatalogEnumType(attribute.CatalogNo);
            };

            ReflectionTools.VisitAllAttributesIn(assembly, deleg);
        }
    }
}
