/*
 * Manages one user's CRM session on top of a core session object, covering login (plain, single
 * sign-on, special-user and ticket-based), logout, password change, language and locale handling,
 * and silent re-login after the core session drops out of sync. Login builds LoginEventArgs, runs
 * pre-login checks and handlers, turns the args into a UserLoginRequest, logs the new core session
 * in, and only then publishes it through CoreSession and creates the principal. Logout and
 * disposal undo these steps in reverse, raising pre and post events unless the Silent option is
 * set. Core session, language and database schema are shared with other components through the
 * service container, and scopes ending in "/Logout", "/Language", "/Roles" and "/PreLogout" are
 * ended at the matching transitions.
 */
#pragma warning disable 0067
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Security;
using update.Crm.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;
using LoginRequest = update.Crm.Contracts.LoginRequest;
using ErrorUids = update.Crm.Core.Contracts.ErrorUids;

namespace update.Crm
{
	/// <summary>
	/// Exported so that the service factory creates it for ICrmBaseSession, and registers itself as
	/// principal and language provider when its session is initialised.
	/// </summary>
	[Export(typeof(ICrmBaseSession), Scope = "update/Session")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    internal sealed class CrmBaseSession : SessionBase<ICrmBaseApplication, ICrmBaseSession>, ICrmBaseSession, IPrincipalProvider, ILanguageUidProvider
	{
		#region Fields (6)

		/// <summary>
		/// Current session language. It starts as the application default and is replaced at login
		/// with the pair the core session reports; UpdateCoreLanguage may also rewrite it directly
		/// without raising events.
		/// </summary>
		private LanguageUid _language;
        /// <summary>
        /// Set from the login request at login. Changes through the public setter are only allowed
        /// while no user is authenticated.
        /// </summary>
        private ApplicationType _applicationType;
        /// <summary>
        /// Taken from the login request at login and copied into clones; it is never set anywhere
        /// else.
        /// </summary>
        private string _userAgent;

        /// <summary>
        /// Options of the current login. Logout reads it to derive default logout options and
        /// resets it to None.
        /// </summary>
        private LoginOptions _loginOptions;

        /// <summary>
        /// Created on first access of Properties.
        /// </summary>
        private IDictionary<string, object> _properties;

        /// <summary>
        /// Backing field of CoreSession; assigning through the property republishes it as a
        /// service, while CloneTo writes it directly and republishes it by hand.
        /// </summary>
        private ISession _session;

        /// <summary>
        /// Cached converter resolved lazily by TypeConverter and cleared on uninitialisation.
        /// </summary>
        private ITypeConverter _typeConverter;
        /// <summary>
        /// Principal created by UpdateUser after a successful core login and cleared on logout,
        /// core-session disposal and uninitialisation.
        /// </summary>
        private ICrmPrincipalBase _user;
        /// <summary>
        /// Password of the last successful login, stored by OnPostLogin and read by
        /// CreateAuthenticationTicket to build a ticket.
        /// </summary>
        private string _password;

        /// <summary>
        /// Browser cookie consulted for a language when a login request carries no valid language.
        /// </summary>
        private const string LanguagePreferenceCookieName = "LanguagePreference";

        /// <summary>
        /// Root service scope of the session; suffixes such as "/Logout", "/Language" and "/Roles"
        /// form the child scopes that are ended on the matching events.
        /// </summary>
        internal const string Scope = "update/Session/CrmBase";

        /// <summary>
        /// Verwaltet die Erneuerung des Session-Tokens an Hand von Login- und Passwortaus der fachlichen Zugangskennung.
        /// </summary>
        private UserLoginRequest _lastSuccessfulCoreLoginRequest;
        /// <summary>
        /// Serialises the check-and-relogin sequence in AssertAuthenticated, so that two threads do
        /// not both replace the core session at once.
        /// </summary>
        private readonly object _lockForAuthenticationAssertion = new object();

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Sets the service scope before any service is registered, so InitSession can use it for
        /// the scoped services it adds.
        /// </summary>
        public CrmBaseSession(ICrmBaseApplication application)
			: base(application)
		{
            ServiceScope = Scope;
			_language = Application.DefaultLanguage;
		}

		#endregion Constructors

		#region Properties (18)

		/// <summary>
		/// Narrows the base application to the concrete type, which exposes the core application,
		/// special-user credentials and password policies.
		/// </summary>
		private CrmBaseApplication Application
		{
			get { return (CrmBaseApplication) base.Application; }
		}

        /// <summary>
        /// Null while nobody is logged in; throws once the session is disposed, rather than
        /// returning a stale principal.
        /// </summary>
        public ICrmPrincipalBase User
        {
            [DebuggerStepThrough]
            get
            {
                if (State == ComponentState.Disposed)
                {
                    throw new ObjectDisposedException("CrmBaseSession");
                }

                return _user;
            }
        }

        /// <summary>
        /// Setting an equal value does nothing; any other value updates the field, then pushes it
        /// to the core session and raises the change notifications through RefreshSessionLanguage.
        /// </summary>
        public LanguageUid Language
        {
            [DebuggerStepThrough]
            get { return _language; }
            [DebuggerStepThrough]
            set
            {
                // The equality check stops redundant schema refreshes and scope endings when the
                // same language is assigned again, which login does routinely.
                if (_language.Equals(value))
                {
                    return;
                }

                _language = value;
                // The field must already hold the new value, because UpdateCoreLanguage reads it
                // rather than taking a parameter.
                RefreshSessionLanguage();
            }
        }

        /// <summary>
        /// Converts the core session's catalog language through the languages service; it throws
        /// when no core session exists.
        /// </summary>
        public LanguageUid CatalogLanguage
        {
            [DebuggerStepThrough]
            get { return Services.Get<ILanguagesService>().ToLanguageUid(SafeCoreSession.CatalogLanguage); }
        }

        public ApplicationType ApplicationType
        {
            [DebuggerStepThrough]
            get { return _applicationType; }
            // Rejecting changes once _user is set keeps the application type fixed for the
            // lifetime of an authenticated login; login itself writes the field directly instead.
            set
            {
                if (_user != null)
                {
                    throw new InvalidOperationException("Failed to set application type! The application type must not be changed once a user is authenticated with a session!");
                }

                if (_applicationType == value)
                {
                    return;
                }

                _applicationType = value;
                OnApplicationTypeChanged();
            }
        }

        public string UserAgent
        {
            [DebuggerStepThrough]
            get { return _userAgent; }
        }

        /// <summary>
        /// Lazily created bag for arbitrary per-session values; it is never cleared by logout.
        /// </summary>
        public IDictionary<string, object> Properties
        {
            [DebuggerStepThrough]
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, object>();
                }

                return _properties;
            }
        }

        /// <summary>
        /// Resolves the schema from the container on each call. Because the schema is registered in
        /// the "/Logout" scope, the first call after a logout builds a new one.
        /// </summary>
        public IDatabaseSchema DatabaseSchema
        {
            [DebuggerStepThrough]
            get
            {
                if (State == ComponentState.Disposed)
                {
                    throw new ObjectDisposedException("CrmBaseSession");
                }

                return Services.Get<IDatabaseSchema>();
            }
        }

		#endregion Properties

        #region Events

        /// <summary>
        /// Raised only when the session is uninitialised with reason Disposed, before and after the
        /// core session is logged out and released.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "PreDispose", Justification = "To match the Pre-/Post pattern applied to many of our events.")]
        public event EventHandler PreDispose;
        public event EventHandler PostDispose;

        /// <summary>
        /// Raised from OnLanguageChanged after the schema mapping has been refreshed.
        /// </summary>
        public event EventHandler LanguageChanged;
		public event EventHandler ApplicationTypeChanged;

		#endregion Events

		#region Methods

		#region Public methods

		/// <summary>
		/// Asks the core session to refresh everything; it throws InvalidOperationException when no
		/// core session exists.
		/// </summary>
		public void Refresh()
		{
			SafeCoreSession.Refresh(new RefreshOptions
			                    	{
			                    		All = true
			                    	});
		}

