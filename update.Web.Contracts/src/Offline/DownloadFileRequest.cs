namespace update.Web.Contracts.Offline
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class DownloadFileRequest
	{
		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }

		/// <summary>
		///     Gets or sets file type, which is going to be downloaded
		/// </summary>
		public OfflineFileTypes FileType { get; set; }

		/// <summary>
		///     Gets or sets filename.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		///     Gets or sets the Checksum for the File.
		/// </summary>
		public string Checksum { get; set; }

		/// <summary>
		///     Gets or sets the Position in the File after which to read
		/// </summary>
		public long Position { get; set; }
	}
}
