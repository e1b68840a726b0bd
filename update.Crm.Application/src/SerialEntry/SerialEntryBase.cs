using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Views;
using update.Lib.Extensions;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Provides commands to retrieve serial entry lists for a specific info area
    /// provided that the entry originates from that info area.
    /// </summary>
    /// <seealso cref="ICommandProvider" />
    public abstract class SerialEntryBase : ICommandProvider
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="serialEntryType">The common serial entry type of the implementing serial entry.</param>
        /// <param name="sourceInfoAreaId">The source infoarea identifier.</param>
        /// <param name="targetInfoAreaId">The target infoarea identifier.</param>
        protected SerialEntryBase([NotNull]IServiceLocator services, [NotNull] string serialEntryType, string sourceInfoAreaId = null, string targetInfoAreaId = null)
        {
            // Both arguments are checked before anything is stored, so a built instance always has
            // services and a serial entry type.
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (serialEntryType == null)
            {
                throw new ArgumentNullException("serialEntryType");
            }

            Services = services;
            SerialEntryType = serialEntryType;
            SourceInfoAreaId = sourceInfoAreaId;
            TargetInfoAreaId = targetInfoAreaId;
        }

        /// <summary>
        /// Indicates the common serial entry type of the implementing serial entry.
        /// </summary>
        public string SerialEntryType { get; private set; }

        /// <summary>
        /// The link to the record for whose target serial entries should be filtered.
        /// </summary>
        public virtual LinkRecordUid Link { get; set; }

        /// <summary>
        /// The source infoarea identifier.
        /// </summary>
        public string SourceInfoAreaId { get; internal set; }

        /// <summary>
        /// The target infoarea identifier.
        /// </summary>
        public string TargetInfoAreaId { get; internal set; }
        
        /// <summary>
        /// The service provider.
        /// </summary>
        protected IServiceLocator Services { get; private set; }

        /// <inheritdoc />
        public T CreateCommand<T>() where T : ICommand
        {
            // Throws ArgumentException through the non-generic overload when T is anything other
            // than IBuildListViewCommand.
            return (T)CreateCommand(typeof(T));
        }

        /// <inheritdoc />
        public virtual ICommand CreateCommand(Type type)
        {
            // Only IBuildListViewCommand is supported; any other type, or a derived class
            // returning null, ends in the ArgumentException below.
            ICommand command = null;

            // build the list view
            if (type == typeof(IBuildListViewCommand))
            {
                command = CreateBuildListViewCommand(Services);
            }

            if (command == null)
            {
                throw new ArgumentException("Type not supported.", "type");
            }
            return command;
        }

        /// <summary>
        /// Retrieves default options for options object.
        /// </summary>
        /// <param name="options">The options object. If not given one will be created.</param>
        /// <returns>The options.</returns>
        public SerialEntryOptions GetOptions(SerialEntryOptions options = null)
        {
            if (options == null)
            {
                // With no options given, the serial entry type serves as both name and type, so
                // both lookup keys below come out the same.
                options = new SerialEntryOptions(SerialEntryType, SerialEntryType);
            }
            // The type always comes from this provider and overwrites any value on passed-in
            // options.
            options.SerialEntryType = SerialEntryType;
            var configSession = Services.Get<IConfigurationSession>();
            var optionsFormName = options.OptionsFormName;
            if (optionsFormName == null)
            {
                // The name-specific form wins over the type-wide one; for name "Offer" and type
                // "Default" the keys are "SerialEntry.Offer.Options", then
                // "SerialEntry.Default.Options". If neither form exists the name stays null.
                options.OptionsFormName = GetFormName(configSession, "SerialEntry." + options.Name + ".Options", "SerialEntry." +
                                                                                                        options.SerialEntryType +
                                                                                                        ".Options");
            }

            // handle missing totals
            TotalsOptions totalsOptions = options.Totals;
            if (totalsOptions != null)
            {
                if (totalsOptions.FormName == null)
                {
                    // Names are tried in order after dropping duplicates and empty entries, so the
                    // name-specific totals form wins over the type-wide one.
                    totalsOptions.FormName = GetFormName(configSession, totalsOptions.FormName, "SerialEntry." +
                                                                                                options.Name +
                                                                                                ".Totals", "SerialEntry." +
                                                                                                           options.
                                                                                                               SerialEntryType +
                                                                                                           ".Totals");
                }
                var unit = totalsOptions.Options;
                if (totalsOptions.Type == "Query" && unit != null)
                {
                    // Only fills in a query when the unit names neither a query nor a statement,
                    // so explicit settings are kept.
                    if (!unit.Contains("Name") && !unit.Contains("Statement"))
                    {
                        // Only the name-specific totals query is looked up, across every unit of
                        // the current workspace.
                        string query = new[] { "SerialEntry." + options.Name + ".Totals" }.FirstOrDefault((name) => !string.IsNullOrEmpty(name) && configSession.HasUnit<QueryDefinition>(name, UnitLookupScope.CurrentWorkspaceScopeAll));
                        if (query != null)
                        {
                            // set the query name
                            unit["Name"] = query;
                            // The lookup scope is stored with the name so the query is resolved
                            // with the same scope it was found in.
                            unit["QueryLookupScope"] = UnitLookupScope.CurrentWorkspaceScopeAll;
                        }
                        else
                        {
                            // Without a matching query the totals type is cleared rather than left
                            // pointing at a query that does not exist.
                            totalsOptions.Type = null;
                        }
                    }
                }
            }

            // need to prefill search field group
            var sourceInfoArea = SourceInfoAreaId;
            if (sourceInfoArea != null)
            {
                if (string.IsNullOrEmpty(options.SearchFieldGroupName))
                {
                    options.SearchFieldGroupName = sourceInfoArea + ".SerialEntry";
                }
                // A configured or derived name without a dialog field control falls back to the
                // bare source info area id, even when it was set by the caller.
                if (!configSession.HasUnit<FieldControl>(options.SearchFieldGroupName,
                    FieldControlType.Search.ToString()))
                {
                    options.SearchFieldGroupName = sourceInfoArea;
                }
            }

            // need to prefill header group and list header group
            var parentInfoArea = Link.InfoAreaId;
            if (parentInfoArea != null)
            {
                if (string.IsNullOrEmpty(options.HeaderGroupName))
                {
                    options.HeaderGroupName = parentInfoArea;
                }
                if (string.IsNullOrEmpty(options.ListHeaderGroupName))
                {
                    options.ListHeaderGroupName = parentInfoArea;
                }
            }

            // need to prefill the position list and the totals list
            var targetInfoArea = TargetInfoAreaId;
            if (targetInfoArea != null)
            {
                if (string.IsNullOrEmpty(options.ListFieldGroupName))
                {
                    options.ListFieldGroupName = targetInfoArea + ".SerialEntry";
                }

                // remove wrong groups
                if (!configSession.HasUnit<FieldControl>(options.ListFieldGroupName, FieldControlType.List.ToString()))
                {
                    options.ListFieldGroupName = null;
                }

                // Must run after the list group check above, since the totals fallback copies the
                // list field group, which may be null by then.
                if (totalsOptions != null && string.IsNullOrEmpty(totalsOptions.ListFieldGroupName))
                {
                    totalsOptions.ListFieldGroupName = targetInfoArea + ".SerialEntry.Totals";
                    if (!configSession.HasUnit<FieldControl>(totalsOptions.ListFieldGroupName, FieldControlType.List.ToString()))
                    {
                        totalsOptions.ListFieldGroupName = options.ListFieldGroupName;
                    }
                }
            }

            // Two web configuration keys are tried in order; the first non-empty value sets the
            // filter type and the rest are skipped.
            List<string> filterSettings = new List<string>();
            filterSettings.Add("SerialEntry." + options.Name + "Filter");
            filterSettings.Add("SerialEntry." + options.Name + "PositionFilter");
            for (int i = 0; i < filterSettings.Count; i++)
            {                
                // Assumes the configuration behind the session implements
                // IWebConfigurationValueService; if not, the cast throws InvalidCastException.
                var filterTypeValue = configSession.Configuration.GetWebConfigValue(filterSettings[i], null);
                if (!string.IsNullOrEmpty(filterTypeValue))
                {
                    // A value that is not a member of SerialEntryFilterType fails in the parse
                    // instead of being skipped.
                    options.FilterType = Enum<SerialEntryFilterType>.Parse(filterTypeValue);
                    break;
                }
            }

            // Runs last so derived classes see and can override every default filled in above.
            OnGetOptions(options);
            return options;
        }

        /// <inheritdoc cref="ICommandProvider"/> 
        public virtual object GetDetails(string name, GetDetailsOptions options)
        {
            // The base provider offers no details for any name.
            return null;
        }

        /// <summary>
        /// Builds the view definition.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>Command to build the view definition.</returns>
        protected abstract ICommand CreateBuildListViewCommand(IServiceLocator services);

        private static string GetFormName(IConfigurationUnitProvider configSession, params string[] possibleNames)
        {
            // Duplicates are dropped before lookup, so a name listed twice is checked only once,
            // and null or empty names are never looked up; null when no form exists.
            return possibleNames.Distinct().FirstOrDefault((name) => !string.IsNullOrEmpty(name) && configSession.HasUnit<Form>(name));
        }

        /// <summary>
        /// Called when <see cref="GetOptions"/> is called.
        /// </summary>
        /// <param name="options">The options object created by <see cref="GetOptions" />.</param>
        protected virtual void OnGetOptions(SerialEntryOptions options)
        {
        }
    }
}
