namespace update.Web.Contracts.Offline
{
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class DownloadFileAcknowledgeRequest
	{
		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }

		/// <summary>
		///     Gets or sets file type, which is was downloaded
		/// </summary>
		public OfflineFileTypes FileType { get; set; }

		/// <summary>
		///     Gets or sets filename.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		///     Gets or sets for file md5
		/// </summary>
		public string MD5 { get; set; }

		/// <summary>
		///     Gets or sets when the file was last written
		/// </summary>
		public DateTime LastWriteTime { get; set; }
	}
}
