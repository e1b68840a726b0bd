using System;
using System.Collections.Generic;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    /// <summary>
    /// Also serves as the session factory, so sessions come from here.
    /// </summary>
    public interface IConfigurationApplication : IApplication, ISessionFactory
    {
        bool IsOffline { get; }
        IConfiguration GetConfiguration(int configurationId, LanguageUid crmLanguage);

		/// <summary>
		/// Returns candidate configurations for the given role names.
		/// </summary>
		IEnumerable<IConfiguration> GetAlternativeConfigurations(
			int configurationId, ICollection<string> roleNames, LanguageUid crmLanguage);

		/// <summary>
		/// There are three ways to get a unit service: by service type, by unit class, or by a
		/// UnitType value at run time.
		/// </summary>
		TService CreateUnitService<TService>(IConfiguration config) where TService
			: IUnitService;
		IUnitService<TUnit> CreateUnitServiceByUnitType<TUnit>(IConfiguration config) where TUnit
			: UnitBase, new();
		IUnitService CreateUnitServiceByUnitType(IConfiguration config, UnitType unitType);

        /// <summary>
        /// Compares against the expected version, as its name states.
        /// </summary>
        void AssertConfigurationVersion(Version expectedVersion);
        string GetDatabaseVersion();

        /// <summary>
        /// Set the storage path for the 'normal' Dortelor.
        /// </summary>
        /// <remarks>This is only needed in order to make the 'dummy' Update
        /// configuration work which can do without any database access. Normally,
        /// the 'normal' Configuration object (and its database session) should
        /// be used.</remarks>
        /// <param name="storagePath">The directory containing the standard Update temp firm tables.</param>
        void SetStoragePath(string storagePath);

        /// <summary>
        /// Invalidates the cached state of all configurations.
        /// </summary>
        void InvalidateCache();

        /// <summary>
        /// Invalidates the cached state of a specific configuration only.
        /// </summary>
        /// <param name="configId">The ID of the configuration to invalidate</param>
        void InvalidateCache(int configId);

        /// <summary>
        /// The request-based overload, next to the all and by-ID forms.
        /// </summary>
        void InvalidateCache(InvalidateCacheRequest request);

        /// <summary>
        /// Cache entries are keyed by configuration and object name; GetFromCache reads them back.
        /// </summary>
        void AddToCache(IConfiguration config, string objectName, object cachedValue);
        object GetFromCache(IConfiguration config, string objectName);
	}
}
