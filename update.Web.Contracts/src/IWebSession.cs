namespace update.Web.Contracts
{
	using System.Collections.Generic;
	using System.Web;

	using update.Crm.Contracts;
	using update.Lib.Contracts;
	using update.Lib.Contracts.IO;
	using update.Web.Contracts.Services;

	/// <summary>
	///     Interface for the user session
	/// </summary>
	public interface IWebSession : IApplicationSession<IWebApplication>
	{
		/// <summary>
		///     Gets the path to the temporary folder
		/// </summary>
		/// <value>Folder path</value>
		ITempFolder TempStorage { get; }

		/// <summary>
		/// The GetTempStorage retrieves the temporary storage for the station specified by stationNumber
		/// </summary>
		/// <param name="stationNumber"> The station number param is used to retrieve the right temporary storage </param>
		/// <returns> The temporary storage folder details </returns>
		ITempFolder GetClientStationTempStorage(int stationNumber);

		/// <summary>
		/// The GetTempStorage retrieves the temporary storage for the clientStationNumber specified
		/// </summary>
		/// <param name="clientStationNumber"> The clientStationNumber param used to retrieve some temporary storage folder path </param>
		/// <returns>The temporary storage folder details</returns>
		ITempFolder GetTempStorage(int clientStationNumber);

		/// <summary>
		/// Performs a login.
		/// </summary>
		/// <param name="httpContext">The HTTP context.</param>
		/// <returns>Returns true if user has logged in, otherwise false</returns>
		bool Login(HttpContext httpContext);

		/// <summary>
		/// Performs a logout.
		/// </summary>
		void Logout();

		/// <summary>
		/// Ensures authentication of an HTTP request.
		/// </summary>
		/// <param name="httpContext">
		/// The HTTP context of the request at hand.
		/// </param>
		/// <param name="loginRequest">
		/// The login request is optional for ensuring a specific user when needed. You can skip this parameter completely.
		/// </param>
		void AssertAuthenticated(HttpContext httpContext, LoginRequest loginRequest = null);

		/// <summary>
		/// Read new user messages
		/// </summary>
		/// <returns>Returns the list of new messages</returns>
		IEnumerable<string> ReadNewMessages();

		/// <summary>
		/// Builds the client startup data.
		/// </summary>
		/// <returns>The startup data of the session.</returns>
		SessionStartupData BuildStartupData();
	}
}
