/*
 * Keeps a configuration session in step with a CRM base session, holding both only through weak
 * references. The static Tie hooks the service factory so that whenever either session is
 * composed, an adapter is resolved from that session's service container and attached to it.
 * OnAttach does the initial sync once both sides are attached and alive. If the CRM session is
 * authenticated, it logs the configuration session in; otherwise it copies only the language and
 * application type. After that, login, logout, language, application type and role events flow
 * from the CRM side to the configuration session, while configuration changes flow back into the
 * CRM session.
 */
using System;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System.Linq;
using update.Lib.Security;
using update.Crm.Core.Contracts;
using ApplicationType = update.Configuration.Contracts.ApplicationType;
using CrmApplicationType = update.Crm.Core.Contracts.ApplicationType;
using LoginRequest = update.Configuration.Contracts.LoginRequest;
using RefreshOptions = update.Configuration.Contracts.RefreshOptions;

namespace update.Crm.Configuration
{
	/// <summary>
	/// An adapter keeping the two instances in sync, one from the <see cref="CrmSession"/>, the other from the <see cref="ConfigurationSession"/>.
	/// </summary>
	[Export(typeof(ConfigurationSessionAdapter), Scope = "update/Session/Crm")]
	sealed class ConfigurationSessionAdapter : IDisposable
	{
		#region Member Fields

		/// <summary>
		/// Container the sessions, the process service and the assignment toolkit are resolved from
		/// when handlers are attached, detached or run.
		/// </summary>
		private readonly IServiceContainer _services;
		/// <summary>
		/// Both weak references start empty in the constructor and are filled by the matching
		/// Attach overload.
		/// </summary>
		private readonly update.Lib.WeakReference<ICrmBaseSession> _baseSession;
		private readonly update.Lib.WeakReference<IConfigurationSession> _configSession;

		#endregion

		#region Constructors

		public ConfigurationSessionAdapter(IServiceContainer services)
		{
			_services = services;
			_configSession = new update.Lib.WeakReference<IConfigurationSession>(null);
			_baseSession = new update.Lib.WeakReference<ICrmBaseSession>(null);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reflects only the configuration session; a live base session alone does not make the
		/// adapter alive.
		/// </summary>
		public bool IsAlive
		{
			get
			{
				return _configSession.IsAlive;
			}
		}
        #region Interface: IDisposable
		/// <summary>
		/// Unhooks the handlers from whichever sessions are still reachable; a collected target
		/// comes back as null and is skipped by the Detach null checks.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Detach(_baseSession.Target);
			Detach(_configSession.Target);
		}
		#endregion

		/// <summary>
		/// Event subscriptions made here apply only to sessions composed afterwards. A type without
		/// a factory registration is simply not hooked. Each call adds the handlers again, so
		/// calling it twice makes each composition attach twice.
		/// </summary>
		public static void Tie(IServiceLocator services)
		{
			IServiceFactory factory = services.Get<IServiceFactory>();
			ServiceFactoryRegistration registration;

			if (factory.TryGetRegistration(typeof(IConfigurationSession), out registration))
				registration.InstanceComposed += OnConfigurationSessionComposed;

			if (factory.TryGetRegistration(typeof(ICrmBaseSession), out registration))
				registration.InstanceComposed += OnCrmBaseSessionComposed;
		}

		/// <summary>
		/// Detaches adopted session and handlers.
		/// </summary>
		/// <remarks> Intended for testing purposes only </remarks>
		/// <param name="services"></param>
		public static void Untie(IServiceLocator services)
		{
			// Mirrors Tie, removing the same static handlers from the same two registrations.
			IServiceFactory factory = services.Get<IServiceFactory>();
			ServiceFactoryRegistration registration;

			if (factory.TryGetRegistration(typeof(IConfigurationSession), out registration))
				registration.InstanceComposed -= OnConfigurationSessionComposed;

			if (factory.TryGetRegistration(typeof(ICrmBaseSession), out registration))
				registration.InstanceComposed -= OnCrmBaseSessionComposed;
		}
		
		/// <summary>
		/// Any previously attached configuration session is detached first, so its handlers never
		/// stay wired to this adapter. Passing null just clears the target before OnAttach runs.
		/// </summary>
		void Attach(IConfigurationSession configSession)
		{
			if (_configSession.IsAlive)
				Detach(_configSession.Target);

			_configSession.Target = configSession;

			if (configSession != null)
			{
				configSession.ConfigurationChanged += OnConfigurationChanged;
				configSession.StateChanged += OnConfigurationSessionStateChanged;

				// The assignment toolkit is optional; without it, assignment changes never trigger
				// a text refresh.
				IConfigurationAssignmentToolkit configAssignment = _services.TryGet<IConfigurationAssignmentToolkit>();
				if (configAssignment != null)
					configAssignment.ConfigurationAssignmentsChanged += OnConfigurationAssignmentsChanged;
			}

			OnAttach();
		}

