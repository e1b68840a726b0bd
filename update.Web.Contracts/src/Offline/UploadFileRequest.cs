namespace update.Web.Contracts.Offline
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class UploadFileRequest
	{
		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }

		/// <summary>
		///     Gets or sets filename.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		///     Gets or sets the md5 of the file
		/// </summary>
		public string MD5 { get; set; }
	}
}
