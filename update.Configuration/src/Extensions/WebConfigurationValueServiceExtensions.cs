using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Extensions;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for <see cref="IWebConfigurationValueService" />.</summary>
    public static class WebConfigurationValueServiceExtensions
    {
        /// <summary>Gets a setting value or puts it with a default value.</summary>
        /// <param name="service">The service to extend.</param>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <returns>The setting value.</returns>
        public static int GetWebConfigValue(this IWebConfigurationValueService service, string name, int defaultValue)
        {
            // Passing null as the default lets an unset value be detected as null or empty.
            var setting = service.GetWebConfigValue(name, null);
            // Unparseable text falls back to the default, so a stored "abc" returns defaultValue.
            return string.IsNullOrEmpty(setting)
                ? defaultValue
                : setting.TryParseInt32(defaultValue);
        }

        /// <summary>Gets a setting value or puts it with a default value.</summary>
        /// <param name="service">The service to extend.</param>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <returns>The setting value.</returns>
        public static double GetWebConfigValue(this IWebConfigurationValueService service, string name, double defaultValue)
        {
            var setting = service.GetWebConfigValue(name, null);
            return string.IsNullOrEmpty(setting)
                ? defaultValue
                : setting.TryParseDouble(defaultValue, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>Gets a setting value or puts it with a default value.</summary>
        /// <param name="service">The service to extend.</param>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <returns>The setting value.</returns>
        public static bool GetWebConfigValue(this IWebConfigurationValueService service, string name, bool defaultValue)
        {
            var setting = service.GetWebConfigValue(name, null);
            // Only "false" in any case, or "0", gives false; any other non-empty text such as "no"
            // gives true.
            return string.IsNullOrEmpty(setting)
                ? defaultValue
                : (!setting.Equals("false", StringComparison.OrdinalIgnoreCase) && setting != "0");
        }

        /// <summary>Gets a setting value or puts it with a default value.</summary>
        /// <param name="service">The service to extend.</param>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <returns>The setting value.</returns>
        public static T GetWebConfigValue<T>(this IWebConfigurationValueService service, string name, T defaultValue) where T : struct
        {
            var setting = service.GetWebConfigValue(name, null);

            // An empty setting returns the default without trying to parse it.
            return !string.IsNullOrEmpty(setting)
                ? Enum<T>.Parse(setting, defaultValue)
                : defaultValue;
        }
    }
}