		/// <summary>
		/// Refreshes only the text entries, and only when the change concerns the logged-in user.
		/// The names are compared case-insensitively, because Compare is called with ignoreCase
		/// true.
		/// </summary>
		void OnConfigurationAssignmentsChanged(object sender, ConfigurationAssignmentChangedEventArgs e)
		{
			IConfigurationSession configSession = _configSession.Target;
			if (configSession != null
				&& configSession.State != ComponentState.Diposed
				&& configSession.User != null) // might be called also after conf. session logout
				if (string.Compare(configSession.User.Name, e.UserName, true) == 0)
					configSession.Refresh(RefreshOptions.TextEntries);
		}

		/// <summary>
		/// Same replace-then-subscribe sequence as the configuration overload, for the CRM side.
		/// </summary>
		void Attach(ICrmBaseSession baseSession)
		{
			if (_baseSession.IsAlive)
				Detach(_baseSession.Target);

			_baseSession.Target = baseSession;

			if (baseSession != null)
			{
				// The handlers are subscribed on the instance resolved from the container, not on
				// the argument passed in.
				baseSession = _services.Get<ICrmBaseSession>();

				baseSession.PostLogin += OnPostLogin;
				baseSession.PostLogout += OnPostLogout;
				baseSession.LanguageChanged += OnLanguageChanged;
				baseSession.ApplicationTypeChanged += OnApplicationTypeChanged;
				baseSession.PostDispose += OnPostDispose;

				ICrmProcessService processService = _services.TryGet<ICrmProcessService>();
				if (processService != null)
				{
					processService.CurrentRolesChanged += OnCurrentRolesChanged;
				}
			}

			OnAttach();
		}

		/// <remarks> This method is expected to be called only once during both configuration session and base session lifetimes.</remarks>
		void OnAttach()
		{
			// Returns early until both sides are attached, so whichever Attach runs second does
			// the sync. For example, if the configuration session is composed first, this returns;
			// when the base session is attached later, both are alive and the login happens.
			if (!_configSession.IsAlive || !_baseSession.IsAlive)
				return;

			IConfigurationSession configSession = _configSession.Target;
			ICrmBaseSession baseSession = _baseSession.Target;

			if (baseSession == null || configSession == null)
				return;

			// An authenticated CRM session gets a full login carrying the user, rep group,
			// language, application type and user agent. Otherwise only the language and type are
			// preset, and the login follows later through OnPostLogin.
			if (baseSession.IsAuthenticated())
			{
				ICrmPrincipalBase principal = baseSession.User;

				LoginRequest loginRequest = new LoginRequest
				{
					UserName = principal.UserName,
					RepGroupId = principal.RepGroupId,
					CrmLanguage = baseSession.Language,
					ApplicationType = CrmToConfigurationApplicationType(baseSession.ApplicationType),
					UserAgent = baseSession.UserAgent
				};

				configSession.Login(loginRequest);
			}
			else
			{
				configSession.CrmLanguage = baseSession.Language;
				configSession.ApplicationType = CrmToConfigurationApplicationType(baseSession.ApplicationType);
			}
		}

		/// <summary>
		/// Removes the configuration-change handler and the toolkit handler so that a replaced or
		/// disposed session no longer reaches this adapter.
		/// </summary>
		void Detach(IConfigurationSession configSession)
		{
			if (configSession == null)
				return;

			configSession.ConfigurationChanged -= OnConfigurationChanged;

			IConfigurationAssignmentToolkit configAssignment = _services.TryGet<IConfigurationAssignmentToolkit>();
			if (configAssignment != null)
				configAssignment.ConfigurationAssignmentsChanged -= OnConfigurationAssignmentsChanged;
		}

		void Detach(ICrmBaseSession baseSession)
		{
			if (baseSession == null)
				return;

			baseSession.PostLogin -= OnPostLogin;
			baseSession.PostLogout -= OnPostLogout;
			baseSession.LanguageChanged -= OnLanguageChanged;
			baseSession.ApplicationTypeChanged -= OnApplicationTypeChanged;

			ICrmProcessService processService = _services.TryGet<ICrmProcessService>(ServiceCreationPolicy.Null);
			if (processService != null)
			{
				processService.CurrentRolesChanged -= OnCurrentRolesChanged;
			}
		}

		/// <summary>
		/// Language and application type are taken from the event arguments, not the session
		/// properties. Without a user principal, no login is sent.
		/// </summary>
		void OnPostLogin(object sender, LoginEventArgs loginEventArgs)
		{
			if (!_configSession.IsAlive)
				return;

			var session = (ICrmBaseSession)sender;

			LanguageUid language = loginEventArgs.Language;
			ICrmPrincipalBase principal = session.User;
			if (null == principal)
				return;

			ApplicationType applicationType = CrmToConfigurationApplicationType(loginEventArgs.ApplicationType);

			LoginRequest loginRequest = new LoginRequest
			{
				UserName = principal.UserName,
				RepGroupId = principal.RepGroupId,
				CrmLanguage = language,
				ApplicationType = applicationType,
				UserAgent = session.UserAgent
			};

			_configSession.Target.Login(loginRequest);
		}