        /// <summary>
        /// Falls back to the anonymous principal so that consumers of IPrincipalProvider receive a
        /// non-null principal before login.
        /// </summary>
        IPrincipal IPrincipalProvider.Principal
        {
            get { return _user ?? Permission.AnonymousPrincipal; }
        }


        /// <summary>
        /// Creates a copy of a loaded session in another service container, copying language,
        /// application type and user agent, then cloning the core session and principal when
        /// present. Fields not copied here, such as the stored password, login options and last
        /// login request, start at their defaults in the clone.
        /// </summary>
        public object CloneTo(IServiceContainer target)
        {
            if (State != ComponentState.Loaded)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Failed to clone a session that is in state '{0}'! Only session in state 'Loaded' can be cloned.",  State));
            }

            // The factory creates the instance against this session's application, and the cast
            // relies on the factory returning this concrete type.
            var clone = (CrmBaseSession) target.Get<IServiceFactory>().CreateInstance<ICrmBaseSession>(Application);

            clone._language = new LanguageUid(_language);
            clone._applicationType = _applicationType;
            clone._userAgent = _userAgent;
            // Init and Load run before the core session is attached, so InitSession registers the
            // clone's providers and scoped services in the target container first.
            clone.Init(target);
            clone.Load();

            if (_session != null)
            {
                // The core session is cloned through ICloneable and assigned to the field, so
                // OnCoreSessionChanged is called explicitly to publish it in the clone's
                // container.
                clone._session = (ISession) ((ICloneable) _session).Clone();
                clone.OnCoreSessionChanged();
            }

            if (_user != null)
            {
                clone._user = (ICrmPrincipalBase) ((ICloneable) _user).Clone();
            }

