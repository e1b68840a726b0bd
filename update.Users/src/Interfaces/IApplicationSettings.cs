/*
 * Gives the users tool its saved file name, application folder and name, the current Windows user,
 * and access to configuration, all through one interface.
 */
namespace update.Users.Interfaces
{
	interface IApplicationSettings
	{
		string TargetFileName { get; }
		string BaseDirectory { get; }
		string ProductName { get; }
		string EnvironmentUserName { get; }
		string EnvironmentUserDomainName { get; }

		string GetAppSetting(string name);
		object GetConfigurationSection(string sectionName);
		string ExpandEnvironmentVariables(string text);
	}
}
