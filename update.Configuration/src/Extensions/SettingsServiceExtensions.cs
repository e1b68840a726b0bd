/*
 * Gives XML settings providers a shortcut to the configuration's root section, which is looked up
 * under the fixed name held in ConfigurationRootSection.
 */
#region Using Directives

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Lib.Contracts.Services;

#endregion

namespace update.Configuration.Extensions
{
    static class SettingsServiceExtensions
    {
        public const string ConfigurationRootSection = "update.configuration";

        public static XmlNode GetConfigurationSection(this IXmlSettingsProvider settings)
        {
            return settings.GetSection(ConfigurationRootSection);
        }
    }
}
