namespace update.Web.Contracts.Offline
{
	using System.Collections.Generic;

	using update.Lib.Contracts.IO;

	/// <summary>
	///     Interface for offline functions (server side)
	/// </summary>
	public interface IOfflineServerManager
	{
		/// <summary>
		///     Gets computer setup
		/// </summary>
		IOfflineServerSettings Settings { get; }

		/// <summary>
		///     Gets information about all files available on the Server.
		/// </summary>
		/// <param name="clientStationNumber">StationNumber from the requestor</param>
		/// <param name="fileTypes">Filetypes that will be fetched in the returned list</param>
		/// <param name="tempFolder">Temporary folder used for unzip</param>
		/// <param name="launcherVersion">the checksum for the belnevo-launcher.exe</param>
		/// <returns>Local files and updates on the Server Filesystem.</returns>
		IEnumerable<BrowsedFile> GetFiles(int clientStationNumber, OfflineFileTypes fileTypes, ITempFolder tempFolder, string launcherVersion);

		/// <summary>
		///     Transfers files to the given station. Locks the communication folder if the station does not yet have all files in
		///     its import folder.
		/// </summary>
		/// <param name="clientStationNumber">station number of the destination client</param>
		/// <param name="userName">User name for synchronization authentication</param>
		/// <param name="password">Password for synchronization authentication</param>
		/// <param name="direction">Direction for synchronization execution</param>
		void CommunicationExecute(int clientStationNumber, string userName, string password, CommunicationDirection direction);

		/// <summary>
		///     Maps a file computer path to a server temporary file
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="stationNumber">Station number</param>
		/// <returns>
		///     Returned mapped path to server temporary input file
		/// </returns>
		string MapInputCommunicationPath(string fileName, int stationNumber);

		/// <summary>
		///     Gets information about updates on the Server Filesystem.
		/// </summary>
		/// <param name="clientStationNumber">StationNumber from the requestor</param>
		/// <param name="fileTypes">Filetypes that will be fetched in the returned list</param>
		/// <param name="tempFolder">Temporary folder used for unzip</param>
		/// <param name="launcherVersion">the checksum for the belnevo-launcher.exe</param>
		/// <returns>Amount of updates and total filesize in bytes.</returns>
		IUpdateAvailabilityInfo GetAvailabilityInfo(int clientStationNumber, OfflineFileTypes fileTypes, ITempFolder tempFolder, string launcherVersion);

		/// <summary>
		///     Gets a string representing the corresponding full path on the server filesystem
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <param name="fileType">The file type.</param>
		/// <param name="stationNumber">The station number.</param>
		/// <param name="tempFolder">The temporary folder.</param>
		/// <returns>
		///     a string representing the corresponding full path on the server filesystem
		/// </returns>
		string GetFullPath(string fileName, OfflineFileTypes fileType, int stationNumber, ITempFolder tempFolder);

		/// <summary>
		///     Acknowledges a file after synchronization
		/// </summary>
		/// <param name="file">
		///     A file from an <see cref="AcknowledgedClient" />
		/// </param>
		/// <param name="stationNumber">
		///     A station number
		/// </param>
		/// <param name="tempFolder">
		///     A temporary folder to use for interim storage
		/// </param>
		void AcknowledgeFile(AcknowledgedFile file, int stationNumber, ITempFolder tempFolder);
	}
}
