/*
 * Helpers that turn configuration entities and lookup settings into unit objects. CreateUnit
 * builds a unit with its parameterless constructor and fills it through the Init extensions. Those
 * copy the entity's id, names and configuration id, then resolve the configuration's display name.
 * The scope converters map unit lookup options onto entity lookup options, so the same scope and
 * cache policy reach the entity layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.Logging;

namespace update.Configuration.Units
{
    internal static class UnitTools
    {
        /// <summary>
        /// ToArray enumerates items once into a fixed array. A null items argument gives Items =
        /// null, not an empty array.
        /// </summary>
        public static UnitList BuildUnitList(UnitType unitType, String itemInfo, UnitLookupScope unitLookupScope, IEnumerable<UnitListItem> items)
        {
            return new UnitList { Scope = unitLookupScope, UnitType = unitType, Info = itemInfo, Items = items == null ? null : items.ToArray() };
        }

        public static EntityLookupScope ToEntityLookupScope(UnitLookupScope scope)
        {
            // Only ThisConfigurationOnly stays narrow. Every other UnitLookupScope value maps to
            // ThisOrParentConfiguration.
            return scope != UnitLookupScope.ThisConfigurationOnly ? EntityLookupScope.ThisOrParentConfiguration : EntityLookupScope.ThisConfigurationOnly;
        }

        public static EntityLookupOptions<T> ToEntityLookupOptions<T>(this UnitLookupOptions options) where T : EntityBase, new()
        {
            return new EntityLookupOptions<T>(UnitTools.ToEntityLookupScope(options.Scope), options.CachePolicy);
        }


        public static T CreateUnit<T>(IConfiguration config, UnitType unitType, IEntity item) where T: UnitBase, new()
        {
            T unit = new T();
            unit.Init(config, unitType, item);
            return unit;
        }
        
        public static void Init(this UnitBase unit, IConfiguration config, UnitType unitType, int unitId, String unitName, String unitSubName, int unitConfigId)
        {
            unit.UnitType = unitType;
            unit.UnitName = unitName;
            unit.UnitSubName = unitSubName;
            unit.UnitId = unitId;
            unit.ConfigurationId = unitConfigId;

            // A negative configuration id ends setup here. The identity fields are already set,
            // but ConfigurationName stays unset and no debug entry is written.
            if (unitConfigId < 0)
                return;

            // The parent chain of config is searched first. Only when that finds nothing is the
            // configuration fetched from the application in config's language. If both give null,
            // ConfigurationName is left unchanged.
            IConfiguration unitConfig = (config.FindParent(unitConfigId) ?? config.Application.GetConfiguration(unitConfigId, config.Language));
            if (unitConfig != null)
                unit.ConfigurationName = unitConfig.Name;

            // Checking the level first means unit.ToString() is built only when Debug logging for
            // units is on.
            if (Log.Current.IsLogged(LogFacilities.Units, LogLevel.Debug))
                Log.Current.Debug(LogFacilities.Units, unit.ToString());
        }

        public static void Init(this UnitBase unit, IConfiguration config, UnitType unitType, IEntity item)
        {
            unit.Init(config, unitType, item.Id, item.Name, item.SubName, item.ConfigId);
        }
    }
}
