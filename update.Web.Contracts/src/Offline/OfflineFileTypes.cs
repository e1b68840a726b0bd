namespace update.Web.Contracts.Offline
{
	using System;

	/// <summary>
	///     Contains file types available in Browse() request.
	/// </summary>
	[Flags]
	public enum OfflineFileTypes
	{
		/// <summary>
		///     Will not download anything.
		/// </summary>
		None = 0,

		/// <summary>
		///     Communication files - In (and Out) files. File names contains station number
		///     IN FILE (startingwith i_) for our station will only be loaded. 
		///     Import performed on Client will create OUT file which will be downloaded to the server
		/// </summary>
		CommunicationFiles = 1,
		Communication = CommunicationFiles,
		/// <summary>The communication files that the server keeps for a station (its out folder).</summary>
		Server = CommunicationFiles,
		/// <summary>What BrowseFiles lists when a request names no file types.</summary>
		UpdateSet = CommunicationFiles,

		/// <summary>
		///     Global patches.
		///     Global scripts and patches are loaded from Server - so it will be copied to communication to the Client
		/// </summary>
		GlobalPatches = 2,
		/// <summary>The launcher's files in the global patch folder that are not launcher patches.</summary>
		LauncherExecutable = GlobalPatches,

		/// <summary>
		///     corebase Specific patches.
		///     Scripts specific for the station will be loaded from Server - so it will be copied to communication to the Client
		/// </summary>
		StationSpecificPatches = 4,
		Patch = StationSpecificPatches,

		/// <summary>
		///     corebase and configuration (INI/Crypt) Files.
		///     These files are directly transfered to the client and will be copied back to the server, if there was another change.
		/// </summary>
		ConfigurationFiles = 8,
		Configuration = ConfigurationFiles,
		/// <summary>Workflow definitions travel with the configuration files.</summary>
		WorkflowDefinitions = ConfigurationFiles,
		ExportedConfiguration = ConfigurationFiles,

		/// <summary>
		///     The client sends its logs.
		/// </summary>
		SendLogs = 16,

		/// <summary>
		///     Always download patches
		/// </summary>
		LauncherPatches = 134217728,
		LauncherPatch = LauncherPatches,
		/// <summary>Files that do not depend on a database, served without a login.</summary>
		AnyDatabase = LauncherPatches
	}
}
