/*
 * Declares read access to configuration entries keyed by ConfigurationEntryKey and typed as
 * string, double or bool. Each type comes as a plain getter, as a Try variant that returns success
 * and hands the value out, and as a getter returning a ConfigurationEntry wrapper. Every one of
 * these also has an overload that takes GetConfigurationOptions.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface ICoreConfigurationService
	{
		string GetStringValue(ConfigurationEntryKey key);

		double GetDoubleValue(ConfigurationEntryKey key);

		bool GetBooleanValue(ConfigurationEntryKey key);

		string GetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options);

		double GetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options);

		bool GetBooleanValue(ConfigurationEntryKey key, GetConfigurationOptions options);

		/// <summary>
		/// Following the usual Try pattern, check the returned bool before using the out value.
		/// </summary>
		bool TryGetStringValue(ConfigurationEntryKey key, out string value);

		bool TryGetDoubleValue(ConfigurationEntryKey key, out double value);

		bool TryGetBooleanValue(ConfigurationEntryKey key, out bool value);

		bool TryGetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options, out string value);

		bool TryGetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options, out double value);

		bool TryGetBooleanValue(ConfigurationEntryKey key, GetConfigurationOptions options, out bool value);

		/// <summary>
		/// Returns an array of key/value pairs, so one key can yield several string entries, each
		/// carrying its own key.
		/// </summary>
		System.Collections.Generic.KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key);

		System.Collections.Generic.KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key, GetConfigurationOptions options);

		ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key);

		ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key);

		ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key);

		ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

		ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

		ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

		/// <summary>
		/// RefreshCache takes no key and so applies to the service as a whole.
		/// </summary>
		void RefreshCache();
	}
}
