/*
 * Loads the quick search configuration unit from the configuration session without a specific unit
 * name, using the caller's process state for the lookup.
 */
using update.Configuration.Contracts;
using update.Configuration.Units;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Configuration
{
	public class GetQuickSearchOptions
	{
		public ProcessState ProcessState { get; set; }
	}

	public static class QuickSearchTools
	{
		public static update.Configuration.Contracts.QuickSearch
			GetQuickSearch(IServiceLocator services,
				GetQuickSearchOptions options)
		{
			// Null options are treated as defaults, so the lookup runs with the default
			// ProcessState value.
			if (options == null)
			{
				options = new GetQuickSearchOptions();
			}

			var configurationSession = services.Get<IConfigurationSession>();
			var unitOptions = new UnitLookupOptions(options.ProcessState);

			return configurationSession.GetUnit<update.Configuration.Contracts.QuickSearch>(UnitName.None, unitOptions);
		}
	}
}
