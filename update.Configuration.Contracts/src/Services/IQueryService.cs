using System.Collections.Generic;

namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Query definitions, listed separately for quick queries.
	/// </summary>
	public interface IQueryService: IUnitService<QueryDefinition>
	{
		/// <summary>
		/// Full list, including queries that are not quick queries.
		/// </summary>
		UnitList GetUnitList(UnitLookupOptions unitLookupScope);
		UnitList GetQuickQueryUnitList(UnitLookupOptions unitLookupScope);

		///<summary>Updates the given QueryDefinition adding excludes and subtraction into the database</summary>
		///<param name="unit">query item</param>
		///<param name="targetScope">where to add this item</param>
		///<param name="sourceScope">where to find it</param>
		///<param name="alwaysInsert">insert the new unit without looking at the target scope first. This is usefull for user specific queries which will only be stored in the user hierarchy</param>
		void UpdateUnit(QueryDefinition unit, UnitLookupScope targetScope, UnitLookupScope sourceScope, bool alwaysInsert);

		/// <summary>
		/// Updates the query migration version to the given version. If no version for that entity exists, it will be created with the given one. If a version already exists, it will be updated with the given one which can result in a downgrade.
		/// </summary>
		///<param name="entityId">entity id of query</param>
		///<param name="migrationVersion">version to update to</param>
		void UpdateMigrationVersion(int entityId, int migrationVersion);
		/// <summary>
		/// Deletes only from the given scope; the unit from a higher scope then becomes visible
		/// again.
		/// </summary>
		void DeleteUnit(IUnitName unitName, UnitLookupScope scope);

		/// <summary>
		/// Skips access-right checks, the same as the analysis variant.
		/// </summary>
		IReadOnlyList<UnitListItem> GetUnitListWihtoutAccessRights(IReadOnlyList<long> entityIds);
		/// <summary>
		/// Entity-id lookup, matching the id used by UpdateMigrationVersion.
		/// </summary>
		QueryDefinition GetQueryDefinitionByEntityId(int entityId);
	}
}
