namespace update.Crm.Contracts {

	using update.Lib.Contracts;
	using update.Crm.Core.Contracts;

	/// <summary>
	/// Holds the data sent by a client when logging in.
	/// </summary>
	public class LoginRequest {

		/// <summary>
		/// Gets or sets the login name.
		/// </summary>
		/// <value>The login name.</value>
		public string LoginName { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		/// <value>The language.</value>
		public LanguageUid Language { get; set; }

		/// <summary>
		/// Gets or sets the standard name of the client's time zone.
		/// </summary>
		/// <value>The standard name of the time zone.</value>
		public string TimeZoneStandardName { get; set; }

		/// <summary>
		/// Gets or sets the login options.
		/// </summary>
		/// <value>The login options.</value>
		public LoginOptions Options { get; set; }

		/// <summary>
		/// Gets or sets the type of the application logging in.
		/// </summary>
		/// <value>The type of the application.</value>
		public ApplicationType? ApplicationType { get; set; }

		/// <summary>
		/// Gets or sets the user agent.
		/// </summary>
		/// <value>The user agent.</value>
		public string UserAgent { get; set; }

		/// <summary>
		/// Gets or sets the user type.
		/// </summary>
		/// <value>The user type.</value>
		public string UserType { get; set; }
	}
}
