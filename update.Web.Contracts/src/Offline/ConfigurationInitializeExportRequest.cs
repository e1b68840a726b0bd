namespace update.Web.Contracts.Offline
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class ConfigurationInitializeExportRequest
	{
		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }
	}
}
