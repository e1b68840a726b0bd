using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Analysis units with list, settings, update, delete and migration-version operations.
	/// </summary>
	public interface IAnalysisService: IUnitService<Analysis>
	{
		/// <summary>
		/// Returns a lightweight list of units instead of full Analysis objects.
		/// </summary>
		UnitList GetUnitList(UnitLookupOptions scope);

		/// <summary>
		/// Gets the settings
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
		AnalysisSettings GetSettings();

		///<summary>Updates the underlying unit definition or adds it if it doesn't exist yet</summary>
		///<param name="unit">Analysis item</param>
		///<param name="scope">Where to add this item</param>
		void UpdateUnit(Analysis unit, UnitLookupScope scope);
		
		///<summary>
		/// Deletes the unit definition from the given scope. This will permanently remove the unit from
		/// it's storage, update will revert to the one higher up in the scope chain, if there is one.
		/// </summary>
		///<param name="unitName">Unit to delete</param>
		///<param name="scope">unit lookup scope, <see cref="UnitLookupScope">UnitLookupScopes.GetUnit</see></param>
		///<returns>Entity id deleted</returns>
		long DeleteUnit(IUnitName unitName, UnitLookupScope scope);

		/// <summary>
		/// Updates the analysis migration version to the given version. If no version for that entity exists, it will be created with the given one. If a version already exists, it will be updated with the given one which can result in a downgrade. 
		/// Associated analysis
		/// </summary>
		///<param name="entityId">entity id of analysis</param>
		///<param name="analysisMigrationVersion">version to update to</param>
		void UpdateMigrationVersion(int entityId, int analysisMigrationVersion);
		/// <summary>
		/// Bypasses access-right filtering, so callers must enforce any restriction themselves.
		/// </summary>
		IReadOnlyList<UnitListItem> GetUnitListWihtoutAccessRights(IReadOnlyList<long> entityIds);

		/// <summary>
		/// Looks the unit up by its numeric entity id rather than by name.
		/// </summary>
		Analysis GetAnalysisDefinitionByEntityId(int entityId);
	}
}
