/*
 * Exposes stored query entities as QueryDefinition units: it lists them, looks them up by name or
 * entity id, reports the units a query depends on, and updates or deletes them through commands. A
 * lookup by name resolves the entity in the accessible configuration, loads it if needed, and
 * passes it to BuildQuery(Query) and BuildQueryDefinition. BuildQueryDefinition sizes the output
 * and sort field arrays, then BuildQueryNode walks the info areas recursively from the root,
 * building aliases, filter trees and fields. One BuilderState per build carries the array write
 * positions and per-table alias counters. Listing splits ordinary queries from quick queries,
 * which only the enterprise version adds. GetDependentUnits reads the built tree back, mapping
 * aliases to info area ids to resolve field dependencies.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Tools;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Caches;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;
using update.Configuration.UnitServices.Commands;
using update.Configuration.Extensions;
using update.Lib;

#endregion

namespace update.Configuration.UnitServices
{
    /// <summary>
    /// Implementation of the IQueryService interface
    /// </summary>
    [UnitService(typeof(IQueryService), typeof(QueryDefinition), UnitType.Query)]
    sealed class QueryService : UnitServiceBase<QueryDefinition>, IQueryService
    {
        #region Construction

        public QueryService() 
            : base(UnitType.Query)
        {}

        #endregion

        #region IQueryService Members

        /// <summary>
        /// Returns a collection of queries in the given scope.
        /// </summary>
        /// <param name="unitLookupScope">The lookup options to limit the result (app, obj, in/out).</param>
        /// <returns>The collection of Queries matching the given criteria.</returns>
        public UnitList GetUnitList(UnitLookupOptions unitLookupScope)
        {
            // Ordinary queries and quick queries are merged into one name-sorted list; null is
            // returned when the configuration or its access info cannot be resolved.
            return BuildQueryUnitList(unitLookupScope);
        }

        /// <summary>
        /// Returns a collection of quick queries in the given scope.
        /// </summary>
        /// <param name="unitLookupScope">The lookup options to limit the result (app, obj, in/out).</param>
        /// <returns>The collection of Queries matching the given criteria.</returns>
        public UnitList GetQuickQueryUnitList(UnitLookupOptions unitLookupScope)
        {
            // Unlike GetUnitList, only quick queries are listed; outside the enterprise version
            // the list is built with no items.
            return BuildQuickQueryUnitList(unitLookupScope);
        }

        #endregion

        #region UnitServiceBase<QueryFilter> overrides

        /// <summary>
        /// Returns an enumeration of the UIDs of the units in the configuration specified by the lookup options.
        /// </summary>
        /// <param name="lookupOptions">The lookup options to limit the result.</param>
        /// <returns>A collection of UIDs.</returns>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            EntityLookupOptions<Query> scope = lookupOptions.ToEntityLookupOptions<Query>();
            // Entities whose process state is Deleted are dropped. Unlike BuildQueryUnitList, the
            // state is checked whatever the ProcessId, and search filters and quick or classic
            // filters are not excluded here.
            IEnumerable<string> names = EntityHierarchy.GetEntities<Query>(Configuration, scope).
                Where(e => e.GetEntityState(Services) != ProcessState.Deleted ).
                Select(e => e.Name);

            return NamesToUids(names);
        }

        /// <summary>
        /// Gets a unit by its unit UID and the configuration lookup options.
        /// </summary>
        /// <param name="unitName">The name of the unit.</param>
        /// <param name="scope">The configuration lookup options.</param>
        /// <returns>
        /// The unit specified by the unit name if it's found in the configuration; otherwise null.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="unitName"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="unitName"/> is empty or not valid.</exception>
        public override QueryDefinition GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // Resolves by name within the scope. The result is null when the configuration is not
            // a Configuration, the scope has no accessible configuration, or no query of that name
            // exists.
            return BuildQuery(unitName.UnitName, scope);
        }

        /// <summary>
        /// Returns a collection of units the given unit depends on.
        /// </summary>
        /// <param name="unit">The unit whose dependent units should be returned.</param>
        /// <returns>A collection of dependent units. The collection is empty if no unit depends on the given unit.</returns>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            QueryDefinition query = unit as QueryDefinition;

            // A unit that is not a QueryDefinition, or a query without a node tree, yields null.
            if( query == null || query.RootNode == null )
                return null;

            IConfiguration configuration = Configuration;
            // Output and sort fields carry only a node alias and a field id, so this
            // alias-to-info-area map over the whole node tree is what ties each field to its info
            // area.
            IDictionary<string, string> aliasToInfoArea = BuildInfoAreasByAliasDictionary(query.RootNode);
            UnitNameCollection units = new UnitNameCollection();

            if( query.OutputFields != null && query.OutputFields.Length > 0 )
                AddDependentOutputFields(aliasToInfoArea, query.OutputFields, units);

            // Sort fields add field dependencies the same way, by alias and field id.
            if( query.SortFields != null && query.SortFields.Length > 0 )
                AddDependentOutputFields(aliasToInfoArea, query.SortFields, units);

            // Dependencies coming from the node tree itself are added by the shared helper, using
            // the current configuration.
            UnitServiceTools.AddDependentObjectsFromQueryTable(query.RootNode, units, configuration);
            
            return units;
        }

        /// <summary>
        /// Creates a command associated with the dervied unit service.
        /// </summary>
        /// <typeparam name="T">The command's type/interface.</typeparam>
        /// <returns>The command.</returns>
        /// <exception cref="System.NotSupportedException">T is not yet supported by this unit service.</exception>
        public override T CreateCommand<T>()
        {
            // The generic update interface and the concrete command type both map to
            // QueryUpdateCommand. The cast goes through object because T is unconstrained and
            // cannot be cast to directly.
            if( typeof( T ) == typeof( IUpdateUnitCommand<QueryDefinition> ) ||
                typeof( T ) == typeof( QueryUpdateCommand ) )
            {
                return ( T )( object )new QueryUpdateCommand( Services.Get<IConfigurationSession>() );
            }
            else if( typeof( T ) == typeof( IDeleteUnitCommand ) )
            {
                return ( T )( object )new QueryDeleteCommand( Services.Get<IConfigurationSession>() );
            }

            // Any other T is handed to the base implementation.
            return base.CreateCommand<T>();
        }

        #endregion

        #region Public methods

        public void UpdateMigrationVersion(int entityId, int migrationVersion)
        {
            // Offline applications skip the write entirely, so the stored migration version stays
            // unchanged.
            if( Configuration.Application.IsOffline )
                return;
            
            // The DAO writes to the database directly. The Query entity cache is then invalidated
            // so later lookups reload the entity instead of returning the old migration version.
            QueryDao queryDao = new QueryDao();
            queryDao.UpdateMigrationVersion(entityId, migrationVersion);

            ((Configuration)Configuration).InvalidateEntityCache<Query>();
        }

        /// <summary>
        /// targetScope is where the unit is written and sourceScope where it is read from;
        /// alwaysInsert is passed to the command unchanged. The using block disposes the command
        /// even when Execute throws.
        /// </summary>
        public void UpdateUnit( QueryDefinition unit, UnitLookupScope targetScope, UnitLookupScope sourceScope, bool alwaysInsert )
        {
            // create a command and execute it
            using( QueryUpdateCommand command = new QueryUpdateCommand( Services.Get<IConfigurationSession>() ) )	
            {
                command.Unit = unit;
                command.UnitLookupScope = targetScope;
                command.SourceLookupScope = sourceScope;
                command.AlwaysInsert = alwaysInsert;
                command.Execute();
            }
        }

        /// <summary>
        /// Same pattern as UpdateUnit: the command is configured, executed and disposed, even when
        /// Execute throws.
        /// </summary>
        public void DeleteUnit(IUnitName unitName, UnitLookupScope scope)
        {
            // create a command and execute it
            using( QueryDeleteCommand command = new QueryDeleteCommand( Services.Get<IConfigurationSession>() ) )	
            {
                command.UnitName = unitName;
                command.UnitLookupScope = scope;
                command.Execute();
            }
        }

        /// <summary>
        /// returns all info about the units that where detected in the given entities
        /// </summary>
        /// <param name="entityIds">The ids of the entities that where detected.</param>
        /// <returns></returns>
        public IReadOnlyList<UnitListItem> GetUnitListWihtoutAccessRights(IReadOnlyList<long> entityIds)
        {
            // Items are read straight from the database for the given ids; unlike GetUnitList, no
            // access info, scope or option filtering is applied.
            QueryDao queryDao = new QueryDao();
            return queryDao.ReadQueriesByEntityIds(entityIds);
        }

        /// <summary>
        /// Gets a query definition containing data extracted from the database by entityID
        /// This includes all information needed to execute the query
        /// </summary>
        /// <param name="entityId">Id of the query in DB</param>
        /// <returns>A loaded query definition</returns>
        public QueryDefinition GetQueryDefinitionByEntityId(int entityId)
        {
            // A dedicated connection is opened and handed to the DAO with LazyLoad off, so the
            // related data is read while the connection is still open. BuildQuery then works on
            // the loaded entity after the connection is disposed.
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                Query query = new QueryDao() { Connection = connection, LazyLoad = false }.ReadById(entityId);
                return BuildQuery(query);
            }
        }

        #endregion

        #region Privat methods

        /// <summary>
        /// Starts the recursive alias walk with an empty map.
        /// </summary>
        private static IDictionary<string, string> BuildInfoAreasByAliasDictionary(QueryNode rootQueryNode)
        {
            return BuildInfoAreasByAliasDictionary(rootQueryNode, new Dictionary<string, string>());
        }

        private static void AddDependentOutputFields(IDictionary<string, string> aliasToInfoArea, ICollection<QueryOutputField> outputFields, UnitNameCollection units)
        {
            if( outputFields == null || outputFields.Count <= 0 )
                return;

            foreach( QueryOutputField outputField in outputFields )
            {
                string infoAreaId;

                // Fields whose alias is not in the map add no dependency.
                if( aliasToInfoArea.TryGetValue( outputField.Alias, out infoAreaId ) )
                {
                    UnitServiceTools.AddDependentField( units, infoAreaId, outputField.FieldId );
                }
            }
        }

        #endregion

        #region Builder Logic

        /// <summary>
        /// One instance spans a whole build. OutputFieldIndex and SortFieldIndex are the next free
        /// slots in the query's arrays. InfoAreaCount keeps, per table id, how many times that
        /// table has been seen beyond its first appearance, which BuildQueryNode uses to make
        /// aliases unique.
        /// </summary>
        private class BuilderState
        {
            public BuilderState()
            {
                InfoAreaCount = new Dictionary<int, int>();
            }

            public int OutputFieldIndex { get; set; }
            public int SortFieldIndex { get; set; }
            public Dictionary<int, int> InfoAreaCount { get; private set; } 
        }
        
        internal static QueryDefinition BuildQueryDefinition( UnitServiceBase unitService, QueryDefinition query, Query entity )
        {
            // A deleted entity produces null rather than a partially filled definition.
            if( entity.GetEntityState( unitService.Services ) == ProcessState.Deleted )
                return null;
                            
            query.UnitId           = entity.Id;
            query.Options          = ( QueryDefinitionOptions )entity.Options;
            query.CreationTime     = entity.CreationTime;
            query.LastWriteTime    = entity.LastWriteTime;
            query.UserName         = entity.UserName;
            query.Label = TextTools.BuildTextEntry( unitService.Configuration, entity.TextGroupId, entity.TextId );

            // Without info areas the query keeps only its header data, and OutputFields,
            // SortFields and RootNode stay unset.
            IEntityCollection<QueryInfoArea> infoAreas = entity.InfoAreas;
            if( infoAreas == null )
                return query;

            // determine count of output/sort fields and allocate corresponding arrays in definition
            int outputFieldCount = 0;
            int sortFieldCount   = 0;

            // The arrays are sized up front from totals over all info areas, because
            // BuildQueryNode fills them by position through BuilderState. For example, areas with
            // 3 and 2 fields give an OutputFields array of length 5.
            foreach( QueryInfoArea infoArea in infoAreas )
            {
                outputFieldCount += infoArea.Fields     == null ? 0 : infoArea.Fields.Count;
                sortFieldCount   += infoArea.SortFields == null ? 0 : infoArea.SortFields.Count;
            }

            query.OutputFields = new QueryOutputField[ outputFieldCount ];
            query.SortFields   = new Contracts.QuerySortField[ sortFieldCount ];

            // find root node (query node without parent) and traverse from it
            QueryInfoArea rootInfoArea = infoAreas.Where( infoArea => infoArea.ParentQueryInfoAreaId < 0 ).FirstOrDefault();

            // The root is the first info area with a negative parent id. If there is none,
            // RootNode stays null while both arrays remain allocated with no entries written.
            if( rootInfoArea != null )
            {
                BuilderState state = new BuilderState();
                query.RootNode = BuildQueryNode( query, entity, rootInfoArea, state, string.Empty );
            }

            return query;
        }

        /// <summary>
        /// Maps the entity's header data to a list item without touching its info areas; a null
        /// entity yields null.
        /// </summary>
        internal static UnitListItem BuildUnitListItem( IConfiguration configuration, Query queryFilter )
        {
            if( queryFilter == null )
                return null;

            return new UnitListItem
                       {
                           EntityId = queryFilter.Id,
                           Name = queryFilter.Name,
                           CreationTime = queryFilter.CreationTime,
                           LastWriteTime = queryFilter.LastWriteTime,
                           UserName = queryFilter.UserName,
                           Label = TextTools.BuildTextEntry( configuration, queryFilter.TextGroupId, queryFilter.TextId ),
                           Options = queryFilter.Options,
                           MigrationVersion = queryFilter.MigrationVersion
                       };
        }

        /// <summary>
        /// Builds a dictionary which maps the alias of each subtable of the given node to the corresponding infoAreaId
        /// </summary>
        /// <param name="queryNode">The query node to process</param>
        /// <param name="infoAreaIdByAlias">infoArea dictionary, filled with every call of recursive BuildInfoAreaDictionary(); 
        /// see also private method BuildInfoAreaDictionary() on FilterNode level.</param>
        /// <returns>A built dictionary with every distinct infoAreaDictionary mapped to the corresponding infoAreaId</returns>
        private static IDictionary<string, string> BuildInfoAreasByAliasDictionary( QueryNode queryNode, IDictionary<string, string> infoAreaIdByAlias )
        {
            // Only the first node with a given alias is recorded. With the unique aliases produced
            // by BuildQueryNode, each node contributes one entry.
            if( !infoAreaIdByAlias.ContainsKey( queryNode.Alias ) )
                infoAreaIdByAlias.Add( queryNode.Alias, queryNode.InfoAreaId );

            if (queryNode.Children != null && queryNode.Children.Length > 0)
            {
                foreach (QueryNode child in queryNode.Children)
                    BuildInfoAreasByAliasDictionary(child, infoAreaIdByAlias);
            }
            return infoAreaIdByAlias;
        }

        private QueryDefinition BuildQuery( string queryName, UnitLookupOptions scope )
        {
            Configuration configuration = Configuration as Configuration;
            if( configuration == null )
                return null;
            
            // The scope's value is cast straight to UnitLookupScope. The returned access info
            // supplies the configuration that is actually searched.
            UnitConfigurationAccessInfo accessInfo = configuration.GetAccessInfo( ( UnitLookupScope )scope );

            if( accessInfo.Configuration == null )
                return null;

            EntityLookupOptions<Query> lookupOptions = scope.ToEntityLookupOptions<Query>();
            Query queryFilter;

            if( !EntityHierarchy.TryGetByName( accessInfo.Configuration, queryName, lookupOptions, out queryFilter ) )
                return null;

            // An entity found in the hierarchy may not be fully loaded yet; it is loaded here so
            // its info areas, fields and filters are available to the builder.
            if( !queryFilter.IsLoaded )
                EntityTools.LoadEntity( queryFilter );

            return BuildQuery(queryFilter);
        }

        private static FilterNode BuildFilterNode( QueryInfoArea infoAreaEntity, QueryFilter filterEntity )
        {
            // The children of a filter are the other filters in the same info area whose parent id
            // equals this filter's id. The reference check keeps a filter whose parent id equals
            // its own id from becoming its own child and recursing without end.
            List<QueryFilter> subfilterEntities = infoAreaEntity.Filters.Where( filter => !Object.ReferenceEquals(filter, filterEntity ) && filter.ParentQueryFilterId == filterEntity.QueryFilterId ).ToList();

            if( subfilterEntities.Count > 0 )
            {
                // A filter with children becomes a link node that combines them with its boolean
                // operator; its own field, operator and values are not used in that case.
                return new FilterLinkNode
	                       {
		                       LinkOperator = filterEntity.BooleanOperator,
		                       Children = subfilterEntities.Select( childFilter => BuildFilterNode( infoAreaEntity, childFilter ) ).ToArray()
	                       };
            }
            
            // A filter without children becomes a leaf expression; its field ids are translated
            // through the table cache to CRM field ids.
            TableCache tableCache = TableCache.Current;
            CatalogCache catalogCache = CatalogCache.Current;

            // FunctionName takes the filter's function when set, otherwise its aggregation.
            FilterExpressionNode filterExpression = new FilterExpressionNode
                           {
                               FieldId            = tableCache.GetCrmFieldId( infoAreaEntity.TableId, filterEntity.FieldId ),
                               ComparisonOperator = filterEntity.ComparisonOperator,
                               FunctionName       = filterEntity.Function != null ? filterEntity.Function : filterEntity.Aggregation
                           };

            IEntityCollection<QueryFilterValue> values = filterEntity.Values;
            if (values != null)
            {
                // Each stored value is classified by the first matching rule: field reference,
                // catalog value, numeric value, parameter, then plain text. For example, a value
                // with field id 3 and catalog id 7 is treated only as a field reference.
                filterExpression.FilterValues = new FilterValue[values.Count];
                int index = 0;
                foreach (QueryFilterValue filterValue in values)
                {
                    // FieldId -1 marks a value that is not a field reference; only the first
                    // branch overwrites it.
                    FilterValue value = new FilterValue() {FieldId = -1};
                    if( filterValue.FieldId >= 0 ) // referenz auf andere Felder (im gleichen Ersteller)
                    {
                        value.Value = string.Empty;
                        value.FieldId = tableCache.GetCrmFieldId( infoAreaEntity.TableId, filterValue.FieldId );
                    }
                    else if( filterValue.CatalogValueId >= 0 ) // expliziter Katalogwert
                    {
                        CatalogValue filterCatalogValue = catalogCache.GetValueOrDefault( filterValue.CatalogValueId );
                        // If the catalog id is not found in the cache, the stored text value is
                        // used instead of a CRM code.
                        if( filterCatalogValue != null )
                            value.Value = filterCatalogValue.CrmCode.ToString( CultureInfo.InvariantCulture );
                        else
                            value.Value = filterValue.Value;
                    }
                    else if (filterValue.NumericValue >= 0)
                        value.Value = filterValue.NumericValue.ToString(CultureInfo.InvariantCulture);
                    else if( filterValue.IsParameter ) // variables Filter -> Parameterposition
                        value.Value = "$parValue";
                    else // normales Filter -> Wert als String
                        value.Value = string.IsNullOrEmpty( filterValue.Value ) ? string.Empty : filterValue.Value.Trim();

                    filterExpression.FilterValues[index++] = value;
                }
            }

            return filterExpression;
        }

        /// <summary>
        /// Only Filters[0] is the root of the filter tree; the other filters are reached only as
        /// its descendants through their parent ids.
        /// </summary>
        private static FilterNode BuildFilterNode( QueryInfoArea infoAreaDef )
        {
            if( infoAreaDef.Filters != null && infoAreaDef.Filters.Count > 0 )
                return BuildFilterNode( infoAreaDef, infoAreaDef.Filters[ 0 ] );

            return null;
        }

        private static QueryNode BuildQueryNode( QueryDefinition query, Query queryEntity, QueryInfoArea infoArea, BuilderState state, string aliasPrefix )
        {
            TableCache tableCache = TableCache.Current;
            int tableId = infoArea.TableId;
            string infoAreaId = tableCache.TableIdToInfoAreaId( tableId );
            
            QueryNode node = new QueryNode {InfoAreaId = infoAreaId};
            // The alias is the parent's alias followed by this info area id, so aliases spell out
            // the path from the root.
            node.Alias = aliasPrefix + node.InfoAreaId;

            // The counter is per table id across the whole tree. The first node of a table gets no
            // suffix, and later ones get 1, 2 and so on: a second node of table id T with info
            // area X under parent P becomes P + X + "1".
            if (!state.InfoAreaCount.ContainsKey(tableId))
                state.InfoAreaCount.Add(tableId, 0);
            else
                node.Alias += ++state.InfoAreaCount[tableId];

            // copy instructions how to link with parent info area
            node.LinkType = infoArea.LinkType;
            
            // An optional info area gets OPTIONAL appended to its link type, unless the type
            // already contains "optional" in any case or starts with "plus". A null link type is
            // left unchanged; for example, "X" becomes "XOPTIONAL".
            if (infoArea.IsOptional && infoArea.LinkType != null && infoArea.LinkType.IndexOf("optional", StringComparison.OrdinalIgnoreCase) < 0 && infoArea.LinkType.IndexOf("plus", StringComparison.OrdinalIgnoreCase) != 0)
            {
                node.LinkType += "OPTIONAL";
            }
            // LinkPath is the parent's alias, which is empty for the root.
            node.LinkPath = aliasPrefix;
            // build filter
            node.Filter = BuildFilterNode(infoArea);
            node.LinkId = infoArea.LinkId;
            // A MaxRows of 0 is stored as -1; any other value is copied unchanged.
            node.MaxRows = infoArea.MaxRows == 0 ? -1 : infoArea.MaxRows;
            // copy output/sort fields IDs
            IEntityCollection<QueryField> fields    = infoArea.Fields;
            IEntityCollection<Entities.QuerySortField> sortFields = infoArea.SortFields;
            if (fields != null)
            {
                foreach (QueryField field in fields)
                {
                    QueryOutputField outputField = new QueryOutputField
                                                       {
                                                           FieldId = tableCache.GetCrmFieldId( infoArea.TableId, field.FieldId ),
                                                           Alias   = node.Alias,
                                                           Flags   = field.Flags
                                                       };

                    // Fields are written at the shared position in depth-first order, so each
                    // node's fields come before those of its children; the array was sized for
                    // this in BuildQueryDefinition.
                    query.OutputFields[ state.OutputFieldIndex++ ] = outputField;
                }
            }
            if (sortFields != null)
            {
                foreach( Entities.QuerySortField field in sortFields )
                {
                    Contracts.QuerySortField sortField = new Contracts.QuerySortField
                                                   {
                                                       FieldId   = tableCache.GetCrmFieldId( infoArea.TableId, field.FieldId ),
                                                       Alias     = node.Alias
                                                   };

                    // Only a stored sort order of 1 means descending; every other value, including
                    // 0, sorts ascending.
                    switch( field.SortOrder )
                    {
                        // descending... only if the export hasnt propagated Sale2Crm Primitive.SortType.None
                        case 1:  
                            sortField.SortOrder = QuerySortOrder.Descending;
                            break;
                        default: 
                            sortField.SortOrder = QuerySortOrder.Ascending;
                            break;
                    }

                    query.SortFields[ state.SortFieldIndex++ ] = sortField;
                }
            }

            // determine subtables
            IEntityCollection<QueryInfoArea> infoAreas = queryEntity.InfoAreas;
            // Children are counted first to size the array and then filled in the same order by
            // the same condition, so the count and the writes always agree. The reference check
            // keeps an info area whose parent id equals its own id from becoming its own child.
            int subTableCount = infoAreas.Count( (subTable) => !ReferenceEquals(subTable, infoArea) && subTable.ParentQueryInfoAreaId == infoArea.QueryInfoAreaId );
            if(subTableCount > 0)
            {
                // copy subtable list
                node.Children = new QueryNode[subTableCount];
                // The counter is reused as the write position for the children array.
                subTableCount = 0;

                foreach (QueryInfoArea subInfoArea in infoAreas)
                {
                    if( !ReferenceEquals( subInfoArea, infoArea )  && subInfoArea.ParentQueryInfoAreaId == infoArea.QueryInfoAreaId )
                        node.Children[ subTableCount++ ] = BuildQueryNode( query, queryEntity, subInfoArea, state, node.Alias );
                }
            }

            return node;
        }

        private QueryDefinition BuildQuery( Query entity )
        {
            // This early deleted check applies only when ProcessId is non-negative;
            // BuildQueryDefinition checks the state again without that condition.
            if (entity.ProcessId >= 0 && entity.GetEntityState(Services) == ProcessState.Deleted)
                return null;

            QueryDefinition query = new QueryDefinition
                                        {
                                            Name         = entity.Name,
                                            Description  = entity.Description,
                                            MigrationVersion = entity.MigrationVersion
                                        };
            // The shared unit fields are initialised before BuildQueryDefinition adds the
            // query-specific data.
            UnitTools.Init( query, Configuration, UnitType.Query, entity);
            return BuildQueryDefinition( this, query, entity );
        }

        private UnitList BuildQueryUnitList(UnitLookupOptions scope)
        {
            Configuration configuration = Configuration as Configuration;
            if( configuration == null )
                return null;
            
            UnitConfigurationAccessInfo accessInfo = configuration.GetAccessInfo( ( UnitLookupScope )scope );
            if( accessInfo == null || accessInfo.Configuration == null )
                return null;

            // Entities are read through the configuration cache within the scope returned by the
            // access info.
            EntityLookupOptions<Query> entityScope = new EntityLookupOptions<Query>( accessInfo.Scope, CachePolicy.ConfigurationCache );

            // Search filters and every entity flagged for the classic or quick filter list are
            // excluded. The deleted state is only checked for entities with a non-negative
            // ProcessId.
            IOrderedEnumerable<Query> queries = EntityHierarchy.GetEntities<Query>(accessInfo.Configuration, entityScope)
                .Where(entity => (entity.Options & (int)QueryDefinitionOptions.SearchFilter) == 0 && // ignore search filters
                (entity.Options & (int)(QueryDefinitionOptions.DisplayInClassicFilterList | QueryDefinitionOptions.DisplayInQuickFilterList)) == 0  && //ignore quick filter
                (entity.ProcessId < 0 || !(entity.GetEntityState(Services) == ProcessState.Deleted))).OrderBy(entity => entity.Name);

            // Entities flagged for the filter lists come back only through GetQuickQueries, which
            // picks them by scope. The combined sequence is sorted by name again after Concat.
            IOrderedEnumerable<Query> quickQueries = GetQuickQueries(accessInfo.Configuration, entityScope, (UnitLookupScope)scope);
            if (quickQueries != null)
                queries = queries.Concat(quickQueries).OrderBy(x => x.Name);

            IEnumerable<UnitListItem> unitListItems = queries.Select((query) => BuildUnitListItem(configuration, query));
            return UnitTools.BuildUnitList( UnitType.Query, null, (UnitLookupScope)scope, unitListItems );
        }

        private UnitList BuildQuickQueryUnitList(UnitLookupOptions scope)
        {
            Configuration configuration = Configuration as Configuration;
            if (configuration == null)
                return null;

            UnitConfigurationAccessInfo accessInfo = configuration.GetAccessInfo((UnitLookupScope)scope);
            if (accessInfo == null || accessInfo.Configuration == null)
				return null;

            var entityScope = new EntityLookupOptions<Query>(accessInfo.Scope, CachePolicy.ConfigurationCache);
            IOrderedEnumerable<Query> queries = GetQuickQueries(accessInfo.Configuration, entityScope, (UnitLookupScope)scope);
            // Outside the enterprise version GetQuickQueries returns null, and the list is built
            // with null items.
            if (queries == null)
                return UnitTools.BuildUnitList(UnitType.Query, null, (UnitLookupScope)scope, null);

            IEnumerable<UnitListItem> unitListItems = queries.Select((query) => BuildUnitListItem(configuration, query));
            return UnitTools.BuildUnitList(UnitType.Query, null, (UnitLookupScope)scope, unitListItems);
        }

        private static IOrderedEnumerable<Query> GetQuickQueries(IConfiguration configuration, EntityLookupOptions<Query> entityScope, UnitLookupScope scope)
        {
            IEnumerable<Query> queryEntities = EntityHierarchy.GetEntities<Query>(configuration, entityScope);
            IOrderedEnumerable<Query> queries = null;
            // Enterprise only. Object scope selects entities with the classic filter list flag,
            // and any other scope selects the quick filter list flag. For example, an entity
            // flagged only for the quick filter list is returned for every scope except Object.
            // Otherwise null is returned.
            if (update.Lib.ComponentModel.Application.IsEnterpriseVersion)
                queries = queryEntities.Where((entity) => ((entity.Options & (int)(scope == UnitLookupScope.Object ? QueryDefinitionOptions.DisplayInClassicFilterList : QueryDefinitionOptions.DisplayInQuickFilterList)) != 0)).OrderBy(entity => entity.Name);
            return queries;
        }
        #endregion
    }
}
