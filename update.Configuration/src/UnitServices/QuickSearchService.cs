/*
 * Builds quick-search units from the stored quick-search entity and reports the fields and texts
 * they depend on. GetUnit resolves the entity by name and hands it to the entity-based
 * BuildQuickSearch, which turns each stored entry into a QuickSearchEntry. Each entry gets a menu
 * action resolved through the configuration hierarchy, and entries whose own state, menu item or
 * built action is marked Delete are dropped. GetDependentUnits reuses GetUnit when it is given
 * only a unit name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Services;
using update.Configuration.Units;
using update.Lib;
using update.Lib.Extensions;
using QuickSearch = update.Configuration.Contracts.QuickSearch;
using QuickSearchEntry = update.Configuration.Contracts.QuickSearchEntry;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IQuickSearchService), typeof(QuickSearch), UnitType.QuickSearch)]
	internal sealed class QuickSearchService : UnitServiceBase<QuickSearch>, IQuickSearchService
	{
		public QuickSearchService()
			: base(UnitType.QuickSearch)
		{
		}

		/// <summary>
		/// Yields at most one uid, taken from the first quick-search entity found in the requested
		/// scope.
		/// </summary>
		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			var options = lookupOptions.ToEntityLookupOptions<Entities.QuickSearch>();
			var quickSearch = EntityHierarchy.GetEntities<Entities.QuickSearch>(this.Configuration, options).FirstOrDefault();
			if (quickSearch != null)
			{
				yield return this.CreateUnitUid(quickSearch.Name);
			}
		}

		public override QuickSearch GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return this.BuildQuickSearch(unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// A bare unit name is resolved against the whole configuration hierarchy; null is
			// returned when nothing is found, an empty collection when the quick search has no
			// entries.
			var quickSearch = unit as QuickSearch ?? GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
			if (quickSearch == null)
			{
				return null;
			}
			UnitNameCollection result = new UnitNameCollection();
			if (quickSearch.Entries != null)
			{
				IConfiguration config = this.Configuration;
				// Get dependants from the entries
				foreach (QuickSearchEntry entry in quickSearch.Entries)
				{
					UnitServiceTools.AddDependentField(result, entry.InfoAreaId, entry.FieldId);
					UnitServiceTools.AddDependentText(config, result, entry.Label);
				}
			}
			return result;
		}

		/// <summary>
		/// Menu items for entry actions are looked up in this or a parent configuration, through
		/// the cache, whatever scope the caller asked for.
		/// </summary>
		static readonly EntityLookupOptions<Entities.MenuItem> _defaultMenuItemLookupOptions =
			new EntityLookupOptions<Entities.MenuItem>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.UseCache);

		private QuickSearch BuildQuickSearch(string name, UnitLookupOptions scope)
		{
			// A null name falls back to the fixed unit name "QuickSearch".
			name = name ?? "QuickSearch";
			var options = scope.ToEntityLookupOptions<Entities.QuickSearch>();
			var config = Configuration;
			Entities.QuickSearch searchEntity;
			if (!EntityHierarchy.TryGetByName(config, name, options, out searchEntity))
			{
				return null;
			}
			return this.BuildQuickSearch(searchEntity);
		}

		private QuickSearch BuildQuickSearch(Entities.QuickSearch entity)
		{
			var config = this.Configuration;
			var unit = new QuickSearch();
			var caller = this.Services;
			unit.Init(config, UnitType.QuickSearch, entity);
			// With no entries, Entries keeps whatever Init set.
			if (entity.Entries != null && entity.Entries.Count > 0)
			{
				var dataItems = new List<QuickSearchEntry>(entity.Entries.Count);
				TableCache tableCache = TableCache.Current;
				foreach (var item in entity.Entries)
				{
					ProcessState state = item.GetEntityState(caller);
					if (state == ProcessState.Delete) continue;
					QuickSearchEntry qse = new QuickSearchEntry
					{
						InfoAreaId = tableCache.TableIdToInfoAreaId(item.TableId),
						FieldId = tableCache.GetCrmFieldId(item.TableId, item.FieldId),
						Label = TextTools.BuildTextEntry(config, item.TextGroupId, item.TextId),
						Flags = item.Flags,
						MenuName = item.MenuName,
					};
					string actionName = qse.MenuName;

					// Only newly added entries without their own menu name get a default action:
					// the "QuickSearchAction" configuration value, or "ID_NET_QUICKSEARCH" when
					// that is empty.
					if (String.IsNullOrEmpty(actionName) && state == ProcessState.Add)
					{
						actionName = ((IWebConfigurationValueService)config)["QuickSearchAction"];
						if (String.IsNullOrEmpty(actionName))
						{
							actionName = "ID_NET_QUICKSEARCH";
						}
					}
					if (!String.IsNullOrEmpty(actionName))
					{
						Entities.MenuItem action;
						EntityHierarchy.TryGetByName(config, actionName, _defaultMenuItemLookupOptions, out action);
						// If no menu item matches, the entry is kept with no action.
						if (action != null)
						{
							ProcessState actionState = action.GetEntityState(caller);
							if (actionState == ProcessState.Delete)
							{
								continue;
							}
							// The entry's state is merged into the menu item's state before the
							// action unit is built, so the action reflects changes to either one.
							actionState = ProcessTools.Or(actionState, state);
							qse.Action = ActionTools.BuildActionUnit(config, action.ActionId, actionState, ProcessState.Update);
							if (qse.Action != null && qse.Action.State == ProcessState.Delete)
							{
								continue;
							}
						}
					}
					dataItems.Add(qse);
				}
				unit.Entries = update.Lib.Extensions.EnumerableExtensions.ToArrayOrNull(dataItems);
			}
			return unit;
		}
	}
}
