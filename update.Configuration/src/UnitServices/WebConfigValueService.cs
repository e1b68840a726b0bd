/*
 * Exposes web configuration values as units and routes their updates and deletes through dedicated
 * commands. CreateCommand maps the single-update, multiple-update and delete command interfaces to
 * concrete commands built on the current configuration session. UpdateUnit and DeleteUnit get
 * their commands from it, so they follow the same mapping. Listing reads the configuration's
 * WebConfigValues, and building a unit reads its value through the configuration indexer.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;
using update.Lib.Extensions;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IWebConfigValueService), typeof(WebConfigValue), UnitType.WebConfigValue)]
    class WebConfigValueService : UnitServiceBase<WebConfigValue>, IWebConfigValueService
    {
        public WebConfigValueService()
            : base(UnitType.WebConfigValue)
        { }

        #region Commands

        public override T CreateCommand<T>()
        {
            // The (T)(object) casts are needed because C# cannot convert a concrete command type
            // straight to the type parameter T. Any other requested type falls through to the base
            // implementation.
            if (typeof(T) == typeof(IUpdateUnitsCommand<WebConfigValue>))
                return (T)(object)new UnitServices.Commands.WebConfigValueUpdateMultipleCommand(Services.Get<IConfigurationSession>());

            if (typeof(T) == typeof(IUpdateUnitCommand<WebConfigValue>))
                return (T)(object)new UnitServices.Commands.WebConfigValueUpdateCommand(Services.Get<IConfigurationSession>());

            if (typeof(T) == typeof(IDeleteUnitCommand))
                return (T)(object)new UnitServices.Commands.WebConfigValueDeleteCommand(Services.Get<IConfigurationSession>());

            return base.CreateCommand<T>();
        }

        public void UpdateUnit(string valueName, string value)
        {
            using (var command = CreateCommand<IUpdateUnitCommand<WebConfigValue>>())
            {
                command.Unit = new WebConfigValue { UnitName = valueName, Value = value };
                command.Execute();
            }
        }

        public void DeleteUnit(string valueName)
        {
            using (var command = CreateCommand<IDeleteUnitCommand>())
            {
                command.UnitName = UnitName.Create(UnitType.WebConfigValue, valueName);
                command.Execute();
            }
        }

        #endregion

        #region UnitService

        /// <summary>
        /// Returns null rather than an empty sequence when the configuration has no value list, or
        /// when a scoped lookup finds no value defined in this configuration itself.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var config = Configuration;
            var list = config.WebConfigValues;
            if (list == null)
                return null;

            // Scoped keeps only values whose ConfigurationId equals this configuration's Id, and
            // every other scope returns the whole list.
            if ((UnitLookupScope)lookupOptions == UnitLookupScope.Scoped)
            {
                var configId = config.Id;
                var names = list.Where(value => value.ConfigurationId == configId).Select(value => value.Name);
                // names is a deferred query, so Any runs the filter once here and the returned
                // sequence runs it again when enumerated.
                if (!names.Any())
                    return null;

                return names.Select(name => CreateUnitUid(name));
            }

            return list.Select(value => CreateUnitUid(value.Name));
        }

        public override WebConfigValue GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildValue(Configuration, unitName.UnitName);
        }

        #endregion

        #region Build

        internal static IEnumerable<WebConfigValue> BuildValues(Configuration config)
        {
            return config.WebConfigValues;
        }

        /// <summary>
        /// configId stays -1 when config is not a Configuration or GetWebConfigValue finds nothing.
        /// Value still comes from the indexer, so a unit is returned even for an unknown name.
        /// </summary>
        internal static WebConfigValue BuildValue(IConfiguration config, string valueName)
        {
            // Determine the Configuration ID in which the value is defined
            var configId = -1;
            var configuration = config as Configuration;
            if (configuration != null)
            {
                var value = configuration.GetWebConfigValue(valueName);
                configId = value == null ? -1 : value.ConfigurationId;
            }

            var unit = new WebConfigValue
            {
                Name = valueName,
                Value = config[valueName]
            };
            // Passes the configId found above, so a value with no resolved owner is initialised
            // with -1.
            UnitTools.Init(unit, config, UnitType.WebConfigValue, -1, valueName, string.Empty, configId);
            return unit;
        }

        #endregion
    }
}
