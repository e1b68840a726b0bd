/*
 * Reads configuration sections through ConfigurationManager; Head uses this to find the
 * compilation section.
 */
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Web.Configuration;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ConfigurationManagerWrapper : IConfigurationManager
   {
      public object GetSection(string sectionName)
      {
         // Returns whatever object the section handler gives, or null when the section is absent.
         return ConfigurationManager.GetSection(sectionName);
      } // GetSection
   } // class ConfigurationManagerWrapper
} // namespace update.Server.Web.Wrappers
