/*
 * Holds the per-session designer state: the selected vertical and configuration, the logged-in
 * user, and a configuration hierarchy built on demand; it also acts as the session's principal
 * provider. Access changes the selection, then drops the cached hierarchy and points the shared
 * configuration session at the new ids. Both public login paths end in the private TryLogin, which
 * raises pre- and post-login events, may ask an external authorization URL, otherwise reads the
 * login from the database, and calls Authenticate on a match. GodPower is a counter opened during
 * login and Windows-login lookup so the principal reads as authenticated before any user exists;
 * InitSession registers this instance as the principal provider and UninitializeSession removes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Principal;

using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Lib;
using update.Lib;
using update.Lib.ComponentModel;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Configuration.Designer
{
    [Export(typeof(IDesignerSession), Scope = "update/Session")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    internal sealed class DesignerSession : SessionBase<IDesignerApplication, IDesignerSession>, IDesignerSession, IPrincipalProvider
    {
        readonly DesignerCache _cache;
        readonly ConfigurationSession _configurationSession;

        /// <summary>
        /// Both ids start at -1 (set in the constructor), which IsNew treats as "nothing selected
        /// yet".
        /// </summary>
        int _configId;
        int _verticalId;
        /// <summary>
        /// Filled on the first read of ConfigurationHierarchy and reset to null by Access whenever
        /// any part of the selection changes.
        /// </summary>
        ConfigData _configuration;
        bool _designOfflineConfiguration;
        /// <summary>
        /// Count of GodPower scopes still open; the principal getter treats any value above zero as
        /// elevated.
        /// </summary>
        int _godPower;

        /// <summary>
        /// Fallback principals for sessions without a user: the first is unauthenticated, so
        /// IsInRole is false for every role, while the second is authenticated and passes every
        /// role check.
        /// </summary>
        private static readonly IPrincipal _anonymousPrincipal = new DummyPrincipal();
        private static readonly IPrincipal _godPrincipal = new DummyPrincipal { IsAuthenticated = true};

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor called by IServiceFactory.")]
        public DesignerSession(IDesignerApplication application)
            : base(application)
        {
            ServiceScope = "update/Session/Designer";

            _cache = new DesignerCache();
            // Kept as the concrete type because DorteLorSession assigns its Configuration
            // property.
            _configurationSession = (ConfigurationSession)update.Configuration.ConfigurationSession.Current;

            _configId = -1;
            _verticalId = -1;

            // Starts as an empty list rather than null, so callers can add package ids straight
            // away.
            OneClickPackages = new List<int>();
        }

        #region IDesignerSession Members

        /// <summary>
        /// Gets the current <see cref="IDesignerSession"/>.
        /// </summary>
        /// <value>The instance.</value>
        /// <exception cref="InvalidOperationException">
        /// Is thrown when the module was not properly initialized.
        /// </exception>
        public static new IDesignerSession Current
        {
            get { return SessionBase<IDesignerApplication, IDesignerSession>.Current; }
        }

	    /// <summary>Gets the <see cref="ConfigData"/> of the current designer context.</summary>
        /// <exception cref="InvalidOperationException">Is thrown when <see cref="ConfigId"/> is <c>-1</c>.</exception>
        public ConfigData ConfigurationHierarchy
        {
            // The hierarchy is computed once per selection and reused until Access clears the
            // field after a change of vertical, configuration, target application or offline flag.
            get { return _configuration ?? (_configuration = ConfigurationTools.GetHierarchy(ConfigId, VerticalId, DesignOfflineConfiguration)); }
        }

        /// <summary>Gets the central cache.</summary>
        /// <value>The central cache.</value>
        public DesignerCache Cache
        {
            get { return _cache; }
        }

        /// <summary>
        /// Gets a value indicating whether the user has logged on.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the user has logged on; otherwise, <c>false</c>
        /// </value>
        public bool IsAuthenticated
        {
            get { return User != null; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is new.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is new; otherwise, <c>false</c>.
        /// </value>
        public bool IsNew
        {
            // The session counts as new until both ids are set; for example vertical 3 with
            // configuration -1 is still new.
            get { return ConfigId < 0 || VerticalId < 0; }
        }

        /// <summary>Gets the ID of the vertical of the current CRM<sup>2</sup> configuration.</summary>
        /// <value>The vertical id.</value>
        public int VerticalId
        {
            get { return _verticalId; }
        }

        /// <summary>Gets the ID of the current CRM<sup>2</sup> configuration.</summary>
        public int ConfigId
        {
            get { return _configId; }
        }

        /// <summary>Gets the fixed vertical ID.</summary>
        /// <value>The vertical ID or <c>-1</c>.</value>
        public int FixedVerticalId
        {
            // A logged-in user's own restriction takes precedence, and the application settings
            // apply only while nobody is logged in; ConfigMode and UserGroup below resolve the
            // same way.
            get
            {
                if (User != null)
                {
                    return User.VerticalId;
                }
                return Settings.FixedVerticalId;
            }
        }

        /// <summary>Gets the fixed configuration ID.</summary>
        /// <value>The configuration ID or <c>-1</c>.</value>
        public int FixedConfigId
        {
            get
            {
                if (User != null)
                {
                    return User.ConfigId;
                }
                return Settings.FixedConfigId;
            }
        }

        public IList<int> OneClickPackages { get; set; }

        public string TargetApplication { get; private set; }

        public DesignerConfigMode ConfigMode
        {
            get
            {
                if (User != null)
                {
                    return User.ConfigMode;
                }
                return Settings.ConfigMode;
            }
        }

        public string UserGroup
        {
            get
            {
                if (User != null)
                {
                    return User.UserGroup;
                }
                return Settings.UserGroup;
            }
        }

		public bool DesignOfflineConfiguration
		{
	        get { return _designOfflineConfiguration; }
		}

        public DesignerUser User { get; private set; }

        public IConfigurationSession ConfigurationSession
        {
            get { return _configurationSession; }
        }
        #endregion // IDesignerSession Members

        #region IDesignerSession Members

        /// <summary>
        /// Negative ids, a null target application and a null offline flag mean "leave unchanged".
        /// The result is true only if some value really changed. Example: with vertical 2 and
        /// configuration 5 selected, Access(2, 7, null, null) changes only the configuration and
        /// returns true, while Access(-1, -1, null, null) returns false and touches nothing.
        /// </summary>
        public bool Access(int verticalId, int configId, string targetApplication, bool? designOfflineConfiguration)
        {
            var result = false;

            if ((verticalId >= 0) && (VerticalId != verticalId))
            {
                _verticalId = verticalId;
                result = true;
            }
            if ((configId >= 0) && (ConfigId != configId))
            {
                _configId = configId;
                result = true;
            }
            if ((targetApplication != null) && (TargetApplication != targetApplication))
            {
                TargetApplication = targetApplication;
                result = true;
            }
            if (designOfflineConfiguration.HasValue && (DesignOfflineConfiguration != designOfflineConfiguration.Value))
            {
                _designOfflineConfiguration = designOfflineConfiguration.Value;
                result = true;
            }
            if (result)
            {
                // Clearing the cache makes the next ConfigurationHierarchy read rebuild for the
                // new selection.
                _configuration = null;
                DorteLorSession();
            }
            return result;
        }

		/// <summary>
		/// Reports denial by throwing instead of returning a value, and a negative id skips its
		/// check. The vertical check uses FixedVerticalId, which can come from the settings even
		/// without a user; the configuration check runs only for a logged-in user. Example: with
		/// FixedVerticalId 4, verticalId 5 throws and verticalId -1 passes.
		/// </summary>
		public void Authorize(int verticalId, int configId)
		{
			if ((FixedVerticalId >= 0) && (verticalId >= 0) && (FixedVerticalId != verticalId))
			{
				throw new AccessDeniedException(string.Format("Access to vertical '{0}' is denied. Access is granted to vertical {1} only.", verticalId, FixedVerticalId));
			}

			if ((configId >= 0) && (User != null) && !User.IsAllowedToAccess(configId))
			{
				throw new AccessDeniedException(string.Format(CultureInfo.InvariantCulture, "Access to configuration '{0}' is denied.", configId));
			}
		}

        public void Login(string userName, string password)
        {
            // Logging out first means a failed attempt leaves the session without a user, not with
            // the previous one.
            if (IsAuthenticated)
            {
                Logout();
            }
            // TryLogin accepts a realm-qualified name without checking its password, so such names
            // are refused when typed in directly; they only reach TryLogin through single sign-in
            // or through handlers that rewrite the user name.
            if (Realms.HasRealm(userName))
            {
                throw new ArgumentException("Invalid user name.");
            }
            if (!TryLogin(userName, password))
            {
                throw new AccessDeniedException(string.Format(CultureInfo.InvariantCulture, "Access denied for user '{0}'.", userName));
            }
        }

        /// <summary>
        /// Reads "user" and "password" from the combined request parameters. With no user name and
        /// single sign-in enabled, an authenticated Windows identity is mapped to a stored login
        /// whose name and password are then used. Unlike Login, this path does not log out an
        /// existing user first.
        /// </summary>
        public bool TryLogin(HttpRequest request)
        {
            NameValueCollection reqData = request.Params;
            var userName = reqData.Get("user");
            var password = reqData.Get("password");

            if (string.IsNullOrEmpty(userName))
            {
                if (Settings.EnableSingleSignIn)
                {
                    var identity = request.LogonUserIdentity;
                    if (identity != null)
                    {
                        if (identity.IsAuthenticated)
                        {
                            Login login = ReadOrCreateLogin(identity);
                            if (login != null)
                            {
                                userName = login.Name;
                                password = login.Password;
                            }
                        }
                    }
                }
            }
            else if (Realms.HasRealm(userName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(userName))
            {
                return false;
            }
            return TryLogin(userName, password);
        }

	    public void Logout()
        {
            User = null;
        }

        public void Authenticate(Login login)
        {
            User = new DesignerUser
            {
                Id = login.Id, 
                Name = login.Name, 
                ConfigId = login.AllowConfigId, 
                VerticalId = login.AllowVerticalId, 
                ConfigMode = DesignerUser.ToDesignerConfigMode(login.ConfigMode), 
                UserGroup = login.UserGroup
            };
        }

        /// <summary>
        /// Each call raises the counter and disposing the returned object lowers it, so scopes
        /// nest: two open scopes give 2, and the principal stays elevated until both are disposed.
        /// </summary>
        public IDisposable GodPower()
        {
            ++_godPower;
            return new DelegateDisposable(() => --_godPower);
        }

        /// <summary>
        /// Succeed starts as true, and PreLogin handlers can veto the attempt or rewrite the
        /// credentials. When an AuthorizationUrl is configured, WebConnector.Authorize supplies the
        /// login and an AccessDeniedException turns into a failed attempt. Success needs a login
        /// record plus either a realm-qualified name or a password that validates against the
        /// stored one.
        /// </summary>
        private bool TryLogin(string userName, string password)
        {
            var e = new LoginEventArgs
            {
                UserName = userName,
                Password = password,
                Succeed = true
            };

            // The whole sequence runs inside a GodPower scope, so event handlers and data access
            // see an authenticated principal even though no user is set yet.
            using (GodPower())
            {
                IEventHub eventHub = Services.Get<IEventHub>();
                IEvent<LoginEventArgs> loginEvent = eventHub.TryGetEvent<LoginEventArgs>("/Session/PreLogin");
                if (loginEvent != null)
                {
                    loginEvent.Raise(this, e);
                }

                Login login = null;
                if (e.Succeed && !string.IsNullOrEmpty(Settings.AuthorizationUrl))
                {
                    try
                    {
                        login = WebConnector.Authorize(Services, e);
                        // The name and password are replaced with those of the returned login, so
                        // the later check uses the login's values rather than the ones first
                        // entered.
                        e.UserName = login.Name;
                        e.Password = login.Password;
                    }
                    catch (AccessDeniedException)
                    {
                        e.Succeed = false;
                    }
                }

                if (e.Succeed && string.IsNullOrEmpty(e.UserName))
                {
                    e.Succeed = false;
                }

                // The database is queried only when no authorization URL has already supplied a
                // login.
                if (e.Succeed && (login == null))
                {
                    using (IDatabaseConnection conn = update.Configuration.Data.Database.OpenConnection())
                    {
                        var loginDao = new LoginDao();
                        loginDao.Connection = conn;
                        login = loginDao.ReadByName(e.UserName);
                    }
                }

                if (e.Succeed && (login != null))
                {
                    if (Realms.HasRealm(e.UserName) || Passwords.Validate(e.Password, login.Password))
                    {
                        Authenticate(login);
                        e.Succeed = true;
                    }
                    else
                    {
                        e.Succeed = false;
                    }
                }
                else
                {
                    e.Succeed = false;
                }

                // PostLogin is raised on success and on failure, so handlers see the final value
                // of Succeed.
                loginEvent = eventHub.TryGetEvent<LoginEventArgs>("/Session/PostLogin");
                if (loginEvent != null)
                {
                    loginEvent.Raise(this, e);
                }
            }

            return e.Succeed;
        }

        #endregion // IDesignerSession Members

        #region IPrincipalProvider Members

        IPrincipal IPrincipalProvider.Principal
        {
            get
            { 
                // A logged-in user always wins. Without one, the unauthenticated principal is
                // returned only while no GodPower scope is open and anonymous access is disabled;
                // otherwise the authenticated fallback is used. Example: counter 0 with anonymous
                // access off gives the unauthenticated principal, while counter 1 gives the
                // authenticated one.
                return User ?? (_godPower <= 0 && !Settings.EnableAnonymousAccess ? _anonymousPrincipal : _godPrincipal);
            }
        }

        #endregion // IPrincipalProvider Members

	    #region Private class DummyPrincipal

	    /// <summary>
	    /// Serves as its own identity, and role membership just mirrors IsAuthenticated.
	    /// </summary>
	    private class DummyPrincipal : IPrincipal, IIdentity
	    {
		    public bool IsInRole(string role)
		    {
			    return IsAuthenticated;
		    }

			public IIdentity Identity
			{
				get { return this; }
			}

			public string Name
			{
				get { return "Default"; }
			}

			public string AuthenticationType
			{
				get { return "CRM.designer"; }
			}

			public bool IsAuthenticated { get; set; }
		}

		#endregion

        #region Crm web session token

        public string CrmWebCsrfToken { get; set; }

        #endregion

        /// <summary>
        /// Registering this instance in the session services lets consumers get the principal from
        /// this session; UninitializeSession removes it again.
        /// </summary>
        protected override void InitSession()
        {
            Services.Add<IPrincipalProvider>(this);
        }

        protected override void UninitializeSession(ComponentShutdownReason reason)
        {
            Services.Remove<IPrincipalProvider>();
        }

        /// <summary>
        /// Brings the shared configuration session in line with the selected ids. It returns early
        /// when nothing is selected and nothing is loaded, or when the loaded configuration already
        /// has the same configuration and vertical ids; otherwise it creates a new configuration in
        /// English. The offline flag and target application are not compared, so a change to only
        /// those keeps the loaded configuration.
        /// </summary>
        private void DorteLorSession()
        {
            IConfiguration configuration = _configurationSession.Configuration;

            if ((_configId < 0) && (configuration == null))
            {
                return;
            }
            if ((configuration != null) && (configuration.ConfigId == _configId) && (configuration.VerticalId == _verticalId))
            {
				return;
            }
            _configurationSession.Configuration = Configuration.Create(_configId, LanguageUids.Eng, verticalId: _verticalId);
        }

        /// <summary>
        /// Runs inside a GodPower scope so the Windows realm can read or create the login record
        /// before any user is authenticated.
        /// </summary>
        private Login ReadOrCreateLogin(WindowsIdentity identity)
        {
            using (GodPower())
            {
                return WindowsRealm.ReadOrCreateLogin(identity);
            }
        }
    }
} // namespace update.Configuration.Designer
