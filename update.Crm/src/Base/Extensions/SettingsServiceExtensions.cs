/*
 * Extension methods on IXmlSettingsProvider that pass fixed section paths to GetSection, one for
 * each of the two root names.
 */
using System.Xml;
using update.Crm.Base;
using update.Lib.Contracts.Services;

namespace update.Crm.Base.Extensions
{
    internal static class SettingsServiceExtensions
    {
        public const string CrmBaseRootSection = "update.crm.base";
        public const string CrmBaseServicesSection = "update.crm.base/Services";

        public const string CrmCoreRootSection = "update.crm.core";

        public static XmlNode GetCrmBaseSection(this IXmlSettingsProvider settings)
        {
            return settings.GetSection(CrmBaseRootSection);
        }

        public static XmlNode GetCrmCoreSection(this IXmlSettingsProvider settings)
        {
            return settings.GetSection(CrmCoreRootSection);
        }

        /// <summary>
        /// Joins the base root and the relative path with a slash, so "Services" becomes
        /// "update.crm.base/Services", the same string as CrmBaseServicesSection.
        /// </summary>
        public static XmlNode GetCrmBaseSection(this IXmlSettingsProvider settings, string xpathSection)
        {
            return settings.GetSection(CrmBaseRootSection + "/" + xpathSection);
        }
    }
}
