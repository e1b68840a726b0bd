/*
 * Turns stored search-and-list entities into SearchAndList contract units and reports the units
 * each one depends on. A built unit carries its child lists, its attribute list and its default
 * action. Lookup by unit name tries the sub-name first: FindEntity scores, across every collection
 * in scope, the entities listed under the name prefix by postfix match and keeps the best. GetUnit
 * and HasUnit fall back to an exact name lookup when that finds nothing. BuildSearchAndList copies
 * the entity's values and fills defaults, then recurses into the entities stored under its name as
 * prefix to build Children.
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
using update.Configuration.Units;
using update.Lib.Extensions;
using SearchAndList = update.Configuration.Contracts.SearchAndList;
using MenuItem = update.Configuration.Entities.MenuItem;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(ISearchAndListService), typeof(SearchAndList), UnitType.SearchAndList)]
	internal sealed class SearchAndListService : UnitServiceBase<SearchAndList>, ISearchAndListService
	{
		/// <summary>
		/// Default action menu items are always looked up in this or the parent configuration with
		/// the default cache policy, whatever scope the caller passed to GetUnit.
		/// </summary>
		static readonly EntityLookupOptions<MenuItem> _defaultMenuItemLookupOptions = new EntityLookupOptions<MenuItem>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.Default);

		public SearchAndListService() : base(UnitType.SearchAndList) { }

		public override bool HasUnit (IUnitName unitName, UnitLookupOptions scope)
		{
			// Must agree with GetUnit: a sub-name is tried through postfix matching first, and
			// like GetUnit this falls back to the plain name, so both give the same answer for
			// the same unit name.
			return (!string.IsNullOrEmpty(unitName.UnitSubName) && FindEntity(unitName.UnitName, unitName.UnitSubName, scope) != null) || FindEntity(unitName.UnitName, scope) != null;
		}

		public override IEnumerable<IUnitUid> GetUnitUids (UnitLookupOptions lookupOptions)
		{
			var entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.SearchAndList>();
			// One uid is made from each entity's name in the caller's scope.
			return from e in Configuration.GetEntities<Entities.SearchAndList>(entityLookupOptions) select CreateUnitUid(e.Name);
		}

		public override SearchAndList GetUnit (IUnitName unitName, UnitLookupOptions scope)
		{
			// A sub-name with no postfix match scoring above zero falls back to the plain unit
			// name, so a sub-name never makes a lookup fail that the plain name would satisfy.
			if (!string.IsNullOrEmpty(unitName.UnitSubName))
			{
				SearchAndList searchAndList = BuildSearchAndList(unitName.UnitName, unitName.UnitSubName, scope);
				if (searchAndList != null)
					return searchAndList;
			}
			return BuildSearchAndList(unitName.UnitName, scope);
		}

		/// <summary>
		/// Optional names are added only when non-empty, while the three context menus are passed
		/// through as they are; the unit is expected to be a SearchAndList.
		/// </summary>
		public override IEnumerable<IUnitName> GetDependentUnits (UnitBase unit)
		{
			var unitDef = unit as SearchAndList;

			var dependentNames = new UnitNameCollection();

			dependentNames.AddDependentInfoArea(unitDef.InfoAreaId);
			if (! string.IsNullOrEmpty(unitDef.AttributeListName))
				dependentNames.AddDependentAttributeList(unitDef.AttributeListName, null);
			if (! string.IsNullOrEmpty(unitDef.DefaultActionMenuName))
				dependentNames.AddDependentMenu(unitDef.DefaultActionMenuName);
			if (! string.IsNullOrEmpty(unitDef.FieldGroupName))
				dependentNames.AddDependentFieldGroup(unitDef.FieldGroupName);
			if (! string.IsNullOrEmpty(unitDef.HeaderGroupName))
				dependentNames.AddDependentHeaderGroup(unitDef.HeaderGroupName);
			if (! string.IsNullOrEmpty(unitDef.MenuName))
				dependentNames.AddDependentMenu(unitDef.MenuName);
			if (unitDef.Children != null && unitDef.Children.Length > 0)
			{
				// Each child is recorded by name as a dependent SearchAndList unit.
				foreach (SearchAndList child in unitDef.Children)
					dependentNames.AddDependentUnit(UnitType.SearchAndList, child.Name);
			}
			dependentNames.AddDependentMenu(unitDef.BottomContextMenu);
			dependentNames.AddDependentMenu(unitDef.TopContextMenu);
			dependentNames.AddDependentMenu(unitDef.NavigationContextMenu);

			return dependentNames;
		}

		/// <summary>
		/// Exact-name lookup that returns null instead of failing when the name is absent in scope.
		/// </summary>
		private Entities.SearchAndList FindEntity (string name, UnitLookupOptions unitLookupOptions)
		{
			Entities.SearchAndList entity;
			var lookupOptions = unitLookupOptions.ToEntityLookupOptions<Entities.SearchAndList>();
			return Configuration.TryGetByName(name, lookupOptions, out entity) ? entity : null;
		}

		/// <summary>
		/// Scores every entity under the name prefix in each collection with MatchPostFix and keeps
		/// the highest. The comparison is strict and bestMatch starts at 0, so a score of 0 or less
		/// never matches, and on a tie the entity seen first wins. Example: scores 2, 5, 5 select
		/// the first 5, while scores 0 and 0 give null.
		/// </summary>
		private Entities.SearchAndList FindEntity (string name, string subName, UnitLookupOptions unitLookupOptions)
		{
			var lookupOptions = unitLookupOptions.ToEntityLookupOptions<Entities.SearchAndList>();

			Entities.SearchAndList foundEntity = null;
			int bestMatch = 0;

			// Hitta den bästa matchningen med postfixmatchning
			foreach (SearchAndListCollection collection in Configuration.GetCollections(lookupOptions).Cast<SearchAndListCollection>())
			{
				IList<Entities.SearchAndList> entities;
				if (collection.ItemsByPrefix.TryGetValue(name, out entities))
				{
					foreach (Entities.SearchAndList entity in entities)
					{
						int matchPostfix = entity.MatchPostFix(subName);
						if (matchPostfix > bestMatch)
						{
							foundEntity = entity;
							bestMatch = matchPostfix;
						}
					}
				}
			}

			return foundEntity;
		}

		/// <summary>
		/// Lazily yields the entities stored under namePrefix, skipping the one named exactly
		/// namePrefix so that a list is not its own child. A name already yielded from an earlier
		/// collection is skipped later, so the first collection's entity wins. The set is created
		/// only when the first entity is yielded.
		/// </summary>
		private IEnumerable<Entities.SearchAndList> FindChildEntities (string namePrefix, UnitLookupOptions unitLookupOptions)
		{
			var lookupOptions = unitLookupOptions.ToEntityLookupOptions<Entities.SearchAndList>();

			ISet<string> visited = null;
			IEnumerable<SearchAndListCollection> collections = Configuration.GetCollections(lookupOptions).Cast<SearchAndListCollection>();
			foreach (SearchAndListCollection collection in collections)
			{
				IList<Entities.SearchAndList> entities;
				if (collection.ItemsByPrefix.TryGetValue(namePrefix, out entities))
				{
					foreach (Entities.SearchAndList entity in entities)
					{
						if (entity.Name == namePrefix)
							continue;
						if (visited == null || !visited.Contains(entity.Name))
						{
							if (visited == null)
								visited = new HashSet<string>(StringComparer.Ordinal);
							visited.Add(entity.Name);
							yield return entity;
						}
					}
				}
			}
		}

		private SearchAndList BuildSearchAndList (string name, UnitLookupOptions unitLookupOptions)
		{
			Entities.SearchAndList entity = FindEntity(name, unitLookupOptions);
			return entity != null ? BuildSearchAndList(entity, unitLookupOptions) : null;
		}

		private SearchAndList BuildSearchAndList (string name, string subName, UnitLookupOptions unitLookupOptions)
		{
			Entities.SearchAndList entity = FindEntity(name, subName, unitLookupOptions);
			return entity != null ? BuildSearchAndList(entity, unitLookupOptions) : null;
		}

		/// <summary>
		/// DefaultAction starts as null. It is set only when the default action menu resolves to an
		/// enabled menu item that produces an action.
		/// </summary>
		private SearchAndList BuildSearchAndList (Entities.SearchAndList entity, UnitLookupOptions unitLookupOptions)
		{
			IConfiguration config = Configuration;
			var sal = new SearchAndList
			{
				Name = entity.Name,
				FieldGroupName = entity.FieldGroupName,
				HeaderGroupName = entity.HeaderGroupName,
				MenuName = entity.MenuName,
				DefaultActionMenuName = entity.DefaultActionMenuName,
				InfoAreaId = TableCache.Current.TableIdToInfoAreaId(entity.TableId),
				FilterName = entity.FilterName,
				BottomContextMenu = entity.BottomContextMenu,
				TopContextMenu = entity.TopContextMenu,
				NavigationContextMenu = entity.NavigationContextMenu,
				ViewManagerObject = entity.ViewManagerObject,
				DefaultAction = null,
				Description = entity.Description
			};
			sal.Init(config, UnitType.SearchAndList, entity);
			// A null field or header group name falls back to the info area id, so a list on info
			// area X with neither group uses X for both; an empty string is kept as it is.
			if (sal.FieldGroupName == null)
				sal.FieldGroupName = sal.InfoAreaId;
			if (sal.HeaderGroupName == null)
				sal.HeaderGroupName = sal.InfoAreaId;
			sal.AttributeListName = entity.AttributeListName;
			// The attribute list is built from the info area id resolved above.
			if (! string.IsNullOrEmpty(sal.AttributeListName))
				sal.AttributeList = AttributeListService.BuildAttributeList(config, sal.InfoAreaId, sal.AttributeListName);

			// Children are built recursively with the same lookup options, and each child in turn
			// looks for entities under its own name.
			var childEntities = FindChildEntities(entity.Name, unitLookupOptions);
			sal.Children = (from child in childEntities select BuildSearchAndList(child, unitLookupOptions)).ToArrayOrNull();

			if (!string.IsNullOrEmpty(sal.DefaultActionMenuName))
			{
				MenuItem defMenuItem;
				// The boolean result is not used; the null check below decides whether a menu item
				// was found.
				config.TryGetByName(sal.DefaultActionMenuName, _defaultMenuItemLookupOptions, out defMenuItem);
				if (defMenuItem != null)
				{
					ProcessState entityState = defMenuItem.GetEntityState(Services);
					// A disabled menu item gives no default action.
					if (entityState == ProcessState.Disabled)
						sal.DefaultAction = null;
					else
					{
						// The action is built from the menu item's action id, its process state
						// and the caller's lookup state, and it takes the menu item's name. If no
						// action is built, DefaultAction stays null.
						Contracts.Action defaultAction = ActionTools.BuildActionUnit(config, defMenuItem.ActionId, entityState, unitLookupOptions.State);
						if (defaultAction != null)
						{
							defaultAction.Name = defMenuItem.Name;
							sal.DefaultAction = defaultAction;
						}
					}
				}
			}
			return sal;
		}
	}
}
