namespace update.Web.Contracts.Offline
{
	/// <summary>
	///     Defines the direction of a synchronization
	/// </summary>
	public enum CommunicationDirection
	{
		/// <summary>
		///     Import only
		/// </summary>
		Import,
		Imports = Import,

		/// <summary>
		///     Export only
		/// </summary>
		Export,
		Exports = Export,

		/// <summary>
		///     Import and export
		/// </summary>
		ImportExport
	}
}
