/*
 * Reads XML settings sections under the "update.crm" root. The overload that takes a path joins it
 * with "/", so "Sub" becomes "update.crm/Sub".
 */
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.Extensions
{
  /// <summary>
  /// Helpers methods for accessing CRM Xml Settings.
  /// </summary>
  static class SettingsServiceExtensions
  {
    public const string CrmRootSection = "update.crm";

    public static XmlNode GetCrmSection(this IXmlSettingsProvider settings)
    {
      return settings.GetSection(CrmRootSection);
    }

    public static XmlNode GetCrmSection(this IXmlSettingsProvider settings, string xpathSection)
    {
      return settings.GetSection(CrmRootSection + "/" + xpathSection);
    }
  } // class
} // namespace
