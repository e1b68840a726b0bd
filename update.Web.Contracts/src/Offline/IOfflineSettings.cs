namespace update.Web.Contracts.Offline
{
	/// <summary>
	///     Offline settings common for client and server
	/// </summary>
	public interface IOfflineSettings
	{
		/// <summary>
		///     Gets station number used for testing. NEVER use this number in your database
		/// </summary>
		int TestingStationNumber { get; }

		/// <summary>
		///     Gets base path to communication files
		/// </summary>
		string CommunicationPath { get; }

		/// <summary>
		///     Gets executable path to communication files
		/// </summary>
		string CommunicationExecutablePath { get; }

		/// <summary>
		///     Gets a value indicating whether communication should be run automatically
		/// </summary>
		bool RunCommunication { get; }

		/// <summary>
		///     Gets a value indicating whether communication files should be removed after transfer.
		/// </summary>
		bool DeleteCommunicationFilesAfterTransfer { get; }

		/// <summary>
		///     Gets this machine’s role. Either Server or Client.
		/// </summary>
		MachineRole ThisMachinesRole { get; }
	}
}
