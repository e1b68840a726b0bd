/*
 * Serves "webconfig:" settings from the configuration session. GetValue tries the full path first,
 * then the entry name that SettingsPath.GetName takes from the path, and returns null without a
 * session. GetValueAs passes null and strings through, maps "0" and "1" to booleans, and converts
 * anything else with the current culture.
 */
using System;
using System.Globalization;

using update.Configuration.Contracts;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;

using update.Crm.Contracts;

namespace update.Crm.Settings {
	public class ConfigurationSettingsProvider: ISettingsProvider {
		public string Schema { get { return "webconfig:"; } }

		public object GetValueAs(IServiceLocator services, string path, Type type) {
			var value = ConfigurationSettingsProvider.GetValue(services, path);
			if((value == null) || (type == typeof(string))) { return value; }

			if(type == typeof(bool)) {
				// Other boolean text such as "true" falls through to Convert.ChangeType, which
				// parses it.
				if(value == "0") { return false; }
				if(value == "1") { return true; }
			}

			// Text that doesn't parse as the target type, such as "abc" for int, makes
			// Convert.ChangeType throw.
			return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
		} // GetValueAs(services, path, type)

		static string GetValue(IServiceLocator services, string path) {
			var configurationSession = services.TryGet<IConfigurationSession>();
			if(configurationSession == null) { return null; }

			var value = configurationSession.Configuration[path];
			if(value != null) { return value; }

			var entryName = SettingsPath.GetName(path);
			value = configurationSession.Configuration[entryName];

			return value;
		} // GetValue(services, path)
	} // class ConfigurationSettingsProvider
} // namespace update.Crm.Settings
