namespace update.Web.Contracts.Offline
{
	using System.Net;

	using update.Lib.Contracts.Jobs;

	/// <summary>
	///     Interface for offline functions (client side)
	/// </summary>
	public interface IOfflineClientManager
	{
		/// <summary>
		///     Gets or sets client stationnumber
		/// </summary>
		int StationNumber { get; set; }

		/// <summary>
		///     Gets user name to authenticate at the server
		/// </summary>
		string UserName { get; }

		/// <summary>
		///     Gets password to authenticate at the server
		/// </summary>
		string Password { get; }

		/// <summary>
		///     Starts a synchronization job if it is not already running.
		/// </summary>
		/// <param name="externalJobKey">A key associated with the job. Use it to query the job from outside.</param>
		/// <param name="options">The options for synchronization.</param>
		/// <returns>Returns the started job.</returns>
		IQueuedJob StartSynchronize(string externalJobKey, SynchronizeOptions options = null);

		/// <summary>
		///     Gets ticket to authenticate at the server
		/// </summary>
		string AuthenticationTicket { get; }

		/// <summary>
		///     Gets the current cookie container of our request.
		/// </summary>
		CookieContainer CookieContainer { get; }

		/// <summary>
		///     Gets client settings.
		/// </summary>
		IOfflineClientSettings Settings { get; }

		/// <summary>
		///     Gets a value indicating whether this server manager is running on a client.
		/// </summary>
		bool IsRunningOnClient { get; }

		/// <summary>
		///     Determines if the server is reachable
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the server is reachable
		/// </returns>
		bool IsServerReachable();

		/// <summary>
		///     Decides whether this client is to reinitialize
		/// </summary>
		/// <param name="options">The options for synchronization.</param>
		/// <returns>
		///     Returns whether this client is to reinitialize
		/// </returns>
		bool IsStationToReinitialize(SynchronizeOptions options = null);

		/// <summary>
		///     Returns this client's URL
		/// </summary>
		/// <param name="addCredentials">Whether credentials should be added to the URL</param>
		/// <returns>
		///     Returns the client's URL
		/// </returns>
		string GetClientUrl(bool addCredentials);
	}
}
