namespace update.Web.Contracts.Offline
{
	using System;

	using update.Lib.Contracts.Web.Http;

	/// <summary>
	///     Offline settings of the client
	/// </summary>
	public interface IOfflineClientSettings : IOfflineSettings
	{
		/// <summary>
		///     Gets server station number
		/// </summary>
		int ServerStationNumber { get; }

		/// <summary>
		///     Gets base url of the server
		/// </summary>
		string ServerUrl { get; }

		/// <summary>
		///     Gets read/write timeout for data
		/// </summary>
		TimeSpan WebRequestReadWriteTimeout { get; }

		/// <summary>
		///     Gets timeout to use for web requests
		/// </summary>
		TimeSpan WebRequestTimeout { get; }

		/// <summary>
		///     Gets timeout to wait before retrying an aborted web request
		/// </summary>
		TimeSpan WebRequestRetryTimeout { get; }

		/// <summary>
		///     Gets maximum number of retries for a web request
		/// </summary>
		int MaxWebRequestRetries { get; }

		/// <summary>
		///     Gets uploader settings
		/// </summary>
		IHttpFileUploaderSettings UploaderSettings { get; }

		/// <summary>
		///     Gets or sets configuration path
		/// </summary>
		string ConfigurationPath { get; set; }

		/// <summary>
		///     Gets a client url
		/// </summary>
		string CommonClientUrl { get; }

		/// <summary>
		///     Gets communication arguments
		/// </summary>
		string CommunicationArguments { get; }

		/// <summary>
		/// Gets a value indicating whether the online link should be hidden or shown.
		/// </summary>
		bool HideOnlineLink { get; }

		/// <summary>
		/// Gets a value indicating whether cookies should be overtaken from
		/// the launcher.
		/// </summary>
		bool GetCookiesFromLauncher { get; }
	}
}
