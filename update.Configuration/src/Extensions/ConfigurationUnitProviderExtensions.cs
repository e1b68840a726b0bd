using update.Configuration.Contracts;
using update.Configuration.Units;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for <see cref="IConfigurationUnitProvider" />.</summary>
    public static class ConfigurationUnitProviderExtensions
    {
        /// <summary>Checks, whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider provider, string name, UnitLookupScope scope) where T : UnitBase, new()
        {
            // The scope enum is wrapped in lookup options so that a single provider overload is
            // used.
            return provider.HasUnit<T>(Units.UnitName.Create(name), new UnitLookupOptions(scope));
        }

        /// <summary>Determines whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider provider, string name, string subName, UnitLookupScope scope) where T : UnitBase, new()
        {
            return provider.HasUnit<T>(Units.UnitName.Create(name, subName), new UnitLookupOptions(scope));
        }

        /// <summary>Determines whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="scope">The scope options.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider provider, string name, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return provider.HasUnit<T>(Units.UnitName.Create(name), scope);
        }

        /// <summary>Determines whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <param name="scope">The scope options.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider provider, string name, string subName, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return provider.HasUnit<T>(Units.UnitName.Create(name, subName), scope);
        }

        /// <summary>Determines whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider provider, string name) where T : UnitBase, new()
        {
            // The default scope is the configuration hierarchy.
            return HasUnit<T>(provider, name, UnitLookupScope.ConfigurationHierarchy);
        }

        /// <summary>Determines whether a unit with a certain name exists.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="config">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <returns><see langword="true" />, if the unit exists; otherwise, <see langword="false" />.</returns>
        public static bool HasUnit<T>(this IConfigurationUnitProvider config, string name, string subName) where T : UnitBase, new()
        {
            // The default scope is the configuration hierarchy, as with the name-only overload.
            return HasUnit<T>(config, name, subName, UnitLookupScope.ConfigurationHierarchy);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="unitType">The unit type.</param>
        /// <param name="unitName">The unit name.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static UnitBase GetUnit(this IConfigurationUnitProvider provider, UnitType unitType, string unitName)
        {
            // This untyped lookup resolves through the full configuration hierarchy.
            return provider.GetUnit(Units.UnitName.Create(unitType, unitName), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="unitType">The unit type.</param>
        /// <param name="unitName">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static UnitBase GetUnit(this IConfigurationUnitProvider provider, UnitType unitType, string unitName, string subName)
        {
            return provider.GetUnit(Units.UnitName.Create(unitType, unitName, subName), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name) where T : UnitBase, new()
        {
            // Overloads without an explicit scope all use ConfigurationHierarchy.
            return provider.GetUnit<T>(Units.UnitName.Create(name), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name, UnitLookupScope scope) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(name), new UnitLookupOptions(scope));
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(name), scope);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name, string subName) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(name, subName), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name, string subName, UnitLookupScope scope) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(name, subName), new UnitLookupOptions(scope));
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="name">The unit name.</param>
        /// <param name="subName">The unit sub name.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, string name, string subName, UnitLookupOptions scope) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(name, subName), scope);
        }

        /// <summary>Retrieves a unit with a certain name from a given type.</summary>
        /// <typeparam name="T">The type of the unit.</typeparam>
        /// <param name="provider">The provider to extend.</param>
        /// <param name="unitType">The unit type.</param>
        /// <param name="name">The unit name.</param>
        /// <returns>The unit; or <see langword="null" />, if the unit cannot be found.</returns>
        public static T GetUnit<T>(this IConfigurationUnitProvider provider, UnitType unitType, string name) where T : UnitBase, new()
        {
            return provider.GetUnit<T>(Units.UnitName.Create(unitType, name), UnitLookupOptions.ConfigurationHierarchy);
        }
    }
}
