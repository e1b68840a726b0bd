/*
 * Exposes typed settings lookups that resolve through the settings manager of the service locator
 * given at construction. Each one-argument getter delegates to its two-argument overload with the
 * type's default: an empty string, 0, 0 or false.
 */
namespace update.Crm.Reporting
{
	using System;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Settings;

	[Export(Name = "ReportExtensions/Settings", Scope = "$transient")]
	public sealed class XslSettingsExtensionObject
	{
		private readonly IServiceLocator _services;

		public XslSettingsExtensionObject([NotNull] IServiceLocator services)
		{
			if (services == null) {
				throw new ArgumentNullException("services");
			}
			_services = services;
		}

		public string Get(string name)
		{
			return Get(name, String.Empty);
		}

		public int GetInt32(string name)
		{
			return GetInt32(name, 0);
		}

		public double GetDouble(string name)
		{
			return GetDouble(name, 0);
		}

		public bool GetBoolean(string name)
		{
			return GetBoolean(name, false);
		}

		/// <summary>
		/// A null default becomes an empty string. A null or empty name returns the default without
		/// consulting the settings manager; the other typed getters follow the same name rule.
		/// </summary>
		public string Get(string name, string defaultValue)
		{
			defaultValue = defaultValue ?? String.Empty;
			if (String.IsNullOrEmpty(name)) {
				return defaultValue;
			}
			return _services.Get<ISettingsManager>().GetValueAs<string>(_services, NameToSettingsPath(name), defaultValue);
		}

		public int GetInt32(string name, int defaultValue)
		{
			if (String.IsNullOrEmpty(name)) {
				return defaultValue;
			}
			return _services.Get<ISettingsManager>().GetValueAs<int>(_services, NameToSettingsPath(name), defaultValue);
		}

		public double GetDouble(string name, double defaultValue)
		{
			if (String.IsNullOrEmpty(name)) {
				return defaultValue;
			}
			return _services.Get<ISettingsManager>().GetValueAs<double>(_services, NameToSettingsPath(name), defaultValue);
		}

		public bool GetBoolean(string name, bool defaultValue)
		{
			if (String.IsNullOrEmpty(name)) {
				return defaultValue;
			}
			return _services.Get<ISettingsManager>().GetValueAs<bool>(_services, NameToSettingsPath(name), defaultValue);
		}

		/// <summary>
		/// Returns the name unchanged, so setting names are used directly as settings paths.
		/// </summary>
		private static string NameToSettingsPath([NotNull] string name)
		{
			return name;
		}
	}
}
