/*
 * Exposes web configuration parameters as units. It lists them, builds them and reports their
 * dependencies from parameter entities in the configuration hierarchy, and it writes parameter
 * values through a value update command. GetUnit and GetUnitUids both drop entities whose state is
 * Hidden, so a hidden parameter is neither listed nor built. BuildParameter turns an entity into a
 * unit by copying its label, field mapping and type, then finds its option list by following the
 * OptionsFrom chain. An OptionsFrom that starts with "$" adds no dependency and yields no options.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.UnitServices.Commands;
using update.Configuration.Units;
using update.Lib;
using update.Lib.Extensions;
using WebConfigParameter = update.Configuration.Contracts.WebConfigParameter;
using WebConfigOption = update.Configuration.Contracts.WebConfigOption;
using WebConfigValue = update.Configuration.Contracts.WebConfigValue;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IWebConfigParameterService), typeof(WebConfigParameter), UnitType.WebConfigParameter)]
    class WebConfigParameterService : UnitServiceBase<WebConfigParameter>, IWebConfigParameterService
    {
        /// <summary>
        /// Used only while following an OptionsFrom chain. These options search this configuration
        /// and its parents, whatever scope the caller passed to BuildParameter.
        /// </summary>
        static readonly EntityLookupOptions<Entities.WebConfigParameter> _defaultWebConfigParameterLookupOptions = new EntityLookupOptions<Entities.WebConfigParameter>(EntityLookupScope.ThisOrParentConfiguration);

        public WebConfigParameterService()
            : base(UnitType.WebConfigParameter)
        { }

        #region UnitService

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var unitOptions = UnitTools.ToEntityLookupOptions<Entities.WebConfigParameter>(lookupOptions);

            // Get UIDs for visible parameters (not hidden)
            var parameterNames = EntityHierarchy.GetEntities<Entities.WebConfigParameter>(Configuration, unitOptions)
                .Where(e => e.GetEntityState(Services) != ProcessState.Hidden)
                .Select(e => e.Name);

            return NamesToUids(parameterNames);
        }

        public override WebConfigParameter GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildParameter(this, unitName.UnitName, scope);
        }

        /// <summary>
        /// Collects the texts behind the parameter label and every option label, plus the parameter
        /// named in OptionsFrom unless that name begins with "$".
        /// </summary>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var parameter = unit as WebConfigParameter;
            var config = Configuration;
            var del = new UnitNameCollection();

            // 'Label'
            if (parameter.Label != null)
                UnitServiceTools.AddDependentText(config, del, parameter.Label);

            // 'OptionsFrom'
            if (!string.IsNullOrEmpty(parameter.OptionsFrom) && !parameter.OptionsFrom.StartsWith("$"))
                UnitServiceTools.AddDependentUnit(del, UnitType.WebConfigParameter, parameter.OptionsFrom);

            // Option labels are added too, so a text used only by an option is still reported as a
            // dependency.
            if (parameter.Options != null)
                foreach (var option in parameter.Options)
                    if (option.Label != null)
                        UnitServiceTools.AddDependentText(config, del, option.Label);

            return del;
        }

        #endregion

        /// <summary>
        /// Stores the value under the parameter's name through a WebConfigValueUpdateCommand on the
        /// given session, and the using block disposes the command after Execute.
        /// </summary>
        public static void SetParameter(IConfigurationSession session, string parameterName, string value)
        {
            using (var command = new WebConfigValueUpdateCommand(session))
            {
                command.Unit = new WebConfigValue { UnitName = parameterName, Value = value };
                command.Execute();
            }
        }

        #region Build

        /// <summary>
        /// Returns null when no entity matches the name within the given scope, and the entity
        /// overload also returns null when that entity is hidden.
        /// </summary>
        internal static WebConfigParameter BuildParameter(UnitServiceBase unitService, string parameterName, UnitLookupOptions scope)
        {
            var config = unitService.Configuration;
            var options = UnitTools.ToEntityLookupOptions<Entities.WebConfigParameter>(scope);

            Entities.WebConfigParameter entity;
            if (!EntityHierarchy.TryGetByName(config, parameterName, options, out entity))
                return null;

            return BuildParameter(unitService, entity);
        }

        internal static WebConfigParameter BuildParameter(UnitServiceBase unitService, Entities.WebConfigParameter entity)
        {
            // Hidden entities yield null, which matches GetUnitUids leaving them out of the list.
            if (entity.GetEntityState(unitService.Services) == ProcessState.Hidden)
                return null;
            var cache = TableCache.Current;
            var config = unitService.Configuration;
            // GetParameterType may find no type, and the null-conditional below then leaves Type
            // null instead of throwing.
            var parameterType = entity.GetParameterType(config);
            var parameter = new WebConfigParameter
            {
                Name = entity.Name,
                Label = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId),
                FieldLen = entity.FieldLength,
                UnitId = entity.Id,
                Type = parameterType?.Name,
                OptionsFrom = entity.OptionsFrom,
                InfoAreaId = cache.TableIdToInfoAreaId(entity.TableId),
                FieldId = cache.GetCrmFieldId(entity.TableId, entity.FieldId),
                Options = null
            };

            UnitTools.Init(parameter, config, UnitType.WebConfigParameter, entity);

            var optionsEntityName = entity.OptionsFrom;
            // A "$" prefix skips option building entirely, so Options stays null. A null
            // OptionsFrom skips the loop and takes options from the entity itself.
            if (optionsEntityName == null || !optionsEntityName.StartsWith("$"))
            {
                var optionValuesEntity = entity;
                // Follows OptionsFrom links until one is empty or its target is not found, and the
                // last entity reached supplies the options. For example, if A names B, B names C
                // and C names nothing, then A gets C's options.
                while (!string.IsNullOrEmpty(optionsEntityName))
                {
                    if (EntityHierarchy.TryGetByName(config, optionsEntityName, _defaultWebConfigParameterLookupOptions, out optionValuesEntity))
                        optionsEntityName = optionValuesEntity.OptionsFrom;
                    else
                        optionsEntityName = null;
                }

                if (optionValuesEntity != null)
                {
                    var options = optionValuesEntity.GetOptions(config);

                    // Build default 'Options'
                    if (options != null && options.Any())
                    {
                        // ToArray builds every option label once, here. A null or empty option set
                        // leaves Options null rather than an empty array.
                        parameter.Options = options.Select(option => new WebConfigOption
                        {
                            Value = option.Value,
                            Label = TextTools.BuildTextEntry(config, option.TextGroupId, option.TextId),
                            LabelString = option.Text
                        }).ToArray();
                    }
                }
            }

            return parameter;
        }

        #endregion
    }
}