            return clone;
        }

        #endregion Public methods

        #region Login/Logout (SESSION)
        #region Methodendeklarationen
        /// <summary>
        /// Raised by OnPreLogin, OnPostLogin, OnPreLogout and OnPostLogout unless the corresponding
        /// Silent option is set; matching event-hub events are raised right after them.
        /// </summary>
        public event EventHandler<LoginEventArgs> PreLogin;
        public event EventHandler<LoginEventArgs> PostLogin;

        public event EventHandler<LogoutEventArgs> PreLogout;
        public event EventHandler<LogoutEventArgs> PostLogout;
        #endregion

        #region Login

        /// <summary>
        /// With no login name the request takes the single sign-on branch of Login(LoginRequest),
        /// using the current thread principal.
        /// </summary>
        public void Login(LanguageUid language, LoginOptions options)
        {
            Login(new LoginRequest
                  {
                      Language = language,
                      Options = options
                  });
        }
        /// <summary>
        /// Wraps explicit credentials in a LoginRequest; a name starting with "Special:" is treated
        /// as a special-user login and needs the SpecialUser option.
        /// </summary>
        public void Login(string loginName, string password, LanguageUid language, LoginOptions options)
        {
            Login(new LoginRequest
                  {
                      LoginName = loginName,
                      Password = password,
                      Language = language,
                      Options = options
                  });
        }
        
        /// <summary>
        /// Login anhand eines <see cref="LoginRequest">LoginRequest-Objektes</see>.
        /// </summary>
        /// <param name="loginRequest">
        /// Eine Instanz der Klasse <see cref="LoginRequest">LoginRequest</see> mit den Informationen,
        /// die fuer die Anmeldung benoetigt werden.
        /// </param>
        public void Login(LoginRequest loginRequest)
		{
			// A disposed session cannot log in again, because its services and events have been
			// torn down.
			if (State == ComponentState.Disposed)
			{
				throw new ObjectDisposedException("CrmBaseSession");
			}

            /*
             *  CM-57401: Folgende Überlegungen:
             *  Login-Band-Beschreibung:
             *      Login mit LoginName leer wird folgendermaßen interpretiert:
             *          0) Prüfung auf STRUSER.LOGIN_FLAG2 & 0x10 == 0 (Single Sign On-Login-Flag)
             *          1) Aktuell angemeldeten Benutzer -> Username_can "*%<Benutzer>";Passwort_can "<Domäne>"
             *          Login mit LoginName ungleich leer
             *          2) Login-Name wird mit <Benutzername>-Schema abgeglichen
             *          3) SpecialUser-Login mit LoginName-Schema "Special:<SpecialUserType>
             *      -> Im Login-Backend sollen weiterhin die Logins so wie oben geschehen.
             *         Der einzig sinnvolle Ort ist Single Sign-On-Login bzw. Special-Login.
             *         Der einzig sinnvolle Ort ist daher CrmBaseSession.Login.
             */
            string loginName = loginRequest.LoginName,
                   password = loginRequest.Password;
            // An empty login name selects single sign-on: the current thread principal becomes the
            // login name with a "*%" prefix, and its domain becomes the password.
            // CreateLoginRequest later checks this pair against the principal again.
            if (string.IsNullOrEmpty(loginRequest.LoginName))
            {
                /*
                 * Prüfung auf STRUSER.LOGIN_FLAG2 & 0x10 == 0 (Single Sign On-Login-Flag)
                 */
                if (!UserTools.IsSingleSignInPossible())
                    throw new AccessDeniedException("Single sign-on is not possible because no trusted user has been authenticated.");
                // Aktuell angemeldeten Benutzer -> Username_can "*%<Benutzer>";Passwort_can "<Domäne>"
                var trustedUserName = Thread.CurrentPrincipal.Identity.Name;
                string trustedDomainName, trustedUserLoginName;
                var posOfDomainNameEnd = trustedUserName.IndexOf('\\');
                if (posOfDomainNameEnd >= 0) // mit Domänen-Präfix
                {
                    trustedUserLoginName = trustedUserName.Substring(posOfDomainNameEnd + 1); // hinter dem '\'
                    trustedDomainName = trustedUserName.Substring(0, posOfDomainNameEnd); // vor dem '\'
                }
                else // ohne Domain-Präfix
                {
                    trustedUserLoginName = trustedUserName;
                    trustedDomainName = String.Empty;
                }
                loginName = String.Format(CultureInfo.InvariantCulture, "{0}{1}", "*%", trustedUserLoginName);
                password = trustedDomainName;
            }
            else if (loginRequest.LoginName.StartsWith("Special:", StringComparison.CurrentCulture))
            {
                /* 
				 * CM-61120: Special-Logins nur zulassen, wenn dies ausdrücklich angefragt wird.
				 * Andernfalls wird die LoginName bezüglich der Special-Schreibweise ja manipuliert, ohne dass dies gewünscht ist.
				 * Folglich wuerde auch in der weiteren Login-Kette nicht die Special-UserType-Geschichte ausgeführt.
				 */
                if ((loginRequest.Options & LoginOptions.SpecialUser) == 0)
                {
                    throw new AccessDeniedException("Authentication with special users is prohibited.");
                }
                // For example "Special:Admin" gives special user type "Admin", whose configured
                // credentials then replace the login name and password.
                var specialUserType = loginRequest.LoginName.Substring("Special:".Length);
                ICredentials credentials;
                if (!Application.TryGetSpecialUserCredentials(specialUserType, out credentials))
                {
                    throw new InvalidLoginException(string.Format(CultureInfo.InvariantCulture,
                                                                   "Authentication with special user '{0}' failed. This special user has not been configured.",
                                                                   specialUserType));
                }
                Log.Current.InfoFormat(LogFacilities.Authentication, "Login with special user type '{0}' using user name '{1}'.", specialUserType, credentials.UserName);
                loginName = credentials.UserName;
                password = credentials.Password;
            }

            //aufräumen bei vorheriger anmeldung
            if (IsAuthenticated())
            {
                // A new login on an authenticated session first logs out the previous user with
                // options derived from that user's login options, so pre and post logout events
                // fire before the new login.
                Logout(LogoutOptions.Default);
            }

            // When the request carries no application type, the application's type is used.
            var args = new LoginEventArgs
                       {
                           LoginName = loginName,
                           Password = password,
                           Language = loginRequest.Language,
                           TimeZoneStandardName = loginRequest.TimeZoneStandardName,
                           ApplicationType = loginRequest.ApplicationType ?? Application.ApplicationType,
                           Options = loginRequest.Options,
                           UserAgent = loginRequest.UserAgent,
                           UserType = loginRequest.UserType
                       };

            // An invalid request language may be replaced by the LanguagePreference cookie of the
            // current HTTP request.
            args.Language = DefineLanguageUsingHttpCookie(args.Language);

            // Runs outside the try block, so a rejection by the reserved-name check or by a
            // pre-login handler throws without PostLogin being raised.
            OnPreLogin(args);

            try
            {
                // A fresh core session is created for each login; the inner Login either publishes
                // it or disposes it on failure.
                Login(CreateCoreSession(), args);
            }
            catch (InvalidLoginException ex)
            {
                // The error is copied into the args so post-login handlers can see why the login
                // failed before the exception propagates; exceptions of other types skip
                // PostLogin.
                args.ErrorUid = ex.ErrorUid;
                args.ErrorMessage = ex.Message;
                OnPostLogin(args);
                throw;
            }
            catch (Core.Contracts.CoreException ex)
            {
                // Core error codes are mapped to ErrorUids before the failed post-login
                // notification is raised.
                args.ErrorUid = ErrorUids.FromCoreErrorCode(ex.ErrorCode);
                args.ErrorMessage = ex.Message;
                OnPostLogin(args);
                throw;
            }

            // Handlers may already have set an ErrorUid; success is written only when nothing was
            // set, so a handler's value is not overwritten here.
            if (!args.ErrorUid.HasValue)
            {
                args.ErrorUid = ErrorUids.Default.Success;
                args.ErrorMessage = null;
            }

            // OnPostLogin can still fail the login, disposing the core session and throwing, if a
            // post-login handler throws or sets an error.
            OnPostLogin(args);
		}

        /// <summary>
        /// Returns the language based on the http cookie LanguagePreference if the given language is invalid.
        /// </summary>
        /// <param name="language">A language.</param>
        /// <returns>The given language if it is valid; or the language as found in the http cookie, or, if no cookie is found, the given language.</returns>
        private static LanguageUid DefineLanguageUsingHttpCookie(LanguageUid language)
        {
            // The cookie is only a fallback: a valid language, or no HTTP context at all, returns
            // the argument unchanged.
            if (language.IsValid || HttpContext.Current == null)
            {
                return language;
            }

            // A missing cookie leaves the invalid language as it is; ApplyDefaultLanguage may
            // replace it after login.
            var cookie = HttpContext.Current.Request.Cookies[LanguagePreferenceCookieName];

            if (cookie == null)
            {
                return language;
            }

            var cookieValue = cookie.Value;

            try
            {
                // Any parse failure is swallowed, and the cookie is overwritten in the response
                // with an expiry of now so the browser drops it; the original language is then
                // returned.
                return LanguageUid.Parse(cookieValue);
            }
// ReSharper disable EmptyGeneralCatchClause
            catch (Exception)
            {   
                /* It is not a problem if the value of the cookie is invalid.
                 * We just make sure that the cookie is invalidated and than
                 * use the given language instead */

                HttpContext.Current.Response.AppendCookie(new HttpCookie(LanguagePreferenceCookieName) { Expires = DateTime.Now });
            }
            // ReSharper restore EmptyGeneralCatchClause

            return language;
        }

        #endregion

        #region Logout

        /// <summary>
        /// Requires an authenticated core session. Pre-logout handlers may veto the logout;
        /// afterwards the core session is disposed and all login state is cleared, whether the core
        /// logout succeeded or not.
        /// </summary>
        public void Logout(LogoutOptions options = LogoutOptions.Default)
        {
            if (State == ComponentState.Disposed)
            {
                throw new ObjectDisposedException("CrmBaseSession");
            }

            if (!IsAuthenticated())
            {
                throw new InvalidOperationException("Method Logout() must not be called without a user being authenticated.");
            }

            // Default is resolved from the options used at login: a SpecialUser login becomes a
            // SpecialUser logout, and a Silent login becomes a Silent logout, so for example
            // SpecialUser|Silent maps to SpecialUser|Silent.
            if (options == LogoutOptions.Default)
            {
                options = LogoutOptions.None;

                if ((_loginOptions & LoginOptions.SpecialUser) != 0)
                {
                    options |= LogoutOptions.SpecialUser;
                }

                if ((_loginOptions & LoginOptions.Silent) != 0)
                {
                    options |= LogoutOptions.Silent;
                }
            }

            // Captured before the events run so the same instance is logged out and disposed even
            // if handlers change CoreSession.
            var session = SafeCoreSession;
            var args = new LogoutEventArgs
                       {
                           Options = options,
                           LoginName = User.LoginName
                       };

            // Called before the core logout, so a handler that throws or sets an error leaves the
            // user logged in.
            OnPreLogout(args);

            try
            {
                // The catch blocks below run before the finally block, so failure notifications
                // still see the core session and user.
                session.Logout();
            }
            catch (Core.Contracts.CoreException ex)
            {
                // The mapped code is reported to post-logout handlers, and ExceptionTools may
                // replace the core exception with a translated one before the original is
                // rethrown.
                args.ErrorCode = ErrorUids.FromCoreErrorCode(ex.ErrorCode);
                OnPostLogout(args);
                ExceptionTools.ThrowIfTransformed(ex, "Failed to logout.");
                throw;
            }
            catch (Exception)
            {
                // Any other failure is reported with the generic exception ErrorUid.
                args.ErrorCode = ErrorUids.Default.Exception;
                OnPostLogout(args);
                throw;
            }
            finally
            {
                try
                {
                    // Disposal failures are only logged, so the state below is reset even when the
                    // core session cannot be released cleanly.
                    session.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Authentication, "Failed to dispose the core session during logout. Continuing ...", ex);
                }
                // Assigning through the property also republishes a null core session in the
                // service container.
                CoreSession = null;
                _user = null;
                _loginOptions = LoginOptions.None;
            }

            // Success is only reported when the core logout did not throw.
            args.ErrorCode = ErrorUids.Default.Success;
            OnPostLogout(args);
        }

        #endregion

        #region ChangePassword

        /// <summary>
        /// Runs the pre and post change-password hub events around the change. Without a core
        /// session, a temporary one is logged in with the special user credentials configured for
        /// type "Special" and disposed afterwards; otherwise the current core session performs the
        /// change.
        /// </summary>
        public void ChangePassword(string userName, string oldPassword, string newPassword)
        {
            var args = new ChangePasswordEventArgs
                       {
                           UserName = userName,
                           OldPassword = oldPassword,
                           NewPassword = newPassword
                       };

            // Get is used rather than TryGet, so the event hub must be registered for password
            // changes.
            var events = Services.Get<IEventHub>();

            var preChangePasswordEvent = events.TryGetEvent<ChangePasswordEventArgs>("/Session/PreChangePassword");

            if (preChangePasswordEvent != null)
            {
                preChangePasswordEvent.Raise(this, args);
            }

            // The temporary session is never published through CoreSession, and the using block
            // disposes it even if the change fails.
            if (CoreSession == null)
            {
                using (ISession session = CreateCoreSession())
                {
                    try
                    {
                        ICredentials credentials;

                        // Without credentials for type "Special" the change is refused before any
                        // core call is made.
                        if (!Application.TryGetSpecialUserCredentials("Special", out credentials))
                        {
                            throw new AccessDeniedException("Failed to change password. No special user credentials for user type 'Special' are available.");
                        }

                        session.Login(new UserLoginRequest
                                      {
                                          IsSpecialUserLogin = true,
                                          Language = Language.Code,
                                          Password = credentials.Password,
                                          Username = credentials.UserName
                                      });

                        session.ChangePassword(args.UserName,
                                               args.OldPassword,
                                               args.NewPassword);
                    }
                    catch (Exception ex)
                    {
                        // Core exceptions are turned into translated or PasswordException errors;
                        // other exceptions are passed to the helper as null and rethrown
                        // unchanged.
                        HandleChangePasswordException(ex as Core.Contracts.CoreException, args);
                        throw;
                    }
                }
            }
            else
            {
                try
                {
                    CoreSession.ChangePassword(args.UserName,
                                               args.OldPassword,
                                               args.NewPassword);
                }
                catch (Exception ex)
                {
                    HandleChangePasswordException(ex as Core.Contracts.CoreException, args);
                    throw;
                }
            }

            // Reached only when the change succeeded, since every failure path rethrows.
            var postChangePasswordEvent = events.TryGetEvent<ChangePasswordEventArgs>("/Session/PostChangePassword");

            if (postChangePasswordEvent != null)
            {
                postChangePasswordEvent.Raise(this, args);
            }
		}


        /// <summary>
        /// Returns null when nobody is logged in, rather than asking the application for a policy.
        /// </summary>
        public PasswordPolicy GetPasswordPolicy()
        {
            if (User != null)
            {
                return Application.GetPasswordPolicy(User.UserName);
            }

            return null;
        }
        public PasswordPolicy GetPasswordPolicy(string userName)
        {
            return Application.GetPasswordPolicy(userName);
        }
        #endregion

        #region Weitere Login-Operationen
        /// <summary>
        /// A core session counts as authenticated when its SessionId is zero or more; for example
        /// SessionId -1 reports false.
        /// </summary>
        public bool IsAuthenticated()
        {
            var coreSession = CoreSession;
            return coreSession != null && coreSession.SessionId >= 0;
        }

        /// <summary>
        /// Delegates the credential comparison to the core session and is false when no core
        /// session exists.
        /// </summary>
        public bool IsAuthenticated(String loginName, String password)
        {
            var coreSession = CoreSession;
            return coreSession != null && coreSession.IsLoggedIn(loginName, password);
        }

        /// <summary>
        /// Confirms the core session is still logged in, rebuilding it with the last successful
        /// login request when needed, then raises the "/Session/AssertAuthenticated" hub event if a
        /// hub and the event exist.
        /// </summary>
        public void AssertAuthenticated()
        {
            // Backend-Ticket 29099 Handle as a special case: Session might be out of sync if the last request has timed out.
            try
            {
                // AssertLoggedIn returning true is handled as a lost session and answered with a
                // silent relogin inside the lock.
                lock (_lockForAuthenticationAssertion)
                {
                    if (CoreSession.AssertLoggedIn())
                    {
                        TrySilentRelogin();
                    }
                }
            }
            catch (Core.Contracts.CoreException e)
            {
                var throwException = true;
                // A UserNotLoggedIn error is recovered only for single sign-on logins, recognised
                // by the "*%" prefix on the stored login name; for any other error or login the
                // exception is translated and rethrown.
                if (e.ErrorCode == (int)Core.Contracts.ErrorCode.UserNotLoggedIn && _lastSuccessfulCoreLoginRequest != null &&
                    _lastSuccessfulCoreLoginRequest.Username != null && _lastSuccessfulCoreLoginRequest.Username.StartsWith("*%", StringComparison.CurrentCulture))
                {
                    // We might be able to recover from this by silently logging out and in again as a single sign-in user.
                    TrySilentRelogin();
                    // When the relogin itself fails, TrySilentRelogin throws InvalidLoginException
                    // and this flag is never reached.
                    throwException = false;
                }

                if (throwException)
                {
                    ExceptionTools.ThrowIfTransformed(e);
                    throw;
                }
            }

            // Authentication event
            var events = Services.TryGet<IEventHub>();

            // Without an event hub the assertion ends quietly once the session check has passed.
            if (events == null)
                return;

            var preAssertAuthenticatedEvent = events.TryGetEvent<EventArgs>("/Session/AssertAuthenticated");

            if (preAssertAuthenticatedEvent != null)
                preAssertAuthenticatedEvent.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replays the last successful login request on a new core session and replaces CoreSession
        /// with it only when the new session reports the same RepId as the current user.
        /// </summary>
        private void TrySilentRelogin()
        {
            if (_lastSuccessfulCoreLoginRequest == null)
            {
                throw new InvalidLoginException("Session is not valid anymore.");
            }

            var session = CreateCoreSession();
            var lastRequest = _lastSuccessfulCoreLoginRequest;
            // The stored request is cleared before the attempt, so a failed relogin leaves it null
            // and any later attempt fails immediately with "Session is not valid anymore.".
            _lastSuccessfulCoreLoginRequest = null;
            try
            {
                // The replayed request uses the session's current language code, and its resource
                // handle is reset to zero.
                lastRequest.Language = Language.Code;
                lastRequest.LanguageResourceDllHandle = IntPtr.Zero;
                session.Login(lastRequest);
                Language = new LanguageUid(session.Language, session.LanguageNo);
            }
            catch (Exception)
            {
                throw new InvalidLoginException("Session is not valid anymore and can not be recovered.");
            }

            // The new session must pass its own logged-in check and belong to the same RepId as
            // the existing principal; otherwise the user would silently change.
            if (session.AssertLoggedIn() || User == null || session.RepId != User.RepId)
            {
                throw new InvalidLoginException("Session is not valid anymore and can not be recovered.");
            }

            // The request is stored again only after the new session has been published, which
            // makes further relogins possible.
            CoreSession = session;
            _lastSuccessfulCoreLoginRequest = lastRequest;
        }

        /// <summary>
        /// True only for an authenticated session whose principal's credential user name carries
        /// the "*%" single sign-on prefix.
        /// </summary>
        public bool IsSingleSignIn
        {
            get
            {
                if (!IsAuthenticated())
                    return false;
                return _user != null && _user.Credentials != null && _user.Credentials.UserName != null
                       && _user.Credentials.UserName.StartsWith("*%", StringComparison.CurrentCulture)
                    ;
            }
        }

        /// <summary>
        /// The ticket is decrypted with the application's ticket settings. An invalid language
        /// falls back to the language carried in the ticket when its credentials provide one.
        /// </summary>
        public void LoginFromTicket(string authenticationTicket, LanguageUid language, LoginOptions options)
        {
            var builder = new AuthenticationTicketBuilder { Settings = CrmBaseApplication.Current.Settings.AuthenticationTicketSettings };
            var credentials = builder.DecryptTicket(authenticationTicket);

            if (!language.IsValid)
            {
                var credentialsWithLanguage = credentials as ICredentialsWithLanguage;
                if (credentialsWithLanguage != null)
                {
                    language = credentialsWithLanguage.Language;
                }
            }

            Login(credentials.UserName, credentials.Password, language, options);
            // Set only after Login returns, since any login failure throws before this line.
            IsLoginFromAuthenticationTicket = true;
        }

        /// <summary>
        /// Requires a valid authentication; the ticket combines the alias user name when one is
        /// set, otherwise the user name, with the password stored at login and the current
        /// language.
        /// </summary>
        public string CreateAuthenticationTicket()
        {
            AssertAuthenticated();

            var user = User;
            var password = _password;

            var builder = new AuthenticationTicketBuilder { Settings = CrmBaseApplication.Current.Settings.AuthenticationTicketSettings };

            return builder.CreateTicket(!string.IsNullOrEmpty(user.AliasUserName) ? user.AliasUserName : user.UserName,
                                        password,
                                        Language);
        }

        /// <summary>
        /// Decrypts with the same settings used to create tickets, without logging anyone in.
        /// </summary>
        public ICredentials DecryptAuthenticationTicket(string ticket)
        {
            var builder = new AuthenticationTicketBuilder { Settings = CrmBaseApplication.Current.Settings.AuthenticationTicketSettings };

            return builder.DecryptTicket(ticket);
        }

        #endregion
        #region Login / Logout / ChangePassword - PrivateMethods
        /// <summary>
        /// Rejects non-special logins that use a reserved user name unless it is a super-user name.
        /// The rejection is recorded in the args first, so non-silent pre-login handlers still run
        /// and may change it before the final check throws.
        /// </summary>
        private void OnPreLogin(LoginEventArgs args)
        {
            if ((args.Options & LoginOptions.SpecialUser) == 0)
            {
                /* CM-61582: Represents the required check for reserved login names being used.
                 * This check must take place immediately after the actual scripting handles have been created.
                 */ 
                if (!UserTools.IsSuperUserName(args.LoginName) && Application.ReservedUserNames.Any(n => UserTools.EqualsUserName(n, args.LoginName)))
                {
                    var errorMessage = string.Format(CultureInfo.InvariantCulture, "Login failed for '{0}'! The attempt to login as a reserved user has been rejected.", args.LoginName);
                    args.ErrorUid = ErrorUids.Default.InvalidLogin;
                    args.ErrorMessage = errorMessage;
                }
            }

            // Silent logins skip the local and hub pre-login events, but the reserved-name result
            // is still enforced below.
            if ((args.Options & LoginOptions.Silent) == 0)
            {
                if (PreLogin != null)
                {
                    PreLogin(this, args);
                }

                var events = Services.TryGet<IEventHub>();
            
                if (events != null)
                {
                    var preLoginEvent = events.TryGetEvent<LoginEventArgs>("/Session/PreLogin");

                    if (preLoginEvent != null)
                    {
                        preLoginEvent.Raise(this, args);
                    }
                }
            }

            // Any non-success ErrorUid, whether set by the reserved-name check or by a handler,
            // aborts the login with InvalidLoginException; the handler's message is used when
            // present.
            if (args.ErrorUid.HasValue && !args.ErrorUid.Value.IsSuccess)
            {
                ErrorUid errorUid = args.ErrorUid.Value;
                string errorMessage = args.ErrorMessage ?? string.Format(CultureInfo.InvariantCulture, "Login failed for '{0}'! A pre-login event handler returned with error '{1}'.", args.LoginName, errorUid);

                Log.Current.Info(LogFacilities.Authentication, errorMessage);
                throw new InvalidLoginException(errorUid, errorMessage);
            }
        }

        /// <summary>
        /// Finishes a login attempt. On success it stores the password, writes a debug line and
        /// raises post-login events. A handler that throws or sets an error undoes the successful
        /// login by logging out and disposing the core session. On failure it builds the error
        /// message and logs it.
        /// </summary>
        private void OnPostLogin(LoginEventArgs args)
        {
            // Computed before handlers run; a handler setting an error afterwards is detected by
            // the check further down.
            bool isSuccess = !args.ErrorUid.HasValue || args.ErrorUid.Value.IsSuccess;

            if (!isSuccess)
            {
                args.ErrorMessage = string.Format(CultureInfo.InvariantCulture, "Login failed for '{0}'! Error {1}.", args.LoginName, args.ErrorUid.Value);
            }
            else
            {
                // Kept so CreateAuthenticationTicket can later issue a ticket for this login.
                _password = args.Password;

                var logger = Log.Current;

                if (logger.IsLogged(LogFacilities.Authentication, LogLevel.Debug))
                {
                    var session = CoreSession;
                    var message = "Login " + User;

                    if (session != null)
                    {
                        message += ", Core Session: #" + session.SessionId;
                        message += ", Language: " + new LanguageUid(session.Language, session.LanguageNo);
                    }

                    if (UserAgent != null)
                    {
                        message += ", UserAgent: " + UserAgent;
                    }

                    if (ApplicationType != Application.ApplicationType)
                    {
                        message += ", Application: " + ApplicationType;
                    }

                    logger.Debug(LogFacilities.Authentication, message);
                }
            }

            // Handler exceptions that corrupt process state are rethrown at once; others are
            // logged, the core session is released, and the exception is rethrown.
            if ((args.Options & LoginOptions.Silent) == 0)
            {
                try
                {
                    if (PostLogin != null)
                    {
                        PostLogin(this, args);
                    }

                    var events = Services.TryGet<IEventHub>();

                    if (events != null)
                    {
                        var postLoginEvent = events.TryGetEvent<LoginEventArgs>("/Session/PostLogin");

                        if (postLoginEvent != null)
                        {
                            postLoginEvent.Raise(this, args);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    Log.Current.Error(LogFacilities.Authentication, string.Format(CultureInfo.InvariantCulture, "Post-login event handler for '{0}' failed with an exception: {1}", args.LoginName, ex.Message));
                    // DisposeCoreSession logs out and disposes the core session and clears the
                    // principal, leaving no half-finished login behind.
                    DisposeCoreSession();
                    throw;
                }
            }

            // Only a login that was successful before the handlers ran is rolled back here, with
            // CrmBaseException carrying the handler's ErrorUid.
            if (isSuccess)
            {
                if (args.ErrorUid.HasValue)
                {
                    if (!args.ErrorUid.Value.IsSuccess)
                    {
                        Log.Current.Error(LogFacilities.Authentication, string.Format(CultureInfo.InvariantCulture, "Post-login event handler for '{0}' failed: {1}", args.LoginName, args.ErrorMessage));
                        DisposeCoreSession();
                        throw new CrmBaseException(args.ErrorUid.Value, args.ErrorMessage);
                    }
                }
            }

            if (!isSuccess)
            {
                Log.Current.Error(LogFacilities.Authentication, args.ErrorMessage);
            }
        }

        /// <summary>
        /// Runs the pre-logout handlers unless Silent is set and lets them veto the logout, by
        /// throwing or by setting a non-success ErrorCode.
        /// </summary>
        private void OnPreLogout(LogoutEventArgs args)
        {
            if ((args.Options & LogoutOptions.Silent) == 0)
            {
                try
                {
                    if (PreLogout != null)
                    {
                        PreLogout(this, args);
                    }

                    var events = Services.TryGet<IEventHub>();

                    if (events != null)
                    {
                        var preLogoutEvent = events.TryGetEvent<LogoutEventArgs>("/Session/PreLogout");

                        if (preLogoutEvent != null)
                        {
                            preLogoutEvent.Raise(this, args);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    Log.Current.Error(LogFacilities.Authentication, string.Format(CultureInfo.InvariantCulture, "Pre-logout event handler for '{0}' failed with an exception: {1}", args.LoginName, ex.Message));
                    throw;
                }
            }

            // A handler-set error is turned into CrmBaseException before the core logout happens.
            if (args.ErrorCode.HasValue)
            {
                if (!args.ErrorCode.Value.IsSuccess)
                {
                    var errorUid = args.ErrorCode.Value;
                    var errorMessage = string.Format(CultureInfo.InvariantCulture, "Logout failed for '{0}'! A pre-logout event handler returned with error '{1}'.", args.LoginName, errorUid);
                    Log.Current.Debug(LogFacilities.Authentication, errorMessage);
                    throw new CrmBaseException(errorUid, errorMessage);
                }
            }

            // The "/PreLogout" scope is ended only after the logout has passed the veto checks.
            Services.EndScope(ServiceScope + "/PreLogout");
        }

        /// <summary>
        /// Logs the outcome, raises post-logout events unless Silent is set, and ends the "/Logout"
        /// scope. A failed logout finishes by throwing CrmBaseException with the error code from
        /// the args.
        /// </summary>
        private void OnPostLogout(LogoutEventArgs args)
        {
            string errorMessage = null;
            // A missing ErrorCode counts as success.
            bool success = !args.ErrorCode.HasValue || args.ErrorCode.Value.IsSuccess;

            if (!success)
            {
                errorMessage = string.Format(CultureInfo.InvariantCulture, "Logout failed for '{0}'! Error '{1}'.", args.LoginName, args.ErrorCode.Value);
            }
            else
            {
                Log.Current.Debug(LogFacilities.Authentication, string.Format(CultureInfo.InvariantCulture, "Logout '{0}'.", args.LoginName));
            }

            if ((args.Options & LogoutOptions.Silent) == 0)
            {
                try
                {
                    if (PostLogout != null)
                    {
                        PostLogout(this, args);
                    }

                    var events = Services.TryGet<IEventHub>();

                    if (events != null)
                    {
                        var postLogoutEvent = events.TryGetEvent<LogoutEventArgs>("/Session/PostLogout");

                        if (postLogoutEvent != null)
                        {
                            postLogoutEvent.Raise(this, args);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    Log.Current.Error(LogFacilities.Authentication,
                                      string.Format(CultureInfo.InvariantCulture, "Post-logout event handler for '{0}' failed with an exception: {1}",
                                                    args.LoginName, ex.Message));
                    throw;
                }
            }

            // Ending this scope releases services registered with it, including the database
            // schema added in InitSession, so the next user gets a new schema.
            Services.EndScope(ServiceScope + "/Logout");

            if (success)
            {
                if (args.ErrorCode.HasValue)
                {
                    if (!args.ErrorCode.Value.IsSuccess)
                    {
                        errorMessage = string.Format(CultureInfo.InvariantCulture, "Logout failed for '{0}'! A post-logout event handler returned with error '{1}'.", args.LoginName, args.ErrorCode);
                    }
                }
            }

            // When set, the error is logged and thrown here, so on the failure paths of Logout
            // this exception replaces the rethrow that follows the call.
            if (errorMessage != null)
            {
                Log.Current.Error(LogFacilities.Authentication, errorMessage); throw new CrmBaseException( args.ErrorCode.Value, errorMessage);
            }
        }

		/// <summary>
		/// Converts login args into the core request. Single sign-on names prefixed with "*%" are
		/// only accepted when the current thread principal is authenticated and its user and domain
		/// match the name and password case-insensitively; option flags become request flags.
		/// </summary>
		private static UserLoginRequest CreateLoginRequest(LoginEventArgs loginArgs)
		{
			string loginName = loginArgs.LoginName,
				   password = loginArgs.Password;
           
			var language = loginArgs.Language;
			var options = loginArgs.Options;

			var request = new UserLoginRequest();

            // CM-57401: Vorher war dieser Code in den CpFunctions.SingleSignIn-Funktionen
// ReSharper disable once MergeIntoLogicalPattern
            if ((loginName!=null && loginName.StartsWith("*%", StringComparison.CurrentCulture)))
            {
                // Prüfung, ob der Domänen-Benutzer angemeldet ist
                var wiAuthUser = Thread.CurrentPrincipal;
                // Without a thread principal the single sign-on claim cannot be verified, so the
                // login is refused.
                if (wiAuthUser == null)
                {
                    // Anmeldung fehlgeschlagen. Der Benutzer konnte nicht (mehr) anhand der Windows-Anmeldung (Cookie) identifiziert werden.
                    Log.Current.Error(LogFacilities.Authentication, "Login failed! No windows user is authenticated. Single sign in denied!");
                    throw new InvalidLoginException(ErrorUids.Default.InvalidLogin, "Login failed! No windows user is authenticated. Single sign in denied!");
                }
                var identity = wiAuthUser.Identity;
                if (!identity.IsAuthenticated)
                {
                    Log.Current.Error(LogFacilities.Authentication, "Login failed! The windows user has not been authenticated. Single sign in denied!");
                    throw new InvalidLoginException(ErrorUids.Default.InvalidLogin, "Login failed! The windows user has not been authenticated. Single sign in denied!");
                }
                string domainName;
                string userName;
                var name = identity.Name;
                var index = name.IndexOf('\\');

                if (index >= 0)
                {
                    userName = name.Substring(index + 1);
                    domainName = name.Substring(0, index);
                }
                else
                {
                    userName = name;
                    domainName = string.Empty;
                }
                if (string.Compare(loginName.Substring("*%".Length), userName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    Log.Current.Error(LogFacilities.Authentication, "Login failed! The user does not match the provided user name. Single sign in denied!");
                    throw new InvalidLoginException(ErrorUids.Default.InvalidLogin, "Login failed! The user does not match the provided user name. Single sign in denied!");
                }
                // The password field of a single sign-on login carries the domain, so it must
                // equal the principal's domain; for a name without a backslash that domain is
                // empty.
                if (string.Compare(domainName, password, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    LogExtensions.Error(Log.Current, LogFacilities.Authentication, "Login failed! The domain does match the provided domain. Single sign in denied!");
                    throw new InvalidLoginException(ErrorUids.Default.InvalidLogin, "Login failed! The domain does match the provided domain. Single sign in denied!");
                }
                // Single sign on mit Username_can "*%<Benutzer>";Passwort_can "<Domäne>"
                request.Username = loginName;
            }
            else
            {
                request.Username = loginName;
            }

			request.Password = password;
			request.Language = language.Code;
            request.LanguageNo = language.No;
            request.ApplicationType = loginArgs.ApplicationType;

            // Each option flag is tested with a full mask comparison, so only set flags change the
            // request.
            if ((options & LoginOptions.SpecialUser) == LoginOptions.SpecialUser)
            {
                request.IsSpecialUserLogin = true;
            }

            if ((options & LoginOptions.ExclusiveAccess) == LoginOptions.ExclusiveAccess)
            {
                request.AcquireExlusiveAccess = true;
            }

            // This check runs after the exclusive one, so when both access flags are set,
            // non-exclusive access wins.
            if ((options & LoginOptions.NonExclusiveAccess) == LoginOptions.NonExclusiveAccess)
            {
                request.AcquireExlusiveAccess = false;
            }

            request.UserAgent = loginArgs.UserAgent;
            request.UserType = loginArgs.UserType;
			return request;
		}

		#endregion Login / Logout / ChangePassword - PrivateMethods
		#endregion

        #region Sprachkonvertierung - Core-BaseSession

		/// <summary>
		/// Read and written on the core session, so both accessors throw when nobody is logged in.
		/// </summary>
		public int BaseCurrency
		{
			[DebuggerStepThrough]
			get { return SafeCoreSession.BaseCurrency; }

			[DebuggerStepThrough]
			set { SafeCoreSession.BaseCurrency = value; }
		}

        /// <summary>
        /// Recorded from the login args at each successful login; it is not cleared on logout.
        /// </summary>
        public string LoginTimeZoneStandardName { get; private set; }

        /// <summary>
        /// Conversion uses the core session's calendar and requires a logged-in user.
        /// </summary>
        public DateTime ConvertUtcToLocal(DateTime utcTime)
        {
            return SafeCoreSession.Calendar.ConvertUtcToLocal(utcTime);
        }

        public DateTime ConvertLocalToUtc(DateTime localTime)
        {
            return SafeCoreSession.Calendar.ConvertLocalToUtc(localTime);
        }
        #endregion

        #region Initialisierung

        /// <summary>
        /// Called during initialisation. It names the session, registers it as principal and
        /// language provider, adds lazily created services, and subscribes to role changes.
        /// </summary>
        protected override void InitSession()
        {
            var services = Services;
            var sessionId = services.TryGet<ISessionId>();

            // For example session id "42" gives the name "/CrmBaseSession/42"; without a session
            // id the plain type name is used.
            Name = sessionId != null ? string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", GetType().Name, sessionId.Id) : GetType().Name;
            services.Add<IPrincipalProvider>(this);
            services.Add<ILanguageUidProvider>(this);
            services.TryAdd(new Service
                            {
                                Id = typeof(INamedPropertyService),
                                Scope = ServiceScope
                            });

            services.TryAdd(new Service
                            {
                                Id = typeof(ITypeConverter),
                                Scope = ServiceScope
                            });

            // The schema is created on demand from the database service and placed in the
            // "/Logout" scope, so OnPostLogout discards it and a later request creates a new one.
            services.TryAdd(new Service
                            {
                                Id = typeof(IDatabaseSchema),
                                Creator = (c, s) => c.Get<IDatabaseService>().CreateDatabaseSchema(services),
                                Scope = ServiceScope + "/Logout"
                            });

            // Role changes from the process service end the "/Roles" scope and refresh the schema;
            // without that service no subscription is made.
            var processService = services.TryGet<ICrmProcessService>();

            if (processService != null)
            {
                processService.CurrentRolesChanged += OnCurrentRolesChanged;
            }
        }

        /// <summary>
        /// Undoes initialisation. After deserialisation only the cached converter and principal are
        /// dropped; for other reasons the providers are removed, an active user is logged out, the
        /// core session is disposed and dispose events are raised.
        /// </summary>
        protected override void UninitializeSession(ComponentShutdownReason reason)
        {
            // Deserialisation keeps the core session and registered services, since the returned
            // object continues to use them.
            if (reason == ComponentShutdownReason.Deserialized)
            {
                _typeConverter = null;
                _user = null;
                return;
            }

            var services = Services;

            services.Remove<IPrincipalProvider>();
            services.Remove<ILanguageUidProvider>();

            var isDisposed = reason == ComponentShutdownReason.Disposed;

            // PreDispose and PostDispose fire only for the Disposed reason, around the logout and
            // core-session release.
            if (reason == ComponentShutdownReason.Disposed && PreDispose != null)
            {
                PreDispose(this, EventArgs.Empty);
            }

            var session = CoreSession;

            // Uses the same SessionId test as IsAuthenticated, so Logout's precondition holds
            // here.
            if (session != null && session.SessionId >= 0)
            {
                Logout(LogoutOptions.Default);
            }

            // Checked again because a core session that was never authenticated, or one left after
            // a failed logout, is not released by the step above.
            if (CoreSession != null)
            {
                CoreSession.Dispose();
                CoreSession = null;
            }

            _typeConverter = null;
            _user = null;

            // Raised after the principal and converter have been cleared.
            if (isDisposed && PostDispose != null)
            {
                PostDispose(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Locale Settings

        /// <summary>
        /// Queries the current settings.
        /// </summary>
        public LocaleSettings BuildLocaleSettings()
        {
            // Without a core session the application-wide locale settings are returned, so the
            // call works before login.
            var session = CoreSession;
            return session != null ? session.GetLocaleSettings() : Application.CoreApplication.GetLocaleSettings();
        }

        /// <summary>
        /// Changes the <see cref="LocaleSettings"/>.
        /// </summary>
        /// <param name="localeSettings"><see cref="LocaleSettings"/>.</param>
        public void ChangeLocaleSettings(LocaleSettings localeSettings)
        {
            // Changing settings needs a logged-in core session.
            SafeCoreSession.SetLocaleSettings(localeSettings);

            // The Skip policy avoids creating a converter just to update it; only an existing
            // CrmBaseTypeConverter receives the new settings.
            var converter = Services.TryGet<ITypeConverter>(ServiceCreationPolicy.Skip) as CrmBaseTypeConverter;
            if (converter != null)
            {
                converter.Update(localeSettings);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolves the converter once and caches it, using a lock-free read first and a locked
        /// re-check so concurrent first calls share one instance.
        /// </summary>
        public ITypeConverter TypeConverter
        {
            get
            {
                if (State == ComponentState.Disposed)
                {
                    throw new ObjectDisposedException("CrmBaseSession");
                }

                // Copying the field into a local keeps the check and the return on the same
                // reference even if another thread clears the field.
                var converter = _typeConverter;

                if (converter != null)
                {
                    return converter;
                }

                // When another thread has already set the field, converter is still null at this
                // point and is read again under the lock.
                lock (this)
                {
                    if (_typeConverter == null)
                    {
                        _typeConverter = Services.Get<ITypeConverter>();
                    }
                    converter = _typeConverter;
                }

                return converter;
            }
        }

        /// <summary>
        /// Gate for operations that need a logged-in core session: it throws
        /// InvalidOperationException instead of returning null.
        /// </summary>
        private ISession SafeCoreSession
        {
            [DebuggerStepThrough]
            get
            {
                var session = CoreSession;

                if (session == null)
                {
                    throw new InvalidOperationException("This operation requires an authenticated user.");
                }

                return session;
            }
        }

        /// <summary>
        /// The setter republishes the core session as a service only when the reference changes.
        /// </summary>
        public ISession CoreSession
        {
            [DebuggerStepThrough]
            get
            {
                if (State == ComponentState.Disposed)
                {
                    throw new ObjectDisposedException("CrmBaseSession");
                }

                return _session;
            }
            set
            {
                // Reassigning the same instance skips the service update.
                if (ReferenceEquals(_session, value))
                {
                    return;
                }

                _session = value;
                OnCoreSessionChanged();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Performs the core login for one attempt. On success it records the language, the request
        /// for silent relogin, the session-level fields and the principal; on any failure it clears
        /// this attempt's state, disposes the core session and rethrows a translated or the
        /// original exception.
        /// </summary>
        private void Login(ISession session, LoginEventArgs args)
        {
            UserLoginRequest request = null;
            try
            {
                request = CreateLoginRequest(args);

                // A request without a language falls back to the application's default language
                // code.
                if (request.Language == Core.Contracts.Language.None)
                {
                    request.Language = Application.DefaultLanguage.Code;
                }

                session.Login(request);

                // 29106, Aktuelle Sprache muss auf einmal gesetzt werden, da sich z.B. bei Kataloganmeldung (noch) die Sprachnummer ändern kann.
                Language = new LanguageUid(session.Language, session.LanguageNo);

                // Stored only after the core login succeeded, so silent relogin replays a request
                // known to work.
                _lastSuccessfulCoreLoginRequest = request;
                _applicationType = request.ApplicationType;
                _userAgent = request.UserAgent;
                _loginOptions = args.Options;
                LoginTimeZoneStandardName = args.TimeZoneStandardName;

                // Published after the session-level fields are set, so services resolved through
                // the container see the finished login state.
                CoreSession = session;
                UpdateUser(request.Username);
                // Special-user logins keep the language that was negotiated; other logins may
                // switch to the user's stored default language.
                if (!request.IsSpecialUserLogin)
                {
                    // CM-61024: Special-Login?
                    ApplyDefaultLanguage(args.Language);        // Hier wird u.U. die Sprache per Rollenzuordnung geändert
                }

                // Post-login handlers then see the language finally in effect rather than the
                // requested one.
                args.Language = _language;      // CM-61024: .. und hier wieder der "richtige" Wert
            }
            catch (Exception ex)
            {
                // The session is only unpublished when it is the one being disposed, so a
                // previously published session is left alone.
                _lastSuccessfulCoreLoginRequest = null;
                var coreException = ex as Core.Contracts.CoreException;
                if (ReferenceEquals(_session, session))
                {
                    CoreSession = null;
                    _user = null;
                }
                session.Dispose();
                // Throws for core exceptions; other exceptions return from the helper and are
                // rethrown unchanged by the next line.
                HandleLoginException(coreException, request);
                throw;
            }
        }

        /// <summary>
        /// Applies the user's default language, if no explicit language is specified. 
        /// </summary>
        private void ApplyDefaultLanguage(LanguageUid languageUid)
        {
            // Without a schema or principal there is nothing to look up, and an explicitly valid
            // login language always takes precedence.
            var schema = DatabaseService.Current.Schema;
            if (schema == null || _user == null)
                return;

            if (languageUid.IsValid)
                return; // use specified login language

            /* 
             * We skip the right check because the current CrmBaseSession is in an invalid state!
             */
            var securityZoneOptions = new SecurityZoneOptions();
            // The user record is read with rights checks disabled because the login is not
            // complete while this runs.
            securityZoneOptions.IgnoreRights = true;
            using (SecurityZone.Enter(securityZoneOptions))
            {
                var uid = RecordUid.From("ID", RecordId.FromInt64(_user.RepId));
                var user = Services.From(uid).Select(57)
                    .Execute().As<BusinessObjects.RepUser>();
                if (user == null)
                    return; // Session is gone?!?

                // A missing record or a language number of zero or below leaves the negotiated
                // language unchanged; a valid default language goes through the Language setter
                // and so reaches the core session.
                if (user.LanguageNo <= 0)
                    return;

                if (user.DefaultLanguage.IsValid)
                    Language = user.DefaultLanguage;
            }
        }
        #region Benutzerinformation
        /// <summary>
        /// The principal is built from a credentials object holding only the user name and then
        /// composed by the container.
        /// </summary>
        private void UpdateUser(String userName)
        {
            var credentials = new SecureCredentials { UserName = userName };
            var services = Services;
            var factory = services.Get<IServiceFactory>();

            _user = factory.CreateInstance<ICrmPrincipalBase>(services, credentials);

            services.Compose(_user);

        }
        #endregion
        #region Exception-Handling
        /// <summary>
        /// Sofern die Exception relevant ist (non-null), wird diese auf eine <see cref="CrmBaseException"/>
        /// übersetzt via <see cref="ExceptionTools"/> und erneut geworfen.
        /// </summary>
        /// <param name="coreException">Core-Exception</param>
        /// <param name="context"><see cref="ChangePasswordEventArgs"/></param>
        private static void HandleChangePasswordException(update.Crm.Core.Contracts.CoreException coreException, Object context)
        {
            // A null argument means the failure was not a core exception, and the caller rethrows
            // the original.
            if (coreException == null)
            {
                return;
            }

            // ExceptionTools may throw a translated exception using the args as context; otherwise
            // a PasswordException carrying the mapped error code is thrown.
            ExceptionTools.ThrowIfTransformed(coreException, null, context);
            throw new PasswordException(update.Crm.Core.Contracts.ErrorUids.FromCoreErrorCode((update.Crm.Core.Contracts.ErrorCode) coreException.ErrorCode),
                                        "Password change failed!");
        }
        /// <summary>
        /// Sofern die Exception relevant ist (non-null), wird diese auf eine <see cref="CrmBaseException"/>
        /// übersetzt via <see cref="ExceptionTools"/> und erneut geworfen.
        /// </summary>
        /// <param name="coreException">Core-Exception</param>
        /// <param name="context"><see cref="UserLoginRequest"/></param>
        private static void HandleLoginException(update.Crm.Core.Contracts.CoreException coreException, Object context)
        {
            // Returns only for null; every core exception leaves through a throw.
            if (coreException == null)
            {
                return;
            }

            var errorCode = (update.Crm.Core.Contracts.ErrorCode) coreException.ErrorCode;

            // Internal errors are logged with the full exception before translation, since the
            // exception thrown afterwards carries only the mapped code.
            if (update.Crm.Core.Contracts.ErrorCode.InternalError == errorCode)
            {
                var log = Log.Current;

                log.Error(LogFacilities.Core, "Login failed!", coreException);
            }

            ExceptionTools.ThrowIfTransformed(coreException, null, context);
            // Sonst als generischen Fehler behandeln
            throw new InvalidLoginException(update.Crm.Core.Contracts.ErrorUids.FromCoreErrorCode(errorCode), "Login failed!", coreException);
        }
        #endregion

        #region Core-Session
        /// <summary>
        /// Each call returns a new core session from the core application; the caller owns it until
        /// it is published or disposed.
        /// </summary>
        private update.Crm.Core.Contracts.ISession CreateCoreSession()
		{
            return Application.CoreApplication.CreateSession();
        }

        /// <summary>
        /// Logs out and disposes the current core session without raising logout events and without
        /// resetting the login options, so it is used to roll back a login during post-login
        /// handling.
        /// </summary>
        private void DisposeCoreSession()
        {
            if (State == ComponentState.Disposed)
            {
                throw new ObjectDisposedException("CrmBaseSession");
            }

            if (!IsAuthenticated())
            {
                throw new InvalidOperationException("Method DisposeCoreSession() must not be called without a user being authenticated.");
            }

            // The finally block disposes and unpublishes the session even when the core logout
            // throws.
            var session = SafeCoreSession;

            try
            {
                session.Logout();
            }
            catch (update.Crm.Core.Contracts.CoreException e)
            {
                ExceptionTools.ThrowIfTransformed(e, "Failed to logout.");
                throw;
            }
            finally
            {
                try
                {
                    session.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Authentication, "Failed to dispose the core session during logout. Continuing ...", ex);
                }

                CoreSession = null;
                _user = null;
            }
        }

		/// <summary>
		/// Replaces the container's ISession service with the current core session, including null
		/// after logout; the Parent ownership setting controls which owner releases the instance.
		/// </summary>
		private void OnCoreSessionChanged()
		{
            Services.Set(new Service
			             {
			             	Instance = CoreSession,
			             	Id = typeof(update.Crm.Core.Contracts.ISession),
			             	OwnedBy = ServiceOwnership.Parent
			             });
		}

        /// <summary>
        /// Pushes _language to the core session. A non-zero language number takes precedence over
        /// the code; when the number is set but the code is None, the field is rebuilt from what
        /// the core session reports.
        /// </summary>
        private void UpdateCoreLanguage()
        {
            var session = CoreSession;

            if (session == null)
                return;

            var language = _language;

            // For example a language with number 3 and code None sets the core number to 3, then
            // reads the core's code back into _language; the field is written directly, so no
            // further change events fire.
            if (language.No != 0)
            {
                if (session.LanguageNo != language.No)
                {
                    session.LanguageNo = language.No; // set LanguageNo first to be in sync with .Language
                }

                if (language.Code == Core.Contracts.Language.None) // When setting the language number, Language is likely invalid.
                {
                    _language = new LanguageUid(session.Language, session.LanguageNo);
                }

                return;
            }

            // A language number of zero means only the code is synchronised.
            var languageCode = language.Code;

            if (session.Language != languageCode)
            {
                session.Language = languageCode;
            }
        }

		/// <summary>
		/// Refreshes the mapping of an existing schema, notifies subscribers, then ends the
		/// "/Language" scope so language-dependent services are rebuilt on next use.
		/// </summary>
		private void OnLanguageChanged()
		{
			// The Skip policy refreshes only a schema that already exists instead of creating one
			// just to refresh it.
			var schema = Services.TryGet<IDatabaseSchema>(ServiceCreationPolicy.Skip);

			if (schema != null)
			{
				schema.Refresh(DatabaseSchemaRefreshOptions.Mapping);
			}

			if (LanguageChanged != null)
			{
				LanguageChanged(this, EventArgs.Empty);
			}

			Services.EndScope(ServiceScope + "/Language");
		}

		/// <summary>
		/// Raised only after the new application type has been stored.
		/// </summary>
		private void OnApplicationTypeChanged()
		{
			if (ApplicationTypeChanged != null)
			{
				ApplicationTypeChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Role changes end the "/Roles" scope first, then refresh metadata, views and globals of
		/// an existing schema.
		/// </summary>
		private void OnCurrentRolesChanged(object sender, EventArgs e)
		{
			Services.EndScope(ServiceScope + "/Roles");
			var schema = Services.TryGet<IDatabaseSchema>(ServiceCreationPolicy.Skip);

			if (schema != null)
			{
				schema.Refresh(DatabaseSchemaRefreshOptions.Metadata | DatabaseSchemaRefreshOptions.View | DatabaseSchemaRefreshOptions.Globals);
			}
		}

        #endregion

        #endregion
        #endregion


        #region Properties (1)

        /// <summary>
        /// Set by LoginFromTicket after a successful ticket login; nothing in this class resets it.
        /// </summary>
        public bool IsLoginFromAuthenticationTicket { get; private set; }

        /// <summary>
        /// Also used as the final step of the Language setter; calling it directly re-synchronises
        /// the core session and raises the language notifications even when the language has not
        /// changed.
        /// </summary>
        public void RefreshSessionLanguage()
        {
            UpdateCoreLanguage();
            OnLanguageChanged();
        }
        #endregion Properties
    }
}
