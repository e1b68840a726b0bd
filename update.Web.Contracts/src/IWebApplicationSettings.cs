namespace update.Web.Contracts
{
	using System;

	using update.Web.Base.Contracts;

	/// <summary>
	///     Application settings for the web app. This contract allows customization of parts of the UI. 
	///     Logo and name of the application can be changed, for example.
	/// </summary>
	public interface IWebApplicationSettings
	{
		/// <summary>
		///     Gets the path to the temporary upload folder.
		/// </summary>
		/// <value>Temp path</value>
		string UploadPath { get; }

		/// <summary>
		///     Gets the path to the users' temporary folder.
		/// </summary>
		/// <remarks>This is where the temp objects created via TempStorage are placed.</remarks>
		string SessionTempPath { get; }

		/// <summary>
		///     Gets the path to the upload folder for mail merge attachments.
		/// </summary>
		/// <value>Mail Merge attachments upload path</value>
		string MailMergeUploadPath { get; }

		/// <summary>
		///     Gets the path to the mail merge templates folder which holds the MailMerge templates.
		/// </summary>
		/// <value>Mail Merge templates path</value>
		string MailMergeDownloadPath { get; }

		/// <summary>
		///     Gets a value indicating whether the user can change the phone profile during session time.
		/// </summary>
		/// <value><b>True</b> if the user can change phone profile, otherwise <b>false</b></value>
		bool CanChangePhoneProfile { get; }

		/// <summary>
		///     Gets a value indicating whether the user can change roles during session time.
		/// </summary>
		/// <value><b>True</b> if the user can change roles, otherwise <b>false</b></value>
		bool CanChangeRoles { get; }

		/// <summary>
		///     Gets a value indicating whether the user can change languages during session time.
		/// </summary>
		/// <value><b>True</b> if the user can change languages, otherwise <b>false</b></value>
		bool CanChangeLanguage { get; }

		/// <summary>
		///     Gets or sets a value indicating whether js files are loaded with version download links.
		///     js file will not be cached in the browser.
		/// </summary>
		/// <value><b>True</b> if the files should be loaded with version links, otherwise <b>false</b></value>
		JavaScriptVersionControl JavaScriptVersioning { get; set; }

		/// <summary>
		/// Gets or sets a string with the date and time of the point in time when
		/// the application was started.
		/// </summary>
		string ApplicationStartTime { get; set; }

		/// <summary>
		///     Gets the name of the application.
		/// </summary>
		/// <value>Name of the application</value>
		string Name { get; }

		/// <summary>
		///     Gets the path to the logo of the application
		/// </summary>
		/// <value>Logo path</value>
		string Logo { get; }

		/// <summary>
		///     Gets the duration of the caching of the file.
		/// </summary>
		/// <value>Cache duration</value>
		TimeSpan DocumentCacheDuration { get; }

		/// <summary>
		///     Gets the name of the map file for online help context sensitive help
		/// </summary>
		/// <value>The map file name.</value>
		string HelpMapFileName { get; }

		/// <summary>
		///     Gets a value indicating whether show login options
		/// </summary>
		/// <value><c>true</c> if show login options; otherwise, <c>false</c>.</value>
		bool ShowLoginOptions { get; }

		/// <summary>
		///     Gets a value indicating whether this application is a debugging build
		/// </summary>
		/// <value>Debug or release build</value>
		bool IsDebuggingEnabled { get; }

		/// <summary>
		/// Gets the host url.
		/// </summary>
		/// <value>The host url.</value>
		string HostUrl { get; }

		/// <summary>
		/// Gets the designer url.
		/// </summary>
		/// <value>The designer url.</value>
		string DesignerUrl { get; }

		/// <summary>
		/// Gets a value indicating if the usage of texts should be logged for debugging purposes
		/// </summary>
		bool LogTextUsage { get; }

		/// <summary>
		/// Gets the current runtime environment
		/// </summary>
		string RuntimeEnvironment { get; }

		/// <summary>
		/// Gets the thumbprint of the certificate used for authenticating the web service user
		/// </summary>
		string AuthenticationCertificateThumbprint { get; }

		/// <summary>
		/// Gets a value indicating whether the global warning is enabled. This allows temporary changes, such as requested maintenance.
		/// </summary>
		bool IsGlobalWarningEnabled { get; }

		/// <summary>
		/// Gets the global warning text.
		/// </summary>
		string GlobalWarningText { get; }

		/// <summary>
		/// Gets the global warning expiration date.
		/// </summary>
		DateTimeOffset GlobalWarningExpiration { get; }

		/// <summary>
		/// Sets the global warning. This allows a temporary warning, e.g. when maintenance is scheduled.
		/// </summary>
		/// <param name="warningMessage">The warning message.</param>
		/// <param name="warningExpiration">The warning expiration.</param>
		void SetGlobalWarning(string warningMessage, DateTimeOffset warningExpiration);

		/// <summary>
		/// Clears the global warning.
		/// </summary>
		void ClearGlobalWarning();

		/// <summary>
		/// Gets the current global warning text.
		/// </summary>
		/// <returns>The global warning text.</returns>
		string FormatCurrentGlobalWarningText();

		/// <summary>
		/// Gets a value indicating whether the web applications security features, such as CSRF protection, should be enabled.
		/// </summary>
		bool EnableCsrfProtection { get; }

		/// <summary>
		/// Gets a value indicating whether the applications IP address session protection should be enabled.
		/// </summary>
		bool EnableIpBasedSessionProtection { get; }

		/// <summary>
		/// Gets a value indicating whether the applications User-Agent header session protection should be enabled.
		/// </summary>
		bool EnableUserAgentBasedSessionProtection { get; }
	}
}
