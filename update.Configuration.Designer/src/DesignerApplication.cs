/*
 * Hosts the designer as an application component. On load it resolves the configuration
 * application, reads designer settings from an XML section, and rebuilds CSS themes and script
 * caches when debugging is off. It then switches the configuration application to uncached,
 * local-cache mode and hooks channel request pre-processing. The hook decides per request whether
 * the caller may proceed: it tries a login, and for a new session restores configuration context
 * from the referring page's query string. It then checks anonymous-access flags, session age, role
 * and channel permission. Unloading disposes the configuration application taken over at load.
 */
#region Usings

using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Designer.Security;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Css;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Services;

#endregion

namespace update.Configuration.Designer {
    [Export(typeof(IDesignerApplication))]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    internal sealed class DesignerApplication : ApplicationBase<IDesignerApplication>, IDesignerApplication {
        #region Members

        private ConfigurationApplication _configurationApplication;
        public const string SettingsSection = "update.configuration.designer";

        #endregion
        #region Instances

        public DesignerApplication() {
            ServiceScope = "update/Application/Designer";
            Settings = new DesignerApplicationSettings();
        }

        #endregion

        #region IDesignerApplication Members

        IDesignerApplicationSettings IDesignerApplication.Settings {
            get { return Settings; }
        }

        /// <summary>
        /// True only when the AdminLevel setting equals the literal God exactly; the ordinal
        /// comparison is case-sensitive, and a missing setting gives false.
        /// </summary>
        public bool IsGodMode() {
            return String.CompareOrdinal(Settings.GetString(SettingName.AdminLevel), "God") == 0;
        }

        public DesignerApplicationSettings Settings {
            get;
            private set;
        }

        #endregion

        public IConfigurationApplication ConfigurationApplication {
            get { return _configurationApplication; }
        }

        internal new static IDesignerApplication Current {
            get { return ApplicationBase<IDesignerApplication>.Current; }
        }

        protected override void LoadApplication() {
            // load dependencies
            Services.Get<IConfigurationApplication>();

            // The configuration application is resolved just before this, so it is loaded before
            // the designer reads its own settings; the XML section is applied first, then the
            // parameterless Load runs.
            Settings.Load(Services.Get<IXmlSettingsProvider>().GetSection(SettingsSection));
            Settings.Load();

            // When debugging is off, cached CSS is invalidated and all themes are compiled once
            // here; the script manager is optional, so TryGet is used and a missing one is
            // skipped.
            if ( !Settings.IsDebuggingEnabled ) {
                CssTools.InvalidateCache();
                CssTools.CompileAllThemes();

                var scriptManager = Services.TryGet<IScriptManager>();
                if ( scriptManager != null ) {
                    scriptManager.InvalidateCache();
                }
            }

            // The cast to the concrete ConfigurationApplication is needed to set DisableCaches and
            // to Dispose it later; it throws InvalidCastException if another
            // IConfigurationApplication implementation is registered.
            _configurationApplication = (ConfigurationApplication)update.Lib.ComponentModel.Application.Current.Get<IConfigurationApplication>();
            _configurationApplication.DisableCaches = true;
            update.Configuration.Settings.Current.DefaultCachePolicy = CachePolicy.LocalCache;
            Services.Get<IChannelRequestHandler>().PreProcessRequest += OnPreProcessRequest;
        }

        protected override void UnloadApplication(ComponentShutdownReason reason) {
            if ( _configurationApplication != null ) {
                _configurationApplication.Dispose();
                _configurationApplication = null;
            }
        }

        protected override void UninitializeApplication(ComponentShutdownReason reason) {}

        /// <summary>
        /// Runs before a channel request and refuses it by throwing. Example: with anonymous access
        /// off, an unauthenticated new session calling a channel without the anonymous marker or
        /// metadata flag first gets a login attempt; if that fails, AccessDeniedException carries
        /// sessionExpired = true. With anonymous access on, no login is tried, but a new session
        /// still needs the AllowNewSession tag, and the role and permission checks still apply.
        /// </summary>
        private static void OnPreProcessRequest(object sender, ProcessChannelEventArgs e) {
            // handle access
            var metadata = e.Context.Endpoint.Metadata;

            var session = update.Lib.ComponentModel.Session.Current.Get<IDesignerSession>();
            bool isAnonymousAccessEnabled = Designer.Settings.EnableAnonymousAccess;

            if ( !isAnonymousAccessEnabled && !session.IsAuthenticated ) {
                session.TryLogin(HttpContext.Current.Request);
            }

            // A fresh session that may proceed is given the vertical, configuration, application
            // and offline values found in the referring URL's query.
            if ( session.IsNew ) {
                if ( isAnonymousAccessEnabled || session.IsAuthenticated ) {
                    ResurrectSessionFromUrl(session, HttpContext.Current.Request.UrlReferrer);
                }
            }

            // A channel skips the checks below either by implementing IAllowAnonymousAccess or
            // through its endpoint metadata; the interface wins without consulting metadata.
            bool allowAnonymousAccess = e.Context.Channel is IAllowAnonymousAccess;
            if ( !allowAnonymousAccess && metadata != null )
                allowAnonymousAccess = metadata.AllowAnonymousAccess;

			if (!allowAnonymousAccess) {
				if (!isAnonymousAccessEnabled && !session.IsAuthenticated) {
					throw new AccessDeniedException(update.Lib.Contracts.ErrorUids.Default.NotAuthenticated,
						String.Format(CultureInfo.InvariantCulture,
							"Access to channel '{0}' has been denied for anonymous users.",
							e.Context.EndpointName)) {
								Properties = {
									{"sessionExpired", session.IsNew}
								}
						};
				}

				if (session.IsNew) {
					if ((metadata == null) || String.CompareOrdinal(metadata.Tag, "AllowNewSession") != 0)
						throw new SessionExpiredException(String.Format(CultureInfo.InvariantCulture,
							"Access to channel '{0}' has been denied. The session has expired.",
							e.Context.EndpointName));
				}

				if ((metadata != null) && (metadata.AssertRole != null) &&
					!session.Principal.IsInRole(metadata.AssertRole)) {
					throw new AccessDeniedException(String.Format(CultureInfo.InvariantCulture,
						"Access to channel '{0}' has been denied.",
						e.Context.EndpointName));
				}

				update.Configuration.Designer.Security.Permission.DemandAccess(e.Context.Channel);
			}
        }

        /// <summary>
        /// Reads ids from the referrer's query: configurationid takes precedence over configid, and
        /// missing or unparseable ids become -1. offline is tri-state: absent, unparseable or
        /// negative gives null, 0 gives false, and any positive value gives true. An
        /// AccessDeniedException from Authorize or Access is swallowed, so the request continues
        /// and the checks in OnPreProcessRequest decide.
        /// </summary>
        private static void ResurrectSessionFromUrl(IDesignerSession session, Uri uri) {
            if ( uri == null )
                return;
            NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
            int configId = query.GetInt32("configurationid", -1);
            if ( configId < 0 )
                configId = query.GetInt32("configid", -1);
            int verticalId = query.GetInt32("verticalid", -1);
            try {
                session.Authorize(verticalId, configId);
                var application = query.GetString("application");
                bool? offline = null;
                int offlineFlag = query.GetInt32("offline", -1);
                if ( offlineFlag >= 0 )
                    offline = (offlineFlag > 0);
                session.Access(verticalId, configId, application, offline);
            }
            catch ( AccessDeniedException ) {}
        }
    }
}
