/*
 * Defines the read contract for engine configuration values, each addressed by a section, an
 * option and an optional id. Every typed read comes as a pair of overloads: one plain and one that
 * also takes GetConfigurationOptions, a class with no members of its own. Get methods return the
 * value itself, TryGet methods report success through their bool and hand the value out,
 * GetStringValues returns values paired with their keys, and the Entry methods return key and
 * value together in one object.
 */
namespace update.Crm.Core.Contracts
{
    using System.Collections.Generic;

    /// <summary>The engine's configuration table: values by section, option and id.</summary>
    public interface IConfiguration
    {
        string GetStringValue(ConfigurationEntryKey key);

        string GetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options);

        double GetDoubleValue(ConfigurationEntryKey key);

        double GetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options);

        bool GetBoolValue(ConfigurationEntryKey key);

        bool GetBoolValue(ConfigurationEntryKey key, GetConfigurationOptions options);

        bool TryGetStringValue(ConfigurationEntryKey key, out string value);

        bool TryGetStringValue(ConfigurationEntryKey key, out string value, GetConfigurationOptions options);

        bool TryGetDoubleValue(ConfigurationEntryKey key, out double value);

        bool TryGetDoubleValue(ConfigurationEntryKey key, out double value, GetConfigurationOptions options);

        bool TryGetBoolValue(ConfigurationEntryKey key, out bool value);

        bool TryGetBoolValue(ConfigurationEntryKey key, out bool value, GetConfigurationOptions options);

        /// <summary>
        /// Each value comes back paired with a full ConfigurationEntryKey, so the caller can see
        /// which section, option and id it was read from.
        /// </summary>
        KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key);

        KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key, GetConfigurationOptions options);

        ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key);

        ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

        ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key);

        ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

        ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key);

        ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key, GetConfigurationOptions options);

        void RefreshCache();
    }

    public class ConfigurationEntryKey
    {
        /// <summary>
        /// Chains to the three-argument constructor with a null id, so a key built from section and
        /// option alone has Id null.
        /// </summary>
        public ConfigurationEntryKey(ConfigurationSectionType section, ConfigurationOptionType option)
            : this(section, option, null)
        {
        }

        public ConfigurationEntryKey(ConfigurationSectionType section, ConfigurationOptionType option, string id)
        {
            Section = section;
            Option = option;
            Id = id;
        }

        /// <summary>
        /// The private setters are assigned only in the constructor, so a key keeps its section,
        /// option and id once it is built.
        /// </summary>
        public ConfigurationSectionType Section { get; private set; }

        public ConfigurationOptionType Option { get; private set; }

        /// <summary>The entry's id within section and option, or null.</summary>
        public string Id { get; private set; }
    }

    /// <summary>
    /// Pairs a key with its typed value; both setters are public, so the key and the value can be
    /// set separately.
    /// </summary>
    public class ConfigurationEntry<T>
    {
        public ConfigurationEntryKey Key { get; set; }

        public T Value { get; set; }
    }

    /// <summary>
    /// Declares no members, so passing an instance carries no settings of its own.
    /// </summary>
    public class GetConfigurationOptions
    {
    }
}
