/*
 * Reads a named configuration section as an untyped object.
 */
using System.Web.Configuration;

namespace update.Server.Web.Interfaces
{
	interface IConfigurationManager
	{
		object GetSection(string sectionName);
	}
}