		/// <summary>
		/// Mirrors a CRM logout; afterwards the configuration session may have no user, which
		/// OnConfigurationAssignmentsChanged tolerates.
		/// </summary>
		void OnPostLogout(object sender, LogoutEventArgs logoutEventArgs)
		{
			if (!_configSession.IsAlive)
				return;
			_configSession.Target.Logout();
		}

		void OnLanguageChanged(object sender, EventArgs eventArgs)
		{
			if (!_configSession.IsAlive)
				return;

			var session = (ICrmBaseSession)sender;

			_configSession.Target.CrmLanguage = session.Language;
		}

		void OnApplicationTypeChanged(object sender, EventArgs eventArgs)
		{
			if (!_configSession.IsAlive)
				return;

			var session = (ICrmBaseSession)sender;
			_configSession.Target.ApplicationType = CrmToConfigurationApplicationType(session.ApplicationType);
		}

		/// <summary>
		/// Once the CRM session is disposed, its events are unhooked from this adapter.
		/// </summary>
		void OnPostDispose(object sender, EventArgs e)
		{
			Detach((ICrmBaseSession)sender);
		}

		/// <summary>
		/// Pushes the process service's current role ids into the configuration session each time
		/// they change.
		/// </summary>
		void OnCurrentRolesChanged(object sender, EventArgs e)
		{
			if (!_configSession.IsAlive)
				return;

			var service = (ICrmProcessService)sender;
			_configSession.Target.SetRoles(service.GetCurrentRoleIds());
		}

		/// <summary>
		/// Does nothing if no CRM session is present in the container. Otherwise it ends the named
		/// configuration scope before applying the new configuration to the CRM session.
		/// </summary>
		void OnConfigurationChanged(object sender, EventArgs e)
		{
			if (!_configSession.IsAlive)
				return;

			IConfigurationSession configSession = _configSession.Target;
			ICrmBaseSession crmSession = _services.TryGet<ICrmBaseSession>(ServiceCreationPolicy.Null);
			if (crmSession == null)
				return;

			_services.EndScope("update/Session/Crm/Configuration", null);
			CrmSessionTools.ApplyConfiguration(crmSession, configSession.Configuration);
		}

		/// <summary>
		/// Unhooks the configuration session when it reports the disposed state.
		/// </summary>
		void OnConfigurationSessionStateChanged(object sender, EventArgs e)
		{
			var configSession = (IConfigurationSession)sender;

			if (configSession.State == ComponentState.Diposed)
				Detach(configSession);
		}

		/// <summary>
		/// Runs for every newly composed base session. After attaching, resolving
		/// IConfigurationSession lets that session's own composition attach it too, so OnAttach
		/// then finds both sides alive.
		/// </summary>
		static void OnCrmBaseSessionComposed(object sender, FactoryInstanceCreatedEventArgs e)
		{
			var baseSession = (ICrmBaseSession)e.Instance;
			IServiceContainer baseContainer = baseSession.Services;

			// Builds a ConfigurationSessionAdapter instance and thus ties up the shared CrmBaseSessionObjectScope and ConfigurationSessionObjectScope lifetimes.
			baseContainer.Get<ConfigurationSessionAdapter>().Attach(baseSession);

			// Builds a ConfigurationSession instance - and thus synchronizes language of the new configuration session, if the scope-sharing teammate (CrmBaseSessionObjectScope) does exist already.
			baseContainer.Get<IConfigurationSession>();
		}

		/// <summary>
		/// Counterpart for a newly composed configuration session, attaching it to the adapter from
		/// its own container.
		/// </summary>
		static void OnConfigurationSessionComposed(object sender, FactoryInstanceCreatedEventArgs e)
		{
			var configSession = (IConfigurationSession)e.Instance;
			IServiceContainer configContainer = configSession.Services;

			// Builds a ConfigurationSessionAdapter instance - and thus ties up the shared CrmBaseSessionObjectScope and ConfigurationSessionObjectScope lifetimes and synchronizes the two instances.
			configContainer.Get<ConfigurationSessionAdapter>().Attach(configSession);
		}

		/// <summary>
		/// Web maps to Web; Mobile, Pad, Phone and Tablet all map to Mobile, so Tablet gives
		/// Mobile; any other value gives Null.
		/// </summary>
		static ApplicationType CrmToConfigurationApplicationType(CrmApplicationType crmApplicationType)
		{
			switch (crmApplicationType)
			{
				case CrmApplicationType.Web:
					return ApplicationType.Web;
				case CrmApplicationType.Mobile:
				case CrmApplicationType.Pad:
				case CrmApplicationType.Phone:
				case CrmApplicationType.Tablet:
					return ApplicationType.Mobile;
				default:
					return ApplicationType.Null;
			}
		}

		#endregion
	}
}
