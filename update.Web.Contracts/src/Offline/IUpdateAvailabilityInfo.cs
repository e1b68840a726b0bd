namespace update.Web.Contracts.Offline
{
	/// <summary>
	///     Contains available data to update.
	/// </summary>
	public interface IUpdateAvailabilityInfo
	{
		/// <summary>
		///     Count of pending updates/files.
		/// </summary>
		int FileCount { get; }

		/// <summary>
		///     Gets total count of site bytes, which needs to transmit additionally.
		/// </summary>
		long TotalBytes { get; }

		/// <summary>
		///     Gets a value indicating whether the website has the new version of Launcher
		/// </summary>
		bool HasLauncherPatches { get; }

		/// <summary>
		///     Gets the calculated Version
		/// </summary>
		string Version { get; }
	}
}
