/*
 * Splits a slash-separated configuration name into a ConfigurationEntryKey. The first segment must
 * parse as a section type and the second as an option type. An optional third segment becomes the
 * group. A null or empty name, fewer than two segments, or an unparsable type returns null instead
 * of throwing.
 */
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;


namespace update.Crm.Lib
{
    public static class CoreConfigurationTools
    {
        #region TryParseKey

        [CanBeNull]
        public static ConfigurationEntryKey TryParseKey([NotNull] string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            var parts = name.Split('/');
            if (parts.Length < 2)
                return null;

            ConfigurationSectionType sectionType;
            if (!Enum<ConfigurationSectionType>.TryParse(parts[0], true, out sectionType))
                return null;
            ConfigurationOptionType optionType;
            if (!Enum<ConfigurationOptionType>.TryParse(parts[1], true, out optionType))
                return null;

            // Segments after the third are ignored, so "a/b/c/d" would give the group "c". With
            // exactly two segments the group stays null.
            string group = null;
            if (parts.Length > 2)
                group = parts[2];

            return new ConfigurationEntryKey(sectionType, optionType, group);
        }

        #endregion
    }
}
