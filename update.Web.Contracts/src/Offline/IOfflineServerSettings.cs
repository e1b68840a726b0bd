namespace update.Web.Contracts.Offline
{
	using System.Text.RegularExpressions;

	/// <summary>
	///     Computer specific setup
	/// </summary>
	public interface IOfflineServerSettings : IOfflineSettings
	{
		/// <summary>
		///     Gets regex for a files, which will never be synchronized downstream
		///     (DownloadFiles)
		/// </summary>
		Regex CommunicationFileDownloadExcludePattern { get; }

		/// <summary>
		///     Gets a value indicating whether Configuration files should be compressed for synchronization. Note: ini and crypt will not be compressed.
		/// </summary>
		bool CompressConfigurationFiles { get; }

		/// <summary>
		///     Gets directory for global patches
		/// </summary>
		string GlobalPatchDirectory { get; }

		/// <summary>
		///     Gets communication export arguments
		/// </summary>
		string CommunicationExportArguments { get; }

		/// <summary>
		///     Gets communication import arguments
		/// </summary>
		string CommunicationImportArguments { get; }
	}
}
