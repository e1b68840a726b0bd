/*
 * Works out one configuration's application type, given that configuration and a set of all
 * configurations.
 */
using System.Collections.Generic;

namespace update.Configuration.Contracts.Services
{
	public interface IApplicationTypeService
	{
		ApplicationType GetApplicationType(ConfigurationInfo configuration, IEnumerable<ConfigurationInfo> allConfigurations);
	}
}
