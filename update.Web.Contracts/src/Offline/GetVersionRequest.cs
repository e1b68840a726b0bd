namespace update.Web.Contracts.Offline
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class GetVersionRequest
	{
		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }

		/// <summary>
		///     File types which are privided by client.
		/// </summary>
		public OfflineFileTypes FileTypes { get; set; }

		/// <summary>
		///     Gets or sets the belnevo-launcher.exe checksum
		/// </summary>
		public string LauncherVersion { get; set; }
	}
}
