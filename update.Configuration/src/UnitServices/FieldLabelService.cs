/*
 * Serves field label units, whose entity names have the form infoAreaId.fieldId. A lookup joins
 * the unit name and sub name with a dot and finds the FieldLabel entity through EntityHierarchy in
 * the requested scope. It then maps the entity, translating its table and field ids through
 * TableCache.Current and its text through TextTools. Enumeration goes the other way, splitting
 * each entity name at the dot back into the two parts of a unit uid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using FieldLabel = update.Configuration.Contracts.FieldLabel;

namespace update.Configuration.UnitServices
{
    [UnitService( typeof(IFieldLabelService), typeof(FieldLabel), UnitType.FieldLabel )]
    internal sealed class FieldLabelService : UnitServiceBase<FieldLabel>, IFieldLabelService
    {
        #region ## constructor summary("Constructor") ##

        public FieldLabelService()
            : base( UnitType.FieldLabel )
        {
        } // constructor

        #endregion

        #region ## public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions) ##

        public override IEnumerable<IUnitUid> GetUnitUids( UnitLookupOptions lookupOptions )
        {
            EntityLookupOptions< Entities.FieldLabel > options = lookupOptions.ToEntityLookupOptions< Entities.FieldLabel >();

            // Select is lazy, so uids are built as the caller enumerates.
            return EntityHierarchy.GetEntities< Entities.FieldLabel >( Configuration, options ).Select( e => CreateUnitUid( e.Name ) );
        } // GetUnitUids

        #endregion

        #region ## public override FieldLabel GetUnit(IUnitName unitName, UnitLookupOptions scope) ##

        public override FieldLabel GetUnit( IUnitName unitName, UnitLookupOptions scope )
        {
            // UnitName carries the info area id and UnitSubName the field id.
            return BuildFieldLabel( Configuration, unitName.UnitName, unitName.UnitSubName, scope );
        } // GetUnit

        #endregion
        #region ## public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit) ##

        public override IEnumerable<IUnitName> GetDependentUnits( UnitBase unit )
        {
            var fieldLabel = unit as FieldLabel;
            var dependentUnits = new UnitNameCollection();

            // The dependency is the single field the label belongs to, identified by info area and
            // field id.
            UnitServiceTools.AddDependentField( dependentUnits, fieldLabel.InfoAreaId, fieldLabel.FieldId );

            return dependentUnits;
        } // GetDependentUnits

        #endregion


        #region ## private static FieldLabel BuildFieldLabel(IConfiguration config, string infoAreaId, string fieldId, UnitLookupOptions scope) ##

        private static FieldLabel BuildFieldLabel( IConfiguration config, [NotNull] string infoAreaId, [NotNull] string fieldId, UnitLookupOptions scope )
        {
            EntityLookupOptions< Entities.FieldLabel > options = scope.ToEntityLookupOptions<Entities.FieldLabel>();

            // For info area A1 and field 7, the entity name searched is A1.7.
            string name = String.Concat( infoAreaId, ".", fieldId );

            Entities.FieldLabel fieldLabelEntity; 

            // Returns null when no entity has that name within the scope given by options.
            if ( !EntityHierarchy.TryGetByName( config, name, options, out fieldLabelEntity ) )
            {
                return null;
            } // if


            return BuildFieldLabel( config, fieldLabelEntity );
        } // BuildFieldLabel

        #endregion

        #region ## private static FieldLabel BuildFieldLabel(IConfiguration config, Entities.FieldLabel entity) ##

        private static FieldLabel BuildFieldLabel( IConfiguration config, Entities.FieldLabel entity )
        {
            TableCache tableCache = TableCache.Current;

            // The unit is created and initialised first. InfoAreaId and FieldId are then set to
            // ids translated from the entity's TableId and FieldId.
            FieldLabel fieldLabel = UnitTools.CreateUnit< FieldLabel >( config, UnitType.FieldLabel, entity );

            fieldLabel.InfoAreaId = tableCache.TableIdToInfoAreaId( entity.TableId );
            fieldLabel.FieldId    = tableCache.GetCrmFieldId( entity.TableId, entity.FieldId );
            // The label text is resolved from the entity's TextGroupId and TextId.
            fieldLabel.Label      = TextTools.BuildTextEntry( config, entity.TextGroupId, entity.TextId );

            return fieldLabel;
        } // BuildFieldLabel

        #endregion
        #region ## private IUnitUid CreateUnitUid(string name) ##

        private IUnitUid CreateUnitUid( string name )
        {
            // A null name yields a uid with both parts null instead of reaching Split.
            if ( name == null )
            {
                return CreateUnitUid( null, null );
            } // if

            // Only the first two parts are used: A1.7 gives A1 and 7, and any further dotted
            // segment is dropped.
            var parts = name.Split( '.' );

            return CreateUnitUid( parts[ 0 ], parts[ 1 ] );
        } // CreateUnitUid

        #endregion
    } // FieldLabelService
} // update.Configuration.UnitServices
