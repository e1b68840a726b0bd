namespace update.Crm.Contracts
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;

  using update.Lib.Contracts;
  using update.Lib.Contracts.Annotations;
  using update.Lib.Contracts.Services;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Core.Contracts;
  using update.Crm.Contracts.Events;
  using update.Crm.Contracts.Schema;

  using ApplicationType = update.Crm.Core.Contracts.ApplicationType;
  using ISession = update.Lib.Contracts.ISession;

  /// <summary>
  /// Encapsulates CRM business logic for the logged in user.
  /// It does not know about the UI, but external calls can trigger UI activities
  /// due to interaction handlers.
  /// </summary>
  /// <remarks>
  /// This interface is the base class for project specific session
  /// interfaces. Do not use this interface directly. For a very quick way
  /// to add a session use the code snippet "Create CRM Session Class".
  /// </remarks>
  public interface ICrmBaseSession : IApplicationSession<ICrmBaseApplication>, ISession
  {
    /// <summary>
    /// Gets the session's logged in user.
    /// </summary>
    ICrmPrincipalBase User { get; }

    /// <summary>
    /// Gets or sets the language of the session.
    /// </summary>
    LanguageUid Language { get; set; }

    /// <summary>
    /// Gets a value indicating the catalog language to use.
    /// </summary>
    LanguageUid CatalogLanguage { get; }

    /// <summary>
    /// Gets or sets a value indicating the application type to be used for e.g. URL generation.
    /// </summary>
    ApplicationType ApplicationType { get; set; }

    /// <summary>
    /// Gets the user's agent.
    /// </summary>
    string UserAgent { get; }

    /// <summary>
    /// Contains any data application module authors want to store in a session.
    /// </summary>
    /// <value>The properties dictionary of the session.</value>
    IDictionary<string, object> Properties { get; }

    /// <summary>
    /// Occurs before the handlers of <see cref="PostDispose"/> are called.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "PreDispose", Justification = "To match the Pre-/Post pattern applied to many of our events.")]
    event EventHandler PreDispose;

    /// <summary>
    /// Occurs after calling these methods: <see cref="PreDispose"/>.
    /// </summary>
    event EventHandler PostDispose;

    /// <summary>
    /// Occurs when the session's cached language has changed.
    /// </summary>
    event EventHandler LanguageChanged;

    /// <summary>
    /// Occurs when the session's application type has changed.
    /// </summary>
    event EventHandler ApplicationTypeChanged;

    /// <summary>
    /// Gets the type converter to convert data types for the database.
    /// </summary>
    ITypeConverter TypeConverter { get; }

    /// <summary>
    /// Gets a value indicating wether single sign in is used.
    /// </summary>
    /// <returns><c>True</c> if single sign in is used; otherwise <c>false</c>.</returns>
    bool IsSingleSignIn { get; }

    /// <summary>
    /// Logs in the user using the login information given by the current application user.
    /// </summary>
    /// <remarks>Instead of using this method consider calling the WCF service LoginService.Login
    /// for remote scenarios, which ensures that exactly one role for the requested user is logged in.</remarks>
    /// <param name="language">Language.</param>
    /// <param name="options">Login options.</param>
    void Login(LanguageUid language, LoginOptions options = LoginOptions.None);

    /// <summary>
    /// Logs in the user using the login information given.
    /// </summary>
    /// <param name="loginName">Login name.</param>
    /// <param name="password">Login Password.</param>
    /// <param name="language">Language.</param>
    /// <param name="options">Login options.</param>
    void Login(string loginName, string password, LanguageUid language, LoginOptions options = LoginOptions.None);

    /// <summary>
    /// Logs in the user using the credentials given by the login request.
    /// </summary>
    /// <param name="loginRequest">The login request, including user credentials login options.</param>
    void Login(LoginRequest loginRequest);

    /// <summary>
    /// Executes logout actions for subsequently used main services.
    /// </summary>
    /// <param name="options">Logout options.</param>
    void Logout(LogoutOptions options = LogoutOptions.Auto);

    /// <summary>
    /// Changes the current password for the given user.
    /// </summary>
    /// <param name="userName">User name.</param>
    /// <param name="oldPassword">The old password.</param>
    /// <param name="newPassword">The new password.</param>
    void ChangePassword(string userName, string oldPassword, string newPassword);

    /// <summary>
    /// Gets the password policy for the current logged in user.
    /// </summary>
    /// <returns>A password policy recordset.</returns>
    /// <exception cref="NotAuthenticatedException">Not authenticated.</exception>
    [CanBeNull]
    PasswordPolicy GetPasswordPolicy();

    /// <summary>
    /// Gets the password policy for the specified user.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <returns>A password policy recordset.</returns>
    /// <exception cref="ErrorException">Error while reading the password policy record.</exception>
    /// <exception cref="ArgumentException">User name may not be null or empty</exception>
    [NotNull]
    PasswordPolicy GetPasswordPolicy(string userName);

    /// <summary>
    /// Logs in the user using the ticket as authentication.
    /// This may be internal (generated by this session) as well as
    /// external (possibly coming from other services).
    /// Hence the authentication ticket has to be encrypted with the static
    /// shared enryption key.
    /// </summary>
    /// <remarks>Instead of using this method consider calling the WCF service LoginService.Login
    /// for remote scenarios, which ensures that exactly one role for the requested user is logged in.</remarks>
    /// <param name="authenticationTicket">The authentication ticket.</param>
    /// <param name="language">Language.</param>
    /// <param name="options">Login options.</param>
    void LoginFromTicket(string authenticationTicket, LanguageUid language, LoginOptions options = LoginOptions.None);

    /// <summary>
    /// Creates an authentication ticket containing the users credentials for this session.
    /// The ticket can be used to log in without any security using
    /// <see cref="AuthenticationTicketLoginHandler"/>.
    /// Hence authentication tickets should be short-lived!
    /// </summary>
    /// <remarks>The ticket will not be valid any longer if the encryption key Crypt.StaticSharedKey
    /// changes (may happen on server restart).</remarks>
    /// <returns>The authentication ticket.</returns>
    string CreateAuthenticationTicket();

    /// <summary>
    /// Decrypts an authentication ticket.
    /// </summary>
    /// <param name="ticket">The authentication ticket.</param>
    /// <returns>The decrypted ticket's credentials.</returns>
    ICredentials DecryptAuthenticationTicket(string ticket);

    /// <summary>
    /// Tells whether the current session is authenticated.
    /// </summary>
    /// <returns>Whether the current session is authenticated.</returns>
    bool IsAuthenticated();

    /// <summary>
    /// Tells whether the specified user is authenticated.
    /// </summary>
    /// <param name="loginName">Login name.</param>
    /// <param name="password">The password.</param>
    /// <returns>Whether the specified user is authenticated.</returns>
    bool IsAuthenticated(string loginName, string password);

    /// <summary>
    /// Asserts that the current session is authenticated.
    /// </summary>
    /// <exception cref="NotAuthenticatedException">Thrown if the session is not authenticated.</exception>
    void AssertAuthenticated();

    /// <summary>
    /// Occurs prior to a login to verify if a login is possible. This is needed in order to support
    /// simultaneous role logins, which have to be prevented for regular database users.
    /// </summary>
    event EventHandler<LoginEventArgs> PreLogin;

    /// <summary>
    /// Occurs after a successful login. This event can be used to fire post-processing operations
    /// immediately after login.
    /// </summary>
    /// <remarks>
    /// Not achievable: All tables are loaded in a bulk lookup operation.
    /// </remarks>
    event EventHandler<LoginEventArgs> PostLogin;

    /// <summary>
    /// Occurs prior to carrying out logout operations. This event can be used to abort logout operations in case.
    /// </summary>
    event EventHandler<LogoutEventArgs> PreLogout;

    /// <summary>
    /// Occurs after a successful logout. This event can be used to fire post-processing operations
    /// immediately after logout.
    /// </summary>
    /// <remarks>
    /// Not achievable: All tables are unloaded in a bulk lookup operation.
    /// </remarks>
    event EventHandler<LogoutEventArgs> PostLogout;

    /// <summary>
    /// Gets a database schema object attached to this session.
    /// </summary>
    IDatabaseSchema DatabaseSchema { get; }

    /// <summary>
    /// Clears all caches that rely on database content.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Gets or sets a base currency.
    /// </summary>
    /// <value>The base currency.</value>
    int BaseCurrency { get; set; }

    /// <summary>
    /// Gets the users login time zone.
    /// </summary>
    /// <value>The login time zone. <c>null</c> when the session is not logged in or no time zone is set because it was assigned from settings.</value>
    string LoginTimeZoneStandardName { get; }

    /// <summary>
    /// Builds the Locale Settings for the session.
    /// </summary>
    /// <returns>The Locale Settings.</returns>
    LocaleSettings BuildLocaleSettings();

    /// <summary>
    /// Changes the locale settings.
    /// </summary>
    /// <param name="localeSettings">New locale settings.</param>
    void ChangeLocaleSettings(LocaleSettings localeSettings);

    /// <summary>
    /// Converts a utc time to a local time depending on the user's login and this application's time zone.
    /// </summary>
    /// <param name="utcTime">
    /// Time in UTC to be converted.
    /// </param>
    /// <returns>User's local time.</returns>
    DateTime ConvertUtcToLocal(DateTime utcTime);

    /// <summary>
    /// Converts a local time to UTC time depending on the user's login and this application's time zone.
    /// </summary>
    /// <param name="localTime">
    /// Local time to be converted.
    /// </param>
    /// <returns>This application's UTC time.</returns>
    DateTime ConvertLocalToUtc(DateTime localTime);

    /// <summary>
    /// Tells whether the last login was by using an authentication ticket.
    /// </summary>
    /// <returns>True if the session is logged in but was not directly using credentials.</returns>
    bool IsLoginFromAuthenticationTicket { get; }

    /// <summary>
    /// Refreshes the current logged in users session language. Note: This method throw an exception if the user is not logged in.
    /// </summary>
    void RefreshSessionLanguage();
  }
}
