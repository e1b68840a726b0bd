using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Services.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Web
{
	/// <summary>
	/// Reads the menus of the configuration for the menus channel.
	/// </summary>
	internal static class MenuTools
	{
		/// <summary>
		/// The menu of that name in the variant of the options' process state; null when the configuration has none.
		/// </summary>
		public static MenuItem GetMenu(IServiceLocator services, string menuName, GetMenuOptions options)
		{
			var configurationSession = services.Get<IConfigurationSession>();
			return configurationSession.GetUnitService<IMenuItemService>().GetUnit<MenuItem>(menuName, new UnitLookupOptions(options.ProcessState));
		}

		/// <summary>
		/// The default action of a record: the menu that the expand of its info area names as its default action;
		/// null when there is none.
		/// </summary>
		public static MenuItem GetDefaultAction(IServiceLocator services, RecordUid uid, ProcessState processState)
		{
			var configurationSession = services.Get<IConfigurationSession>();
			var lookupOptions = new UnitLookupOptions(processState);
			var menuName = configurationSession.GetUnitService<IExpandService>().GetMenuDefaultAction(uid.InfoAreaId, lookupOptions);
			return string.IsNullOrEmpty(menuName) ? null : configurationSession.GetUnitService<IMenuItemService>().GetUnit<MenuItem>(menuName, lookupOptions);
		}
	}
}
