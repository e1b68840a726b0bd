/*
 * Keeps one user's web session: it pulls the CRM base session, the CRM session and the
 * configuration session from the session's services when the session initializes, and listens to
 * their login, logout, language and configuration events. Requests go through AssertAuthenticated,
 * which checks an existing CRM login against session protection rules, or logs in by single
 * sign-in, then by Basic header, ticket or request parameters. Once a user is logged in,
 * BuildStartupData combines environment, identity, locale, configuration values, texts, images,
 * pages and info-area data into one object for the client. Temporary folders are created lazily,
 * and the session disposes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using Belnevo.Lib.OAuth2.Provider;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.IO;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Server.Contracts;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Fonts;
using update.Web.Base.Security;
using update.Web.Contracts;
using update.Web.Contracts.Offline;
using update.Web.Contracts.Services;
using LoginRequest = update.Crm.Contracts.LoginRequest;

namespace update.Web
{
	/// <summary>
	/// Web session of a user, holding the CRM and configuration sessions.
	/// </summary>
	[Export(typeof (IWebSession), Scope = "update/Session")]
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	internal sealed class WebSession
		: SessionBase<IWebApplication, IWebSession>, IWebSession
	{
		/// <summary>
		/// Created lazily by TempStorage or GetClientStationTempStorage; whichever runs first
		/// decides the folder, and later calls to either return that same instance until Dispose
		/// clears it.
		/// </summary>
		private TempFolder _tempStorage;

		/// <summary>
		/// Serializes AssertAuthenticated so concurrent requests of the same session cannot run the
		/// login checks and sign-in steps at the same time.
		/// </summary>
		private readonly object _lockWebSession = new object();

		/// <summary>
		/// Initializes a new instance of the WebSession class.
		/// </summary>
		/// <param name="application"></param>
		public WebSession(IWebApplication application) : base(application)
		{
			// Services resolved by this session are looked up in this scope.
			this.ServiceScope = (ServiceScope) "update/Session/Web";
		}

		/// <summary>
		/// Assigned in InitSession; members that use these properties rely on InitSession having
		/// run first.
		/// </summary>
		private ICrmBaseSession CrmBaseSession { get; set; }

		private ICrmSession CrmSession { get; set; }

		private IConfigurationSession ConfigurationSession { get; set; }

		/// <summary>
		/// Builds the session folder from the configured temp root plus the ASP.NET session id made
		/// file-name safe, so each browser session gets its own folder.
		/// </summary>
		private string SessionTempPath
		{
			[DebuggerStepThrough]
			get
			{
				var context = HttpContext.Current;
				if (context == null)
				{
					// Reading this property outside a request, for example from a background
					// thread, ends here.
					throw new InvalidOperationException("Unable to determine the temporary folder for the current session. There is no current HTTP context.");
				}

				string validFolderName = PathTools.ValidateFileName(context.Session.SessionID);
				string temporaryPath = FileSystemTools.AssertPath(System.IO.Path.Combine(this.Application.Settings.SessionTempPath, validFolderName));
				return temporaryPath;
			}
		}

		/// <summary>
		/// Gets the temporary folder of the current session.
		/// </summary>
		public ITempFolder TempStorage
		{
			[DebuggerStepThrough]
			get { return this._tempStorage ?? (this._tempStorage = new update.Lib.IO.TempFolder(this.SessionTempPath, true)); }
		}


		/// <summary>
		/// Gets the temporary folder for a client station.
		/// </summary>
		/// <param name="stationNumber"></param>
		/// <returns></returns>
		public ITempFolder GetClientStationTempStorage(int stationNumber)
		{
			// If _tempStorage already exists, it is returned unchanged whatever the station
			// number; only a first call builds a folder named after the station number under the
			// session temp root.
			return this._tempStorage ?? (this._tempStorage = new update.Lib.IO.TempFolder(FileSystemTools.AssertPath(System.IO.Path.Combine(this.Application.Settings.SessionTempPath, stationNumber.ToString())), true));
		}

		/// <summary>
		/// Gets the temporary folder of the session or of the given client station.
		/// </summary>
		/// <param name="clientStationNumber"></param>
		/// <returns></returns>
		public ITempFolder GetTempStorage(int clientStationNumber)
		{
			// Station numbers of zero or below, for example 0 or -1, select the per-session
			// folder; positive numbers select the station folder.
			return (clientStationNumber <= 0)
			             ? TempStorage
			             : GetClientStationTempStorage(clientStationNumber);
		}
		/// <summary>
		/// Authenticate session using the HTTP Context
		/// </summary>
		/// <param name="httpContext"></param>
		/// <returns>Returns true if successfully authenticated using the HTTP context's session</returns>
		public bool Login([NotNull] HttpContext httpContext)
		{
			if (httpContext == null)
			{
				throw new ArgumentNullException("httpContext");
			}
			HttpRequest httpRequest = httpContext.Request;
			LanguageUid lng = LanguageUid.Invalid;

			// A missing or empty Language parameter leaves the language as LanguageUid.Invalid.
			var currentLanguage = (httpRequest["Language"] ?? string.Empty);
			if (!string.IsNullOrEmpty(currentLanguage))
			{
				lng = LanguageUid.Parse(currentLanguage);
			}

			string login, password;

			// Credentials are tried in a fixed order: Basic authorization header, then
			// authentication ticket, then Username or User with Password; the first source present
			// decides, and each login call reports its own failures.
			string httpAuth = httpRequest.ServerVariables["HTTP_AUTHORIZATION"];
			// The check is ordinal and case-sensitive and finds "Basic" anywhere in the header,
			// not only at its start.
			if (!string.IsNullOrEmpty(httpAuth) && httpAuth.IndexOf("Basic", StringComparison.Ordinal) > -1)
			{
				string basicToken = httpAuth.Replace("Basic ", string.Empty);
				// Convert.FromBase64String throws FormatException if the remaining token is not
				// valid base64.
				string ua = Encoding.UTF8.GetString(Convert.FromBase64String(basicToken));
				// Splits at the first colon only, so "user1:pa:ss" gives login "user1" and
				// password "pa:ss".
				int idx = ua.IndexOf(':');
				if (idx < 0)
				{
					throw new InvalidOperationException("Invalid HTTP_AUTHORIZATION header.");
				}

				login = ua.Substring(0, idx);
				password = ua.Substring(idx + 1);

				CrmBaseSession.Login(login, password, lng);
				return (true);
			}

			string ticket = httpRequest["_AuthenticationTicket"];
			if (!String.IsNullOrEmpty(ticket))
			{
				CrmBaseSession.LoginFromTicket(ticket, lng);
				return (true);
			}
			// Username takes precedence; User is read only when Username is missing or empty.
			login = httpRequest["Username"];
			if (string.IsNullOrEmpty(login))
			{
				login = httpRequest["User"];
			}

			if (string.IsNullOrEmpty(login))
			{
				// False only when no credentials of any kind were sent; AssertAuthenticated turns
				// this into an access-denied error.
				return (false);
			}

			password = httpRequest["Password"];

			CrmBaseSession.Login(new LoginRequest
			{
				LoginName = login,
				Password = password,
				Language = lng
			});

			return (true);
		}

		/// <summary>
		/// Terminate a known session.
		/// </summary>
		public void Logout()
		{
			CrmBaseSession.Logout();
		}

		public void AssertAuthenticated(
			HttpContext httpContext,
			LoginRequest loginRequest = null)
		{
			// The lock covers the whole check, including the login calls, so one request at a time
			// completes authentication for this session.
			lock (this._lockWebSession)
			{
				var baseSession = CrmBaseSession;
				if (baseSession == null)
				{
					throw new AccessDeniedException(update.Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! No user has been authenticated with no session.");
				}

				// Session authenticated
				if (baseSession.IsAuthenticated())
				{
					// Delegates the base session's own validity check before the web-level
					// protections below.
					baseSession.AssertAuthenticated();

					// Ticket-based logins return here and skip the CSRF, hijacking and
					// user-attachment checks.
					if (this.CrmBaseSession.IsLoginFromAuthenticationTicket)
					{
						return;
					}

					if (this.Application.Settings.EnableCsrfProtection)
					{
						// Every failed protection check logs out first, so the CRM session is not
						// left authenticated when the exception is thrown.
						if (CsrfProtectionHandler.IsPotentialCsrfAttack())
						{
							Logout();
							throw new AccessDeniedException(update.Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! Session is protected against unauthorized clients.");
						}
					}

					// The two settings choose whether the client IP address and the user agent
					// string take part in the hijacking check.
					if (SessionHijackingProtectionHandler.IsPotentialSessionHijacking(Application.Settings.EnableIpBasedSessionProtection, Application.Settings.EnableUserAgentBasedSessionProtection))
					{
						Logout();
						throw new AccessDeniedException(update.Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! Session is protected against connection from different ip address or user agent string.");
					}

					if (UserAttachedSessionIdManager.PreventAuthenticationOfUserlessSessionIds && UserAttachedSessionIdManager.IsInitialized)
					{
						var sessionId = HttpContext.Current.Session.SessionID;
						// For single sign-in the name comes from the thread principal; otherwise
						// the CRM user name is matched against the ASP.NET session id.
						if (UserAttachedSessionIdManager.IsUserAttachedToSessionId(baseSession.IsSingleSignIn ? Thread.CurrentPrincipal.Identity.Name : baseSession.User.UserName, sessionId))
						{
							return;
						}

						Logout();
						throw new AccessDeniedException(update.Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! Session does not match the authenticated CRM user.");
					}

					return;
				}

				// Single sign-in
				if (UserTools.IsSingleSignInPossible())
				{
					try
					{
						// The language is forced to LanguageUid.Invalid, which also changes the
						// caller's loginRequest object.
						if (loginRequest != null)
						{
							loginRequest.Language = LanguageUid.Invalid;
							baseSession.Login(loginRequest);
						}
						else
						{
							baseSession.Login(LanguageUid.Invalid);
						}

						// The header tells the client which user the request was authenticated as.
						httpContext.Response.Headers.Add("x-crm-authenticated", baseSession.User.UserName);
						return;
					}
					catch (Exception e)
					{
						// Only access-denied and invalid-login failures fall through to the manual
						// sign-in below; any other exception is rethrown unchanged.
						if (!(e is AccessDeniedException || e is InvalidLoginException))
						{
							throw;
						}
					}
				}

				// Manual sign-in using url parameters
				if (!Login(httpContext))
				{
					throw new AccessDeniedException(update.Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! No user has been authenticated with this session.");
				}
				httpContext.Response.Headers.Add("x-crm-authenticated", baseSession.User.UserName);
			}
		}

		/// <summary>
		/// Expects an authenticated user and a current web request, because several builders read
		/// the CRM user, the configuration session and WebRequest.Current.
		/// </summary>
		public SessionStartupData BuildStartupData()
		{
			return new SessionStartupData
					{
						Environment = BuildSessionEnvironmentData(),
						Identity = BuildUserIdentity(),
						LocaleSettings = BuildLocaleSettings(),
						WebConfigValues = BuildWebConfigValues(),
						CommonTexts = BuildCommonTexts(),
						Images = BuildImages(),
						Pages = BuildActionTemplates(),
						InfoAreas = BuildInfoAreaData(),
						MiscellaneousSettings = BuildMiscellaneousSettings(),
						UserSettings = this.BuildUserSettings()
					};
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public IEnumerable<string> ReadNewMessages()
		{
			// Always returns null; callers have to handle a null sequence.
			return null;
		}

		/// <summary>
		/// Fills the session properties before subscribing, so the handlers below can use them when
		/// the events fire.
		/// </summary>
		protected override void InitSession()
		{
			var services = this.Services;

			this.CrmSession = services.Get<ICrmSession>();
			this.CrmBaseSession = services.Get<ICrmBaseSession>();
			this.ConfigurationSession = services.Get<IConfigurationSession>();

			this.ConfigurationSession.ConfigurationChanged += OnConfigurationChanged;
			
			this.CrmBaseSession.PostLogin += OnCrmBaseSessionPostLogin;
			this.CrmBaseSession.PostLogout += OnCrmBaseSessionPostLogout;
			this.CrmBaseSession.LanguageChanged += this.OnLanguageChanged;
		}

		private void OnLanguageChanged(object sender, EventArgs e)
		{
			// A language change clears every entry of the runtime cache, when one is registered,
			// so cached values built for the old language are not reused.
			IRuntimeMemoryCache cache = this.Services.TryGet<IRuntimeMemoryCache>();

			if (cache != null)
			{
				cache.InvalidateAll();
			}
		}

		protected override void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				// The temp folder is disposed and the field cleared; the TempFolder instances are
				// created with true as their second argument.
				if (_tempStorage != null)
				{
					_tempStorage.Dispose();
					_tempStorage = null;
				}
				if (this.ConfigurationSession != null)
				{
					this.ConfigurationSession.Dispose();
				}
			}
			base.Dispose(isDisposing);
		}

		private void OnCrmBaseSessionPostLogout(object sender, LogoutEventArgs args)
		{
			// Runs only for a logout that reports an error code that is a success; a missing code
			// or a failure leaves the ASP.NET session untouched.
			if (!args.ErrorCode.HasValue || !args.ErrorCode.Value.IsSuccess)
			{
				return;
			}

			if (this.State == ComponentState.Disposed)
			{
				return;
			}

			// Without an ASP.NET hosting environment there is no ASP.NET session to abandon, so
			// the handler stops.
			IAspNetHostingEnvironment wenv = this.Services.TryGet<IHostingEnvironment>(ServiceCreationPolicy.PreferExisting) as IAspNetHostingEnvironment;
			if (wenv == null)
			{
				return;
			}

			wenv.AbandonSession(true);
		}

		private void OnCrmBaseSessionPostLogin(object sender, LoginEventArgs args)
		{
			// Failed logins and logins without an error code are ignored.
			if (!args.ErrorUid.HasValue || !args.ErrorUid.Value.IsSuccess)
			{
				return;
			}

			if (this.State == ComponentState.Disposed)
			{
				return;
			}

			var user = this.Services.Get<ICrmBaseSession>().User;

			// Super users skip the person check; other users must be linked to a person with a
			// valid uid.
			if (!user.IsSuperUser)
			{
				if (user.Person == null || !user.Person.Uid.IsValid)
				{
					// Writes the failure back into the event arguments and returns before the
					// ASP.NET session is abandoned.
					args.ErrorUid = update.Crm.Contracts.ErrorUids.Default.NoPerson;
					args.ErrorMessage = string.Format(CultureInfo.InvariantCulture, "Login failed for '{0}'! No person is associated with user '{1}'.", args.LoginName, user.RepName);
					return;
				}
			}

			IAspNetHostingEnvironment wenv = this.Services.TryGet<IHostingEnvironment>(ServiceCreationPolicy.PreferExisting) as IAspNetHostingEnvironment;
			if (wenv == null)
			{
				return;
			}

			// Called with false here, while the logout handler passes true.
			wenv.AbandonSession(false);
		}

		private void OnConfigurationChanged(object sender, EventArgs e)
		{
			// Skipped while the session is disposing or disposed, since the configuration session
			// may already be gone.
			if (this.State == ComponentState.Disposed || StateChange == ComponentStateChange.Disposing)
			{
				return;
			}
			
			// The configured "Style" value is handed to the theme as its fallback.
			var styleValue = ((IWebConfigurationValueService)ConfigurationSession.Configuration)["Style"];

			this.Services.Get<IWebTheme>().TrySetFallback(styleValue);
		}

		private UserSettings BuildUserSettings()
		{
			var result = new UserSettings();

			// Without a "QuickSearch"/"Default" unit, QuickSearchType keeps the default that
			// UserSettings gives it.
			var quickSearchSetting = this.ConfigurationSession.GetUnit<DefaultUserSetting>("QuickSearch", "Default");
			if (quickSearchSetting != null)
			{
				result.QuickSearchType = quickSearchSetting.Value;
			}

			return result;
		}

		private MiscellaneousSettings BuildMiscellaneousSettings()
		{
			var result = new MiscellaneousSettings
			{
				MaxRowsOptions = this.BuildMaxRowsOptions()
			};

			return result;
		}

		private UserIdentity BuildUserIdentity()
		{
			// Null when no user is logged in, so BuildStartupData then sends no identity.
			var user = this.CrmBaseSession.User;
			if (user == null)
			{
				return null;
			}

			var rep = user.Rep.As<RepUser>();
			// Users without an org group get -1 as GroupLeaderRepId.
			var orgGroup = user.RepOrgGroup.As<RepUser>();

			var crmProcessService = this.Services.TryGet<ICrmProcessService>();

			var identity = new UserIdentity
				{
					UserName = user.UserName,
					GuidForLauncher = GuidForLauncherProvider.GetGuid(this.Services, user.UserName),
					IsSuperUser = user.IsSuperUser,
					RepName = user.RepName,
					RepId = user.RepId,
					DeputyRepId = rep.DeputyID,
					SuperiorRepId = rep.SuperiorID,
					OrgGroupId = rep.OrgGrpID,
					TenantNo = rep.TenantNo,
					TenantName = rep.TenantName,
					GroupLeaderRepId = orgGroup == null ? -1 : orgGroup.GrpLeaderID,
					PersonUid = user.Person.Uid,
					CompanyUid = user.Company.Uid,
					RoleIds = crmProcessService == null ? null : crmProcessService.GetCurrentRoleIds(),
					OAuthClientId = "crm.web",
					OAuthSecret = CryptoProvider.CreateHash(string.Format("BELNEVO-LAUNCHER-AUTHORIZATION-REQUEST-{0}", CryptoProvider.GetSecretDate()))
				};

			return identity;
		}

		private LocaleSettings BuildLocaleSettings()
		{
			ITypeConverter typeConverter = this.Services.Get<ICrmBaseSession>().TypeConverter;
			// Texts.Current supplies the localized unit texts that replace the date placeholders.
			var resourceProvider = Texts.Current;

			var dateFormat = typeConverter.DateTimeFormat.DateFormat;
			// Each placeholder is doubled before the replacement, so "%D" yields the short day
			// text twice; "%Y" yields the year text four times and "%y" twice.
			dateFormat = dateFormat.Replace("%D", "%D%D").Replace("%D", resourceProvider.TXT_DateUnitsShort_4);
			dateFormat = dateFormat.Replace("%d", "%d%d").Replace("%d", resourceProvider.TXT_DateUnitsShort_4);
			dateFormat = dateFormat.Replace("%M", "%M%M").Replace("%M", resourceProvider.TXT_DateUnitsShort_6);
			dateFormat = dateFormat.Replace("%m", "%m%m").Replace("%m", resourceProvider.TXT_DateUnitsShort_6);
			dateFormat = dateFormat.Replace("%Y", "%Y%Y%Y%Y").Replace("%Y", resourceProvider.TXT_DateUnitsShort_7);
			dateFormat = dateFormat.Replace("%y", "%Y%Y").Replace("%Y", resourceProvider.TXT_DateUnitsShort_7);

			// DateFormat keeps the raw placeholder pattern, while DateFormatText carries the
			// readable version built above.
			var localeSettings = new LocaleSettings
			{
				DateFormat = typeConverter.DateTimeFormat.DateFormat,
				DateFormatText = dateFormat,
				DateSeparator = typeConverter.DateTimeFormat.DateSeparatorChar.ToString(CultureInfo.InvariantCulture),
				BooleanTrue = typeConverter.BooleanTrue.ToString(CultureInfo.InvariantCulture),
				BooleanFalse = typeConverter.BooleanFalse.ToString(CultureInfo.InvariantCulture),
				TimeSeparator = typeConverter.DateTimeFormat.TimeSeparatorChar.ToString(CultureInfo.InvariantCulture),
				AmPm = typeConverter.DateTimeFormat.IsAmPm,
				DecimalSeparator = typeConverter.NumberFormatInfo.CurrencyDecimalSeparator,
				ThousandSeparator = typeConverter.NumberFormatInfo.CurrencyGroupSeparator
			};
			return localeSettings;
		}

		/// <summary>
		/// Names are stored upper-case because HideWebConfigValueFromClient upper-cases with
		/// ToUpperInvariant before the lookup, so matching ignores case.
		/// </summary>
		private static readonly HashSet<string> HiddenWebConfigValuesSet = new HashSet<string>
			{
				"LYRIS.APIPASSWORD",
				"LYRIS.SYNCMIDDLEWAREPASSWORD",
				"LYRIS.SYNCMIDDLEWAREURI",
				"LYRIS.SYNCMIDDLEWAREUSERNAME",
				"LYRIS.HOST",
				"LYRIS.MAILINGLISTURLTEMPLATE",
				"LYRIS.MESSAGEURLTEMPLATE",
				"LYRIS.SEGMENTURLTEMPLATE",
				"LYRIS.ACTIVITYEXECUTIONIDDEMOGRAPHICID",
				"LYRIS.SITEID"
			};

		/// <summary>
		/// Values whose names are in HiddenWebConfigValuesSet are left out, so they are not sent to
		/// the client.
		/// </summary>
		private IDictionary<string, string> BuildWebConfigValues()
		{
			var values = this.ConfigurationSession.Configuration.WebConfigValues;
			if (values == null)
			{
				return null;
			}

			// ToDictionary throws ArgumentException if two remaining values share the same name.
			var options = values.Where(value => !HideWebConfigValueFromClient(value.Name))
				.ToDictionary(value => value.Name, value => value.Value);

			return options;
		}

		private static bool HideWebConfigValueFromClient(string valueName)
		{
			return HiddenWebConfigValuesSet.Contains(valueName.ToUpperInvariant());
		}

		private SessionEnvironmentData BuildSessionEnvironmentData()
		{
			var services = this.Services;
			var cbases = this.CrmBaseSession;

			string theme = this.Services.Get<IWebTheme>().Name;
			LanguageUid language = cbases.Language;
			bool isCatalogMaintenanceStation = services.Get<ICatalogsService>().IsCatalogMaintenanceStation;

			var application = this.Application;
			var hostAppl = services.Get<ICrmBaseApplication>();
			bool confRonly = services.Get<IConfigurationSession>().Configuration.IsReadOnly;
			var omngr = services.TryGet<IOfflineClientManager>();
			// True only when an offline client manager exists and its settings give this machine
			// the offline-client role.
			bool offlineClient = (omngr != null) &&
										(omngr.Settings.ThisMachinesRole == MachineRole.OfflineClient);

			// Needs a current web request for the application URI and path.
			WebRequest request = WebRequest.Current;
			ILicenseService license = services.TryGet<ILicenseService>();

			return new SessionEnvironmentData
						{
							ApplicationName = application.Settings.Name,
							ApplicationUrl = request.ApplicationUri,
							ApplicationPath = request.ApplicationPath,
							CopyrightInfo = WebEnvironment.BuildCopyrightInfo(false),
							StartTime = DateTime.Now,
							StylesUri = "~/styles/current/",
							Theme = theme,
							ImagesUri = "~/images/current/",
							Version = WebEnvironment.Version.ToString(),
							Language = language,
							IsConfigurationReadOnly = confRonly,
							IsOfflineClient = offlineClient,
							StationNumber = hostAppl.StationNumber,
							Vertical = hostAppl.Vertical,
							IsCatalogMaintenanceStation = isCatalogMaintenanceStation,
							IsEnterpriseVersion = (license != null) && license.IsEnterpriseVersion
						};
		}

		/// <summary>
		/// Used when Search.MaxResults has no options; the same array instance is returned to every
		/// caller, so changes to it would alter the defaults for all sessions.
		/// </summary>
		private static readonly int[] _defaultMaxRowsOptions =
		{
			5,
			10,
			15,
			20,
			25,
			30,
			40,
			50
		};

		private int[] BuildMaxRowsOptions()
		{
			var defaultsSetting = (IConfigurationUnitProvider) this.ConfigurationSession;
			var setting = defaultsSetting.GetUnit<WebConfigParameter>("Search.MaxResults");
			if (setting == null || setting.Options == null || setting.Options.Length == 0)
			{
				return _defaultMaxRowsOptions;
			}

			var rows = new List<int>();
			// Options whose values are not numbers are dropped, so options "10", "x", "50" give
			// [10, 50]; if none parse, an empty array is returned instead of the defaults.
			foreach (var option in setting.Options)
			{
				try
				{
					rows.Add(Int32.Parse(option.Value));
				}
				catch (FormatException)
				{
				}
			}

			return rows.ToArray();
		}

		private IList<ActionTemplate> BuildActionTemplates()
		{
			var provider = (IUnitService<ActionTemplate>) this.ConfigurationSession.GetUnitService<IActionTemplateService>();
			// Only templates visible under authorization scope are loaded, and of those only
			// navigation templates are returned.
			var templates = provider.GetUnits(UnitLookupScope.Authorization);
			if (templates == null)
			{
				return null;
			}

			return templates.Where(p => p.IsNavigation()).ToList();
		}

		private ICollection<Image> BuildImages()
		{
			// Without a configuration session an empty list is returned.
			if (this.ConfigurationSession != null)
			{
				var units = this.ConfigurationSession
					.GetUnits<Image>(UnitLookupOptions.ConfigurationHierarchy);

				// Images are keyed by name; duplicate names in the configuration hierarchy make
				// ToDictionary throw.
				var namedUnits = units.ToDictionary(image => image.Name);

				if (IconFont.NamedIcons != null)
				{
					foreach (var namedIcon in IconFont.NamedIcons)
					{
						// Each named icon of the icon font becomes an image named "font:" plus the
						// icon key, and it replaces any configured image with that name.
						var unit = new Image
									{
										Name = string.Format("font:{0}", namedIcon.Key),
										Filename = string.Format("font:{0}", namedIcon.Value)
									};

						namedUnits[unit.Name] = unit;
					}
				}

				return namedUnits.Values;
			}

			return new List<Image>();
		}

		private IList<InfoAreaData> BuildInfoAreaData()
		{
			var baseSession = this.CrmBaseSession;
			var labelsProvider = this.ConfigurationSession.Configuration.DatabaseSchemaLabels;

			var infoAreaData = new List<InfoAreaData>();

			var schema = baseSession.DatabaseSchema;
			foreach (var infoAreaId in schema.InfoAreaIds)
			{
				var areaSchema = schema[infoAreaId];

				// Both labels start as the schema label, so an area without configured labels
				// shows the same text in singular and plural.
				var data = new InfoAreaData
				{
					InfoAreaId = infoAreaId,
					InfoAreaIdBase = areaSchema.InfoAreaIdBase,
					InfoAreaName = areaSchema.InfoAreaName,
					Rights = (int) areaSchema.Rights,
					Label = areaSchema.InfoAreaLabel,
					LabelPlural = areaSchema.InfoAreaLabel,
					BaseInfoAreaId = areaSchema.Base != null ? areaSchema.Base.InfoAreaId : null,
					IsVirtualInfoArea = areaSchema.IsVirtualInfoArea
				};

				var labels = labelsProvider.GetInfoAreaLabel(infoAreaId);
				if (labels != null)
				{
					// Configured labels override the schema label only when their text is not
					// empty.
					var singularLabel = labels.LabelSingular.GetText();
					if (!String.IsNullOrEmpty(singularLabel))
					{
						data.Label = singularLabel;
					}

					var pluralLabel = labels.LabelPlural.GetText();
					if (!String.IsNullOrEmpty(pluralLabel))
					{
						data.LabelPlural = pluralLabel;
					}
				}

				infoAreaData.Add(data);
			}

			return infoAreaData;
		}

		private static CommonTexts BuildCommonTexts()
		{
			var resourceProvider = Texts.Current;

			// Fills the client's fixed texts from the current localized resources.
			var commonTexts = new CommonTexts
			{
				Loading = resourceProvider.TXT_common_text_13,
				AccessDenied = resourceProvider.TXT_common_text_14,
				AccessDeniedTip = resourceProvider.TXT_common_text_15,
				LinkedRecordDoesNotExist = resourceProvider.TXT_common_text_8,
				LinkedRecordDoesNotExistTip = resourceProvider.TXT_common_text_9,
				ShowHide = resourceProvider.TXT_common_text_0,
				NavigateBlockedWarning = resourceProvider.TXT_common_text_11,
				NavigateBlockedError = resourceProvider.TXT_common_text_12,
				ApplicationStarted = resourceProvider.TXT_common_text_10,
				TipMustField = resourceProvider.TXT_common_text_2,
				TipNoDeleteField = resourceProvider.TXT_common_text_3,
				MustFieldMarker = resourceProvider.TXT_common_text_4,
				NoDeleteFieldMarker = resourceProvider.TXT_common_text_5,
				SvgNotInstalled = resourceProvider.TXT_net_svg_0,
				HeaderFromTo = resourceProvider.TXT_common_text_21,
				HeaderFromToOf = resourceProvider.TXT_common_text_22,
				NoValue = resourceProvider.TXT_common_text_23,
				CloseButtonText = resourceProvider.TXT_button_text_27,
				BackButtonText = resourceProvider.TXT_button_text_1,
				ApplyButtonText = resourceProvider.TXT_button_text_9,
				CancelButtonText = resourceProvider.TXT_button_text_10,
				HotkeyShift = resourceProvider.TXT_button_text_18,
				HotkeyCtrl = resourceProvider.TXT_button_text_19,
				HotkeyAlt = resourceProvider.TXT_button_text_20
			};

			return commonTexts;
		}
	}
}
