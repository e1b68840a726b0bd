using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Parent and FindParent return other configurations in the same chain.
	/// </summary>
	public interface IConfiguration : IWebConfigurationValueService, IConfigurationInfo, IConfigAndVerticalId
	{
		IConfigurationApplication Application { get; }

		/// <summary>
		/// Flag indicates whether or not this configuration is read-only.
		/// For details please refer to the general update 8 documentation regarding
		/// read-only configurations.
		/// </summary>
		bool IsReadOnly { get; }

		IConfiguration Parent { get; }

		IConfigAndVerticalIdHierarchy Hierarchy { get; }

		/// <summary>
		/// OfflineConfiguration is paired with OfflineConfigurationId.
		/// </summary>
		int OfflineConfigurationId { get; }
		IConfiguration OfflineConfiguration { get; }

		int Vertical { get; }

		int LanguageId { get; }

		LanguageUid Language { get; }

		bool IsDummyConfiguration { get; }
		bool IsSelfAdminConfiguration { get; }
		bool IsSelfAdminDevConfiguration { get; }

		/// <summary>
		/// Gets the database schema labels.
		/// </summary>
		IDatabaseSchemaLabels DatabaseSchemaLabels { get; }

		/// <summary>
		/// The only settable member here, so it can change after the configuration is created.
		/// </summary>
		UnitRichnessType UnitRichness { get; set; }

		/// <summary>
		/// Check HasParent before using Parent, which may have no value at the root.
		/// </summary>
		bool HasParent();
        void Refresh(RefreshOptions options = RefreshOptions.ClearCache);
        /// <summary>
        /// This overload refreshes only the given unit type.
        /// </summary>
        void Refresh(UnitType unitType, RefreshOptions options = RefreshOptions.ClearCache);

        /// <summary>
        /// Returns the paths it wrote; includeParentConfigurations also writes the parent chain.
        /// </summary>
        IList<string> WriteToXmlFiles(string directoryPath, bool includeParentConfigurations, bool compressFiles);

        /// <summary>
        /// Creates a 'base' configuration, based on this one. A base configuration is one that does not contain
        /// any modifications but 'dummy forms' and their predecessors. This is needed by Update 8.0 processes.
        /// </summary>
        /// <returns>A configuration that represents the base configuration of this one.</returns>
        IConfiguration CreateBaseConfiguration();

		/// <summary>
		/// Looks up a configuration by ID among the parents.
		/// </summary>
		IConfiguration FindParent(int configId);
    }
}
