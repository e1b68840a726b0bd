namespace update.Web.Contracts.Offline
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     Contains data for offline requests. (USED BY CLIENT JS)
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
	public class CommunicationExecuteRequest
	{
		/// <summary>
		///     Initializes a new instance of the CommunicationExecuteRequest class.
		/// </summary>
		public CommunicationExecuteRequest()
		{
			// An enum property defaults to its first member, Import, so without this line a
			// request whose body omits the direction would run import only; both directions are
			// the default here.
			this.CommunicationDirection = CommunicationDirection.ImportExport;
		}

		/// <summary>
		///     Gets or sets the direction of the synchronization, e.g. import, export or both.
		/// </summary>
		public CommunicationDirection CommunicationDirection { get; set; }

		/// <summary>
		///     Gets or sets client StationNumber (Because of USSN)
		/// </summary>
		public int ClientStationNumber { get; set; }
	}
}
