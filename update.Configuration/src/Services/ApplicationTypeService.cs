/*
 * Works out which kind of application a configuration belongs to by following its parent chain up
 * to the root configuration and mapping that root's name to an ApplicationType. GetApplicationType
 * first finds the root within the supplied list and then maps it, so a broken chain and an unknown
 * root name both end in ApplicationType.Undefined.
 */
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;

namespace update.Configuration.Services
{
    [Export(typeof(IApplicationTypeService), Scope = "update/Session/Configuration")]
    internal sealed class ApplicationTypeService : IApplicationTypeService
    {
        #region IApplicationTypeService Members

        public ApplicationType GetApplicationType(ConfigurationInfo configuration, IEnumerable<ConfigurationInfo> allConfigurations)
        {
            ConfigurationInfo rootConfiguration = GetRootConfiguration(configuration, allConfigurations);
            return GetApplicationTypeFromRootConfigurationName(rootConfiguration);
        }

        #endregion

        private static ApplicationType GetApplicationTypeFromRootConfigurationName(ConfigurationInfo rootConfiguration)
        {
            // A null root comes from a parent id that matched no entry in the supplied list.
            if (rootConfiguration == null)
            {
                return ApplicationType.Undefined;
            }
            // Names must match exactly and case-sensitively; any other name, such as a lowercase
            // "update_default", gives Undefined.
            switch (rootConfiguration.Name)
            {
                case "update.tablet":
                    return ApplicationType.Tablet;
                case "UPDATE_DEFAULT":
                    return ApplicationType.Standard;
                case "update.ras":
                    return ApplicationType.Ras;
                default:
                    return ApplicationType.Undefined;
            }
        }

        /// <summary>
        /// Follows ParentId links until one is negative, which marks the root. For example, config
        /// 7 with ParentId 3 and config 3 with ParentId -1 yield config 3. A parent id missing from
        /// the list yields null rather than the last config reached.
        /// </summary>
        private static ConfigurationInfo GetRootConfiguration(ConfigurationInfo configuration, IEnumerable<ConfigurationInfo> configurations)
        {
            ConfigurationInfo currentConfiguration = configuration;
            for (; ; )
            {
                if (currentConfiguration.ParentId < 0)
                {
                    break;
                }

                currentConfiguration = configurations.FirstOrDefault(c => c.Id == currentConfiguration.ParentId);
                if (currentConfiguration == null)
                {
                    break;
                }
            }
            return currentConfiguration;
        }
    }
}
