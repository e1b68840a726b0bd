/*
 * Serves Expand units by finding an Expand entity by name with EntityHierarchy and mapping it into
 * the contract Expand. The caller's UnitLookupOptions are converted to entity lookup options for
 * each search. The mapping translates table ids to info area ids through TableCache.Current and
 * swaps catalog-backed condition values for their CRM code through CatalogCache.Current. It also
 * loads a named attribute list via AttributeListService. GetDependentUnits reads the mapped unit
 * back to list the menus, groups, caption, info area, attribute list and alternate expands it
 * refers to. The name lookups cast the IConfiguration to the internal Configuration class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Units;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using Expand = update.Configuration.Contracts.Expand;

namespace update.Configuration.UnitServices
{
    [UnitService( typeof(IExpandService), typeof(Expand), UnitType.Expand )]
    internal sealed class ExpandService : UnitServiceBase<Expand>, IExpandService
    {
        #region ## constructor summary("Constructor") ##

        public ExpandService()
            : base( UnitType.Expand )
        {
        } // constructor

        #endregion

        #region ## public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions) ##

        public override IEnumerable<IUnitUid> GetUnitUids( UnitLookupOptions lookupOptions )
        {
            // Lists the names of the Expand entities found under the given options and turns them
            // into uids, without mapping the entities into units.
            var entities = EntityHierarchy.GetEntities< Entities.Expand >( Configuration, lookupOptions.ToEntityLookupOptions< Entities.Expand >() );

            return NamesToUids( entities.Select( e => e.Name ) );
        } // GetUnitUids

        #endregion

        #region ## public override bool HasUnit(IUnitName unitName, UnitLookupOptions scope) ##

        public override bool HasUnit( IUnitName unitName, UnitLookupOptions scope  )
        {
            // Answers by a lookup alone, without building the Expand.
            return HasExpand( Configuration, unitName.UnitName, scope );
        } // HasUnit

        #endregion

        #region ## public override Expand GetUnit(IUnitName unitName, UnitLookupOptions scope) ##

        public override Expand GetUnit( IUnitName unitName, UnitLookupOptions scope )
        {
            // Null when no entity with this name is found in the requested scope.
            return BuildExpand( Configuration, unitName.UnitName, scope );
        } // GetUnit

        #endregion

        #region ## public string GetMenuDefaultAction([NotNull] string name, UnitLookupOptions scope) ##

        /// <summary>
        /// Returns only the entity's DefaultActionMenuName, skipping the full mapping in
        /// BuildExpand. Returns null when the name is not found.
        /// </summary>
        public string GetMenuDefaultAction( [NotNull] string name, UnitLookupOptions scope )
        {
            return BuildDefaultAction( Configuration, name, scope );
        } // GetMenuDefaultAction

        #endregion
        #region ## public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit) ##

        public override IEnumerable<IUnitName> GetDependentUnits( UnitBase unit )
        {
            // A unit that is already an Expand is used as is. Anything else is looked up by its
            // name across the configuration hierarchy.
            var expand = unit as Expand ?? GetUnit( unit, UnitLookupOptions.ConfigurationHierarchy );

            if ( expand == null )
            {
                // Returns null, not an empty collection, when the expand cannot be resolved.
                return null;
            } // if

            var dependentUnits = new UnitNameCollection();

            UnitServiceTools.AddDependentInfoArea( dependentUnits, expand.InfoAreaId );
            UnitServiceTools.AddDependentMenu( dependentUnits, expand.MenuName );
            UnitServiceTools.AddDependentHeaderGroup( dependentUnits, expand.HeaderGroupName );
            UnitServiceTools.AddDependentFieldGroup( dependentUnits, expand.FieldGroupName );
            UnitServiceTools.AddDependentTableCaption( dependentUnits, expand.TableCaptionName );
            // MenuName comes from the entity's DefaultMenuName and DefaultMenuAction from its
            // DefaultActionMenuName, so both are added as separate menu dependencies alongside the
            // three context menus.
            UnitServiceTools.AddDependentMenu( dependentUnits, expand.DefaultMenuAction );
            UnitServiceTools.AddDependentMenu( dependentUnits, expand.BottomContextMenu );
            UnitServiceTools.AddDependentMenu( dependentUnits, expand.TopContextMenu );
            UnitServiceTools.AddDependentMenu( dependentUnits, expand.NavigationContextMenu );

            // The attribute list is added together with InfoAreaId, and skipped when no name is
            // set.
            if ( !String.IsNullOrEmpty( expand.AttributeListName ) )
            {
                UnitServiceTools.AddDependentAttributeList( dependentUnits, expand.AttributeListName, expand.InfoAreaId );
            } // if

            if ( expand.Conditions != null )
            {
                // Each condition names an alternate Expand, which becomes a dependency of type
                // Expand.
                foreach ( var condition in expand.Conditions )
                {
                    UnitServiceTools.AddDependentUnit( dependentUnits, UnitType.Expand, condition.AlternateName );
                } // foreach
            } // if

            return dependentUnits;
        } // GetDependentUnits


        #endregion

        #region ## private static Expand BuildExpand(IConfiguration config, string expandName, UnitLookupOptions scope) ##

        private static Expand BuildExpand( IConfiguration config, string expandName, UnitLookupOptions scope )
        {
            // Direct cast: an IConfiguration that is not the internal Configuration class throws
            // InvalidCastException here.
            var internalConfig = (Configuration)config;

            update.Configuration.Entities.Expand expand;
            
            // The public scope is converted to entity lookup options before searching. A miss
            // returns null rather than throwing.
            if ( !EntityHierarchy.TryGetByName< Entities.Expand >( internalConfig, expandName, scope.ToEntityLookupOptions< Entities.Expand >(), out expand ) )
            {
                return null;
            } // if

            return BuildExpand( internalConfig, expand );
        } // BuildExpand

        #endregion

        #region ## private static string BuildDefaultAction( IConfiguration config, string expandName, UnitLookupOptions scope ) ##

        private static string BuildDefaultAction( IConfiguration config, string expandName, UnitLookupOptions scope )
        {
            Entities.Expand expand;

            if ( !EntityHierarchy.TryGetByName< Entities.Expand >( (Configuration)config, expandName, scope.ToEntityLookupOptions< Entities.Expand >(), out expand ) )
            {
                return null;
            } // if

            return expand.DefaultActionMenuName;
        } // BuildDefaultAction

        #endregion

        #region ## private static bool HasExpand(IConfiguration config, string name, UnitLookupOptions scope) ##

        private static bool HasExpand( IConfiguration config, [NotNull] string name, UnitLookupOptions scope )
        {
            // Unlike GetUnit, HasExpand rejects a null name or configuration with
            // ArgumentNullException before the lookup.
            if ( name == null )
            {
                throw new ArgumentNullException( "name" );
            } // if

            if ( config == null )
            {
                throw new ArgumentNullException( "config" );
            } // if

            Entities.Expand entity;

            return EntityHierarchy.TryGetByName< Entities.Expand >( (Configuration)config, name, scope.ToEntityLookupOptions< Entities.Expand>(), out entity );
        } // HasExpand

        #endregion
        #region ## private static Expand BuildExpand(IConfiguration config, Entities.Expand entity) ##

        private static Expand BuildExpand( IConfiguration config, Entities.Expand entity )
        {
            // Both caches are taken once per call and reused for every table, field and catalog
            // translation below.
            TableCache tables = TableCache.Current;
            CatalogCache catalogs = CatalogCache.Current;

            // TableId becomes InfoAreaId and BreadCrumbTableId becomes BreadCrumbInfoAreaId
            // through the table cache. Menu, group and caption names are copied unchanged.
            Expand expand = new Expand
                                {
                                    MenuName = entity.DefaultMenuName,
                                    HeaderGroupName = entity.HeaderGroupName,
                                    FieldGroupName = entity.FieldGroupName,
                                    InfoAreaId = tables.TableIdToInfoAreaId( entity.TableId ),
                                    HelpId = entity.HelpId,
                                    TableCaptionName = entity.TableCaptionName,
                                    Name = entity.Name,
                                    DefaultMenuAction = entity.DefaultActionMenuName,
                                    BottomContextMenu = entity.BottomContextMenuName,
                                    TopContextMenu = entity.TopContextMenuName,
                                    NavigationContextMenu = entity.NavigationContextMenuName,
                                    ViewManagerObject = entity.ViewManagerObject,
                                    BreadCrumbInfoAreaId = tables.TableIdToInfoAreaId( entity.BreadCrumbTableId ),
                                    BreadCrumbLinkId = entity.BreadCrumbLinkId,
                                    BreadCrumbTableCaptionName = entity.BreadCrumbTableCaptionName,
                                    BreadCrumbRelationName = entity.BreadCrumbRelationName,
                                    AttributeListName = entity.AttributeListName,
                                    Description = entity.Description
                                };

            UnitTools.Init( expand, config, UnitType.Expand, entity );

            // Must follow the initializer, because BuildAttributeList receives the InfoAreaId
            // resolved there.
            if ( !String.IsNullOrEmpty(expand.AttributeListName) )
            {
                expand.AttributeList = AttributeListService.BuildAttributeList( config, expand.InfoAreaId, expand.AttributeListName );
            } // if

            expand.InfoAreaDefaultMenuName = entity.InfoAreaDefaultMenuName;

            // load parent tables
            IEntityCollection<Entities.ExpandParentTable> parentTables = entity.ParentTables;

            // A null or empty collection leaves ParentTables null rather than an empty array, so
            // consumers must test for null.
            if ( parentTables != null && parentTables.Count > 0 )
            {
                // The array has one slot per entity parent table and is filled by index, keeping
                // the entity order.
                expand.ParentTables = new Contracts.ExpandParentTable[ parentTables.Count ];

                for ( int i = 0; i < expand.ParentTables.Length; i++ )
                {
                    Entities.ExpandParentTable parent = parentTables[ i ];

                    var infoAreaId = tables.TableIdToInfoAreaId( parent.ParentTableId );

                    // InfoAreaId is the translated id, while Nr keeps the raw ParentTableId.
                    var parentTable = new Contracts.ExpandParentTable
                        {
                            InfoAreaId = infoAreaId,
                            Nr = parent.ParentTableId,
                            RelationName = parent.RelationName,
                            LinkId = parent.LinkId,
                        };

                    // An empty caption name falls back to the parent's info area id. For example,
                    // a parent whose table maps to info area X1 and has no caption gets
                    // TableCaptionName X1.
                    if ( String.IsNullOrEmpty(parent.TableCaptionName) ) 
                    {
                        parentTable.TableCaptionName = infoAreaId;
                    } // if
                    else
                    {
                        parentTable.TableCaptionName = parent.TableCaptionName;
                    } // else

                    expand.ParentTables[ i ] = parentTable;
                } // for i = ..
            } // if
            else
            {
                expand.ParentTables = null;
            } // else


            // load conditions
            IEntityCollection<Entities.ExpandCondition> conditions = entity.Conditions;

            // Same rule as for parent tables: no conditions gives null, not an empty array.
            if ( conditions != null && conditions.Count > 0 )
            {
                expand.Conditions = new Contracts.ExpandCondition[conditions.Count];

                for ( int i = 0; i < expand.Conditions.Length; i++ )
                {
                    Entities.ExpandCondition source = conditions[i];

                    // FieldId is resolved against the expand's own TableId, not a parent table.
                    // FieldValue starts as the stored text value.
                    var condition = new Contracts.ExpandCondition
                        {
                            AlternateName = source.AlternateExpandName,
                            Compare = source.ComparisonOperator,
                            FieldId = tables.GetCrmFieldId( entity.TableId, source.FieldId ),
                            FieldValue = source.FieldValue
                        };


                    // A nonnegative CatalogValueId marks a catalog-backed condition, whose value
                    // is replaced by the catalog entry's CrmCode in invariant format, so CrmCode 4
                    // gives "4". If the catalog has no such entry, the stored FieldValue is kept.
                    // A negative id never touches the catalog.
                    if ( source.CatalogValueId >= 0 )
                    {
                        Entities.CatalogValue value = catalogs.GetValueOrDefault( source.CatalogValueId );
                        
                        if ( value != null )
                        {
                            condition.FieldValue = value.CrmCode.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        } // if
                    } // if

                    // Nr carries the entity's ExpandConditionId, while the array index only
                    // reflects the entity order.
                    condition.Nr = source.ExpandConditionId;
                    expand.Conditions[i] = condition;
                } // for
            } // if
            else
            {
                expand.Conditions = null;
            } // else

            return expand;
        } // BuildExpand

        #endregion
    } // ExpandService
} // update.Configuration.UnitServices
