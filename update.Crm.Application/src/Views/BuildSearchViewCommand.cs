using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Views;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Views
{
    /// <summary>
    /// Builds the search view of a SearchAndList unit: the unit, named by the options' name (its alternate name, the name
    /// with the postfix, first) or else by the info area, with the fixed and default values of the search.
    /// </summary>
    internal sealed class BuildSearchViewCommand : IBuildSearchViewCommand
    {
        private readonly IServiceLocator _services;

        public BuildSearchViewCommand(IServiceLocator services)
        {
            _services = services;
        }

        public BuildSearchViewOptions Options { get; set; }

        public SearchView Results { get; private set; }

        void ICommand.Execute()
        {
            Execute();
        }

        /// <summary>
        /// An info area without a unit of its own gets a search over its own field group; a name that names no unit and
        /// no info area fails.
        /// </summary>
        public SearchView Execute()
        {
            BuildSearchViewOptions options = Options;
            if (options == null)
            {
                throw new InvalidOperationException("Failed to build search view! Missing options.");
            }

            string name = options.Name ?? options.InfoAreaId;
            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidOperationException("Failed to build search view! Neither a name nor an info area id has been set.");
            }

            var session = _services.Get<IConfigurationSession>();
            SearchAndList unit = null;
            if (!string.IsNullOrEmpty(options.AlternateNamePostfix))
            {
                unit = session.GetUnit<SearchAndList>(name + options.AlternateNamePostfix);
            }

            unit = unit ?? session.GetUnit<SearchAndList>(name);
            if (unit == null && !string.IsNullOrEmpty(options.InfoAreaId) && options.InfoAreaId != name)
            {
                unit = session.GetUnit<SearchAndList>(options.InfoAreaId);
            }

            if (unit == null)
            {
                if (string.IsNullOrEmpty(options.InfoAreaId))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to build search view! Search and list '{0}' was not found.", name));
                }

                unit = new SearchAndList { Name = name, InfoAreaId = options.InfoAreaId, FieldGroupName = options.InfoAreaId };
            }

            string infoAreaId = options.InfoAreaId ?? unit.InfoAreaId;
            RecordUid defaultsUid = options.DefaultsUid.IsValid ? options.DefaultsUid : (options.Link != null ? (RecordUid)options.Link : RecordUid.Invalid);

            Results = new SearchView
            {
                SearchAndList = unit,
                ResultHeaderName = unit.HeaderGroupName,
                Defaults = SearchTools.GetDefaultValues(_services, infoAreaId, options.FixedFieldValues, options.DefaultFieldValues, defaultsUid),
                Link = options.Link
            };
            return Results;
        }
    }
}
