namespace update.Web.Contracts.Offline
{
	/// <summary>
	///     Defines machine’s synchronization roles
	/// </summary>
	public enum MachineRole
	{
		/// <summary>
		///     The machine is a client
		/// </summary>
		Client,

		/// <summary>
		///     The machine is a server
		/// </summary>
		/// <remarks>
		///     Server might have a client configuration.
		/// </remarks>
		Server,

		OfflineClient = Client,
		WebServer = Server
	}
}
