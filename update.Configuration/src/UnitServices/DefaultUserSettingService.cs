/*
 * Serves default user setting units, keyed by a type and an item name, by reading them from the
 * entity cache of the current configuration. GetUnit passes the unit name and sub name into
 * BuildDefaultUserSetting, which fetches the entity from DefaultUserSettingCache and maps it with
 * BuildUserSetting. Changes are saved through DefaultUserSettingUpdateCommand, either handed out
 * by CreateCommand or run directly by UpdateUnit. Enumeration of these units is refused.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.UnitServices.Commands;
using update.Configuration.Units;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using DefaultUserSetting = update.Configuration.Contracts.DefaultUserSetting;

namespace update.Configuration.UnitServices
{
    [UnitService( typeof(IDefaultUserSettingService), typeof(DefaultUserSetting), UnitType.DefaultUserSetting )]
    internal sealed class DefaultUserSettingService : UnitServiceBase<DefaultUserSetting>, IDefaultUserSettingService
    {
        #region ## constructor summary("Constructor") ##

        public DefaultUserSettingService()
            : base( UnitType.DefaultUserSetting )
        {
        } // constructor


        #endregion

        #region ## public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions) ##

        public override IEnumerable<IUnitUid> GetUnitUids( Contracts.UnitLookupOptions lookupOptions )
        {
            // Callers that list units by type get NotSupportedException here, so settings are
            // reached only by a known type and item.
            throw new System.NotSupportedException( "Unit type 'DefaultUserSetting' does not support enumeration." );
        } // GetUnitUids

        #endregion

        #region ## public override DefaultUserSetting GetUnit(IUnitName unitName, UnitLookupOptions scope) ##

        public override DefaultUserSetting GetUnit( IUnitName unitName, Contracts.UnitLookupOptions scope )
        {
            // UnitName is the setting type and UnitSubName the item. Null is returned when the
            // configuration is not the internal Configuration class or when the cache has no
            // entry.
            return BuildDefaultUserSetting( Configuration, unitName.UnitName, unitName.UnitSubName );
        } // GetUnit

        #endregion

        #region ## public override T CreateCommand<T>() ##

        public override T CreateCommand<T>()
        {
            // Only the exact interface IUpdateUnitCommand<DefaultUserSetting> is intercepted; any
            // other command type goes to the base implementation. The detour through object is
            // needed because C# will not cast a concrete class straight to a type parameter.
            if ( typeof(T) == typeof(IUpdateUnitCommand<DefaultUserSetting>) )
            {
                return (T)( (object)new DefaultUserSettingUpdateCommand( Services.Get<IConfigurationSession>() ) );
            } // if

            return base.CreateCommand<T>();
        } // function

        #endregion

        #region ## public void UpdateUnit([NotNull] DefaultUserSetting unit) ##

        public void UpdateUnit( [NotNull] DefaultUserSetting unit )
        {
            // The using block disposes the command after Execute, so each call builds, runs and
            // releases its own command with the session current at that time.
            using ( var command = new DefaultUserSettingUpdateCommand( Services.Get<IConfigurationSession>( ) ) )
            {
                command.Unit = unit;

                command.Execute();
            } // using
        } // function

        #endregion

        #region ## private static DefaultUserSetting BuildDefaultUserSetting(IConfiguration config, string type, string item) ##

        private static DefaultUserSetting BuildDefaultUserSetting( IConfiguration config, string type, string item )
        {
            // Uses as instead of a cast, so any other IConfiguration implementation gives null
            // rather than an exception.
            var internalConfig = config as Configuration;

            if ( internalConfig == null )
            {
                return null;
            } // if

            DefaultUserSettingCache cache = internalConfig.GetEntityCache< Entities.DefaultUserSetting, DefaultUserSettingCache >();

            Entities.DefaultUserSetting entity = cache.GetValue( type, item );

            if ( entity == null )
            {
                return null;
            } // if

            return BuildUserSetting( config, entity );
        } // BuildDefaultUserSetting

        #endregion

        #region ## private static DefaultUserSetting BuildUserSetting(IConfiguration config, Entities.DefaultUserSetting entity) ##

        private static DefaultUserSetting BuildUserSetting( IConfiguration config, Entities.DefaultUserSetting entity )
        {
            // Entity fields map as ValueName to Item, DataType to Type and Value to Value, before
            // UnitTools.Init completes the unit.
            DefaultUserSetting setting = new DefaultUserSetting()
                                                {
                                                    Item  = entity.ValueName,
                                                    Type  = entity.DataType,
                                                    Value = entity.Value
                                                };

            // The same unit type is passed as the service is registered for,
            // UnitType.DefaultUserSetting.
            UnitTools.Init( setting, config, UnitType.DefaultUserSetting, entity );

            return setting;
        } // BuildUserSetting

        #endregion
    } // DefaultUserSettingService
} // update.Configuration.UnitServices
