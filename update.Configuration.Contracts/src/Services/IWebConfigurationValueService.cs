using System.Collections.Generic;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Read access to the resolved web configuration values; later layers in the priority list
	/// override earlier ones.
	/// </summary>
	public interface IWebConfigurationValueService
	{
		IEnumerable<WebConfigValue> WebConfigValues { get; }
		/// <summary>
		/// Indexer lookup by value name; its behaviour on a missing name is not fixed by this
		/// contract, so GetWebConfigValue is the way to choose between a default and an exception.
		/// </summary>
		string this[string webConfigValueName] { get; }

		///<summary>
		///Gets the web configuration value with the specified name.
		///</summary>
		///<param name="name">The name of the web configuration value to get.</param>
		///<param name="defaultValue">The default value that's returned if no such web configuration value is found. If this is <b>null</b>,
		///an exception is thrown instead if the web configuration name is not found.</param>
		///<returns>The web configuration value with the specified name.</returns>
		///<exception cref="DorteLorException"> is thrown if no such web configuration value is found and <paramref name="defaultValue"/> is <b>null</b>.</exception>
		///<remarks>
		///<para>
		///Web configuration values are built with the following priority:
		///1. main values layout (<see cref="IConfiguration.ValuesLayout"/>)
		///2. client-specific values layout (<see cref="IConfiguration.ClientValuesLayout"/>)
		///3. individual web configuration values within the main values layout
		///4. individual web configuration values within the client values layout.
		///</para>
		///<para>
		///If a field has specified an external key, special handling takes place. In this case, the web configuration parameter is not specified as
		///a fixed value but as a relative path which is resolved to a file path at runtime. For this, the service provides a bunch of replacement
		///variables for common data processing tasks, for instance web configuration parameters, the current client name or version string from the
		///assembly version. These values are filled in at a predefined location (the wildcard <c>?0?</c> in the web configuration parameter would be replaced
		///by the assembly version). Please note that the assembly version number is constructed from the version number and the build counter.
		///</para>
		///</remarks>
		string GetWebConfigValue(string name, string defaultValue = null);
	}
}
