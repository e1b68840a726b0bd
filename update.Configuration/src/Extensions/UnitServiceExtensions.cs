/*
 * Convenience overloads for unit services that turn a name, an optional sub-name and a scope into
 * the UnitName and UnitLookupOptions the service methods take. Each overload forwards, often
 * through another overload here, to GetUnit, HasUnit, GetUnitUids or GetUnits on the service. The
 * name-only and name-plus-sub-name overloads search UnitLookupOptions.ConfigurationHierarchy.
 */
#region Using Directives

using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Configuration.Units;

#endregion

namespace update.Configuration.Extensions
{
    public static class UnitServiceExtensions
    {
        public static IEnumerable<IUnitUid> GetUnitUids(this IUnitService service, UnitLookupScope scope)
        {
            return service.GetUnitUids(new UnitLookupOptions(scope));
        }

        /// <summary>
        /// The (string) cast picks the overload with a sub-name, which then applies the
        /// ConfigurationHierarchy default.
        /// </summary>
        public static T GetUnit<T>(this IUnitService<T> service, string name) where T : UnitBase, new()
        {
            return service.GetUnit(name, (string)null);
        }

        public static T GetUnit<T>(this IUnitService<T> service, string name, UnitLookupScope scope) where T : UnitBase, new()
        {
            // The null is the sub-name, so this call resolves to the name, sub-name and scope
            // overload below.
            return service.GetUnit(name, null, scope);
        }

        public static T GetUnit<T>(this IUnitService<T> service, string name, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return service.GetUnit(name, null, scope);
        }

        /// <summary>
        /// Unlike the string overloads, this passes the IUnitName on unchanged and wraps only the
        /// scope.
        /// </summary>
        public static T GetUnit<T>(this IUnitService<T> service, IUnitName name, UnitLookupScope scope) where T : UnitBase, new()
        {
            return service.GetUnit(name, new UnitLookupOptions(scope));
        }
        
        public static T GetUnit<T>(this IUnitService<T> service, string name, string subName) where T : UnitBase, new()
        {
            // UnitName.Create combines the service's own UnitType with name and subName, so the
            // requested unit type always matches the service.
            return service.GetUnit(UnitName.Create(service.UnitType, name, subName), UnitLookupOptions.ConfigurationHierarchy);
        }

        public static T GetUnit<T>(this IUnitService<T> service, string name, string subName, UnitLookupScope scope) where T : UnitBase, new()
        {
            return service.GetUnit(UnitName.Create(service.UnitType, name, subName), new UnitLookupOptions(scope));
        }

        public static T GetUnit<T>(this IUnitService<T> service, string name, string subName, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return service.GetUnit(UnitName.Create(service.UnitType, name, subName), scope);
        }

        public static bool HasUnit(this IUnitService service, string name)
        {
            // Follows the same chain as GetUnit: a null sub-name first, then the
            // ConfigurationHierarchy default.
            return service.HasUnit(name, (string)null);
        }

        public static bool HasUnit(this IUnitService service, string name, string subName)
        {
            return service.HasUnit(UnitName.Create(service.UnitType, name, subName), UnitLookupOptions.ConfigurationHierarchy);
        }

        public static bool HasUnit(this IUnitService service, string name, UnitLookupScope scope)
        {
            return service.HasUnit(name, null, scope);
        }

        public static bool HasUnit(this IUnitService service, string name, string subName, UnitLookupScope scope)
        {
            return service.HasUnit(UnitName.Create(service.UnitType, name, subName), new UnitLookupOptions(scope));
        }

        public static IEnumerable<T> GetUnits<T>(this IUnitService<T> services, UnitLookupScope scope) where T : UnitBase, new()
        {
            return services.GetUnits(new UnitLookupOptions(scope));
        }
    }
}
