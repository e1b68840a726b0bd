/*
 * Exposes filters, stored as query entities, as filter units. A lookup resolves the name in the
 * configuration that the scope selects, loads the entity if needed and builds a Filter whose query
 * definition QueryService fills in. Listing walks the same entities, leaves out detail entries and
 * those pending removal, and strips the info area prefix from each item. Updates and deletes run
 * through the query commands, each created on the session taken from Services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Lib.Extensions;
using update.Configuration.Units;
using update.Configuration.Lib;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Caches;
using Filter = update.Configuration.Contracts.Filter;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IFilterService), typeof(Filter), UnitType.Filter)]
    sealed class FilterService : UnitServiceBase<Filter>, IFilterService
    {
        #region Construction

        public FilterService()
            : base(UnitType.Filter)
        {
        }

        #endregion

        #region Framework service overrides

        public UnitList GetUnitList(string infoAreaId, UnitLookupOptions unitLookupScope)
        {
            return BuildFilterUnitList(infoAreaId, unitLookupScope);
        }

        /// <summary>
        /// Update requests, whether made through the generic update interface or the concrete
        /// command type, get a query update command. Delete requests get a query delete command.
        /// Any other type falls back to the base class. The cast through object is needed because
        /// C# cannot convert a concrete class straight to the type parameter T.
        /// </summary>
        public override T CreateCommand<T>()
        {
            if (typeof(T) == typeof(IUpdateUnitCommand<Filter>) ||
                typeof(T) == typeof(Commands.QueryUpdateCommand))
            {
                return (T) (object) new Commands.QueryUpdateCommand(Services.Get<IConfigurationSession>());
            }

            if (typeof(T) == typeof(IDeleteUnitCommand))
            {
                return (T) (object) new Commands.QueryDeleteCommand(Services.Get<IConfigurationSession>());
            }

            return base.CreateCommand<T>();
        }

        #endregion

        #region IFilterService Members

        /// <summary>
        /// The command runs synchronously, and the using block disposes it even when Execute
        /// throws. Casting one enum to the other carries only the numeric value across.
        /// </summary>
        public void UpdateUnit(Filter unit, UnitLookupOptions scope)
        {
            using (var command = new Commands.QueryUpdateCommand(Services.Get<IConfigurationSession>()))
            {
                command.Unit = unit;
                command.UnitLookupScope = (UnitLookupScope)scope;

                command.Execute();
            }
        }

        /// <summary>
        /// Works like UpdateUnit, but the unit is given by name rather than passed in, and the
        /// command is again disposed after Execute.
        /// </summary>
        public void DeleteUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            using (var command = new Commands.QueryDeleteCommand(Services.Get<IConfigurationSession>()))
            {
                command.UnitName = unitName;
                command.UnitLookupScope = (UnitLookupScope)scope;

                command.Execute();
            }
        }

        #endregion

        #region UnitServiceBase Members

        /// <summary>
        /// The query is lazy, so entities are read only when the caller enumerates the uids, one
        /// uid per full entity name.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            return from entity in EntityHierarchy.GetEntities<Entities.Filter>(Configuration, lookupOptions.ToEntityLookupOptions<Entities.Filter>())
                   select CreateUnitUid(entity.Name);
        }

        public override Filter GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            string subName = unitName.UnitSubName;
            string name = unitName.UnitName;

            // FilterName.Create joins name and sub name into the prefixed name that the entities
            // are stored under.
            return BuildFilter(name, subName, scope);
        }

        /// <summary>
        /// Returns null, not an empty collection, when the unit is not a Filter or has no root
        /// node.
        /// </summary>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var filter = unit as Contracts.Filter;
            if (filter == null || filter.RootNode == null)
                return null;

            var dependentUnits = new Units.UnitNameCollection();

            UnitServiceTools.AddDependentObjectsFromQueryTable(filter.RootNode, dependentUnits, Configuration);

            return dependentUnits;
        }

        #endregion

        #region Implementation helpers

        Filter BuildFilter(string name, string subName, UnitLookupOptions scope)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            return BuildFilter(FilterName.Create(name, subName), scope);
        }

        /// <summary>
        /// The entity is looked up in the configuration given by the scope's access info, not in
        /// Configuration itself. A non-concrete configuration, no configuration for the scope, or
        /// no entity of that name each yields null.
        /// </summary>
        Filter BuildFilter(string prefixedFilterName, UnitLookupOptions scope)
        {
            Configuration queryConfig = Configuration as Configuration;
            if (queryConfig == null)
                return null;

            UnitConfigurationAccessInfo ai = queryConfig.GetAccessInfo((UnitLookupScope)scope);
            if (ai.Configuration == null)
                return null;

            var entityLookupOptions = scope.ToEntityLookupOptions<Entities.Filter>();

            Entities.Filter filterEntity;
            if (!EntityHierarchy.TryGetByName(ai.Configuration, prefixedFilterName, entityLookupOptions, out filterEntity))
                return null;
            // Unloaded entities are loaded first so that the builder reads their full data.
            if (filterEntity != null && !filterEntity.IsLoaded)
                EntityTools.LoadEntity(filterEntity);

            return (filterEntity != null) ? BuildFilter(filterEntity) : null;
        }

        Filter BuildFilter(Entities.Query entity)
        {
            // A negative process id skips the state check. Otherwise an entity pending removal
            // counts as absent, the same rule the unit list applies.
            if (entity.ProcessId >= 0 && entity.GetEntityState(Services) == ProcessState.PendingForRemove)
                return null;

            var config = Configuration;
            // UnitName keeps the full stored name while Name has the info area prefix stripped.
            // The info area comes from the entity's table id through the table cache.
            var result = new Filter
                         {
                             UnitName = entity.Name,
                             Name = FilterName.StripInfoAreaId(entity.Name),
                             InfoAreaId = TableCache.Current.TableIdToInfoAreaId(entity.TableId),
                             Description = entity.Description,
                             MigrationVersion = entity.MigrationVersion
                         };

            UnitTools.Init(result, config, UnitType.Filter, entity.Id, result.InfoAreaId, result.Name, entity.ConfigId);

            QueryService.BuildQueryDefinition(this, result, entity);

            // A query without a root node gets an empty node aliased Root on the filter's own info
            // area. As a result, every filter built here has a RootNode, and GetDependentUnits
            // does not return null for it.
            if (result.RootNode == null)
            {
                result.RootNode = new QueryNode
                                  {
                                      Alias = "Root",
                                      InfoAreaId = result.InfoAreaId
                                  };
            }

            return result;
        }

        UnitList BuildFilterUnitList(string infoAreaId, UnitLookupOptions scope)
        {
            Configuration config = Configuration as Configuration;
            if (config == null)
                return null;

            UnitConfigurationAccessInfo ai = config.GetAccessInfo((UnitLookupScope)scope);
            if (ai.Configuration == null)
                return null;

            var entities = EntityHierarchy.GetEntities<Entities.Filter>(ai.Configuration, scope.ToEntityLookupOptions<Entities.Filter>());
            // An entity is kept only if the Detail bit is clear in its Options and it is not
            // pending removal.
            entities = entities.Where(entity => (entity.Options & CoLinkType.Detail) == 0 &&
                                                (entity.ProcessId < 0 || entity.GetEntityState(Services) != ProcessState.PendingForRemove));
            IEnumerable<UnitListItem> unitItems;
            // With an info area id, only names from that area remain. Ordering uses the full
            // prefixed name, and the whole chain stays deferred until BuildUnitList enumerates it.
            if (infoAreaId != null)
            {
                unitItems = entities.Where(filter => FilterName.IsFromInfoAreaId(filter.Name, infoAreaId))
                                    .OrderBy(filter => filter.Name)
                                    .Select(filter => BuildUnitListItem(config, filter));
            }
            else
            {
                unitItems = entities.OrderBy(filter => filter.Name)
                                    .Select(filter => BuildUnitListItem(config, filter));
            }

            return UnitTools.BuildUnitList(UnitType.Filter, infoAreaId, (UnitLookupScope)scope, unitItems);
        }

        static UnitListItem BuildUnitListItem(IConfiguration configuration, Entities.Query queryFilter)
        {
            var result = QueryService.BuildUnitListItem(configuration, queryFilter);
            // Stripping the prefix makes list names match the Name of units built by BuildFilter.
            result.Name = FilterName.StripInfoAreaId(result.Name);
            return result;
        }

        #endregion
    }
}
