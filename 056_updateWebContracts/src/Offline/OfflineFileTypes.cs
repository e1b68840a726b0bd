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

		/// <summary>
		///     Global patches.
		///     Global scripts and patches are loaded from Server - so it will be copied to communication to the Client
		/// </summary>
		GlobalPatches = 2,

		/// <summary>
		///     corebase Specific patches.
		///     Scripts specific for the station will be loaded from Server - so it will be copied to communication to the Client
		/// </summary>
		StationSpecificPatches = 4,

		/// <summary>
		///     corebase and configuration (INI/Crypt) Files.
		///     These files are directly transfered to the client and will be copied back to the server, if there was another change.
		/// </summary>
		ConfigurationFiles = 8,

		/// <summary>
		///     Always download patches
		/// </summary>
		LauncherPatches = 134217728
	}
}
