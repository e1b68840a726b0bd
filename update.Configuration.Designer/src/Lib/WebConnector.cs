/*
 * Ties the designer to a CRM web instance over REST. Authorize sends credentials to the
 * authorization url, keeps any csrf-token cookie in the session, and reads or creates a local
 * Login for the realm-qualified user. Connect decrypts a ticket, calls designer/Connect with the
 * request's cookies plus the ticket cookie, and registers a ConnectionService in the session's
 * service container. It then authenticates, makes sure there is a writable configuration, and
 * points the session at the returned vertical and config. The registered service posts every
 * entity change event to the web API as a UnitChangeMessage, logging failures without throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Cryptography;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Rest;
using update.Web.Base.Contracts;
using ICredentials = update.Lib.Contracts.ICredentials;
using User = update.Configuration.Contracts.User;

namespace update.Configuration.Designer.Lib
{
	static class WebConnector
	{
		/// <summary>
		/// IsConnected and Disconnection look the registered ConnectionService up under this same
		/// id.
		/// </summary>
		private const string ConnectorServiceId = "Designer/WebConnector";

		public class DesignerUser
		{
			public string UserName { get; set; }
			public int RepGroupId { get; set; }
			public int ConfigId { get; set; }
			public VerticalType Vertical { get; set; }
			public ApplicationType ApplicationType { get; set; }
		}

		public class AuthorizeResponse : DesignerUser
		{
			public string Realm { get; set; }
		}

		internal class UnitChangeMessage
		{
			/// <summary>
			/// -1 marks a config or unit id that was never set.
			/// </summary>
			public UnitChangeMessage()
			{
				ConfigId = -1;
				UnitId = -1;
			}

			public EntityChangeOperation Operation { get; set; }
			public UnitType UnitType { get; set; }
			public int UnitId { get; set; }
			public string UserName { get; set; }
			public int ConfigId { get; set; }
			public string UnitName { get; set; }
			public string UnitSubName { get; set; }
			public VerticalType Vertical { get; set; }
		}

		sealed class ConnectionService : IDisposable
		{
			private const string ChangeEvent = "/Designer/EntityChange";
			private const string UnitChangeApi = "designer/UnitChange";

			private IEventHub _events;

			/// <summary>
			/// Set right after construction by AssertConnectionService. OnEntityChange dereferences
			/// it on every event.
			/// </summary>
			public RestApi WebApi { private get; set; }

			public ConnectionService(IServiceLocator services)
			{
				_events = services.Get<IEventHub>();
				// The subscription lasts until Dispose runs.
				_events.StartObserving<EntityChangeEventArgs>(ChangeEvent, OnEntityChange);
			}

			public void Dispose()
			{
				// Clearing _events makes a second Dispose call do nothing.
				if (_events != null)
				{
					_events.StopObserving<EntityChangeEventArgs>(ChangeEvent, OnEntityChange);
					_events = null;
				}
			}

			private void OnEntityChange(object sender, EntityChangeEventArgs args)
			{
				IEntity entity = args.Entity;

				UnitChangeMessage change = new UnitChangeMessage()
				{
					Operation = args.Operation,
					UserName = args.UserName,
					UnitType = entity.ToUnitType(),
					ConfigId = entity.ConfigId,
					UnitName = entity.Name,
					UnitSubName = entity.SubName,
					Vertical = entity.VerticalId.ToVerticalType(),
					UnitId = entity.Id
				};

				Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.CurrentCulture, "Sending unit change to '{0}'.", WebApi.Endpoint));

				try
				{
					RestResponse response = WebApi.Post(UnitChangeApi, change);

					// A non-success status is logged with the parsed error body and not thrown.
					if (!response.Message.IsSuccessStatusCode)
					{
						WebErrorResponse error = response.As<WebErrorResponse>();
						Log.Current.Write(LogFacilities.WebConnector, LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "An attempt to reporting a unit change to '{0}' returned an error.\r\n{1}", WebApi.Endpoint, error));
					}
				}
				catch (Exception x)
				{
					// Corrupting-state exceptions are rethrown. Every other exception is logged
					// and swallowed, so a failed post never reaches the event hub.
					if (x.IsCorruptingState())
					{
						throw;
					}

					Log.Current.Write(LogFacilities.WebConnector, LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Failed to send unit change to '{0}'.", WebApi.Endpoint));
					return;
				}

				Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.CurrentCulture, "Sent unit change to '{0}'.", WebApi.Endpoint));
			}
		}

		/// <summary>
		/// Attempts to connect the designer to the web instance. Will throw an exception on any error.
		/// </summary>
		public static void Connect([NotNull] IServiceLocator services, [CanBeNull] string ticket)
		{
			// A missing ticket is rejected before any decryption is tried.
			if (string.IsNullOrEmpty(ticket))
			{
				throw new SecurityException("Can not connect without valid ticket.");
			}

			var ticketContent = DecryptTicket(services, ticket);

			// See if we've got a url in the config file, otherwise use the one from the ticket.

			string url = Settings.WebUrl;

			// A configured WebUrl wins. The ticket's url is used only when none is configured, and
			// ArgumentException is thrown when neither exists.
			if (string.IsNullOrEmpty(url))
			{
				url = ticketContent.Url;

				if (string.IsNullOrEmpty(url))
				{
					throw new ArgumentException("Ticket does not contain a url for web.", "ticket");
				}
			}

			// Copy the cookies

			var handler = new HttpClientHandler()
			{
				CookieContainer = new CookieContainer(),
				UseDefaultCredentials = true
			};

			// Forwarding the incoming request's cookies, plus the ticket cookie, is what lets the
			// call below reach the user's existing web session.
			var newTicketCookies = BuildCookies(HttpContext.Current.Request.Cookies, ticketContent);
			handler.CookieContainer.Add(new Uri(url), newTicketCookies);

			// Get the user information from the host

			url = update.Lib.UriTools.Combine(url, @"/api-r");

			Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.InvariantCulture, "Connecting back to Belnevo CRM web at '{0}'.", url));

			var webApi = new RestApi(url, new HttpClient(handler));
			DesignerUser who = webApi.Get("designer/Connect").As<DesignerUser>();

			// A null reply or a reply without a user name means the cookies did not bring a web
			// session along.
			if (who == null || who.UserName == null)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
					"Failed to connect back to the Belnevo CRM web instance at '{0}'! No web session was established.\r\nMost likely the web instance is on a different domain and/or port.", url));
			}

			Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.InvariantCulture, "Connected back to Belnevo CRM web at '{0}'.", url));

			// Authenticate may replace who.UserName with a crm-realm name, and AssertConfiguration
			// may replace who.ConfigId. Both happen before who.ConfigId is used below.
			AssertConnectionService(services, webApi);
			Authenticate(services, who);
			AssertConfiguration(who);

			var session = (DesignerSession) services.Get<IDesignerSession>();

			// A token kept by an earlier Authorize call is sent as a header on later calls.
			if (!string.IsNullOrEmpty(session.CrmWebCsrfToken))
			{
				webApi.Headers.Add("x-csrf-token", session.CrmWebCsrfToken);
			}

			// A negative config id leaves the user's current configuration unchanged.
			if (session.User != null && who.ConfigId >= 0)
			{
				session.User.ConfigId = who.ConfigId;
			}

			session.Access(who.Vertical.ToVerticalId(), who.ConfigId, null, null);
		}

		/// <summary>
		/// Authorizes a user against the web instance. Does <em>not</em> establish a connection; merely does a authorization request. Users of this method must later connect with a connection ticket.
		/// </summary>
		[NotNull]
		public static Login Authorize([NotNull] IServiceLocator services, [NotNull] ICredentials credentials)
		{
			string url = Settings.AuthorizationUrl;
			Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.InvariantCulture, "Authorizing user using '{0}'.", url));

			HttpContext context = HttpContext.Current;

			var handler = new HttpClientHandler()
			{
				CookieContainer = new CookieContainer()
			};

			// No ticket exists at this stage, so only the request's own cookies are forwarded.
			var newTicketCookies = BuildCookies(context.Request.Cookies, null);
			handler.CookieContainer.Add(new Uri(url), newTicketCookies);

			var webApi = new RestApi(url, new HttpClient(handler));
			// The null path sends the credentialed request to the authorization url itself.
			AuthorizeResponse who = webApi.Get(null, credentials).As<AuthorizeResponse>();

			// The token is looked up in the collection built from the incoming request's cookies.
			// It is stored in the session even if authorization then fails.
			Cookie csrfToken = newTicketCookies["csrf-token"];

			if (csrfToken != null && !string.IsNullOrEmpty(csrfToken.Value))
			{
				var session = (DesignerSession)services.Get<IDesignerSession>();
				session.CrmWebCsrfToken = csrfToken.Value;
			}

			if (who == null || who.UserName == null)
			{
				throw new AccessDeniedException(string.Format(CultureInfo.InvariantCulture, "Authorization with '{0}' failed!", url));
			}

			Log.Current.Write(LogFacilities.WebConnector, LogLevel.Debug, string.Format(CultureInfo.InvariantCulture, "Authorized with at '{0}'.", url));

			string realm = who.Realm;

			// A missing realm defaults to "external", and the realm-qualified name is the one
			// looked up as a Login.
			if (string.IsNullOrEmpty(realm))
			{
				realm = "external";
			}

			who.UserName = Realms.BuildUserName(realm, who.UserName);

			// The login is read or created inside the session's GodPower scope, which ends when
			// the method returns.
			using (((DesignerSession) services.Get<IDesignerSession>()).GodPower())
			{
				return ReadOrCreateLogin(who);
			}
		}

		public static bool IsConnected([NotNull] IServiceLocator services)
		{
			// Connected only means a ConnectionService is registered under ConnectorServiceId.
			return services.TryGet<ConnectionService>(ConnectorServiceId) != null;
		}

		public static void Disconnection([NotNull] IServiceLocator services)
		{
			((IServiceContainer) services).Remove(ConnectorServiceId);
		}

		private static void AssertConfiguration(DesignerUser who)
		{
			// Only a dummy configuration id leads to a per-user sub-configuration. Any other id is
			// kept as is.
			if (!ConfigurationIds.IsDummyConfigurationId(who.ConfigId))
			{
				return;
			}

			ApplicationType appType = who.ApplicationType;
			int repGroupId = who.RepGroupId;

			// The DefaultUser of the web user's rep group and application type supplies the parent
			// configuration and whether a new configuration is made per session.
			User user = update.Configuration.Lib.UserTools.GetUser("DefaultUser", repGroupId, appType);
			bool newOnChange = user.NewOnChange == NewOnChangeType.Session;
			int parentConfigId = user.ConfigurationId;

			if (!ConfigurationIds.IsValid(parentConfigId))
			{
				throw new InvalidOperationException("Failed to create a writable configuration! No parent configuration is available.");
			}

			// The realm prefix is removed so the sub-configuration is named after the bare user
			// name.
			string userName = Realms.GetUserName(who.UserName);
			int configId = DbAccessorTools.GetOrCreateSubConfiguration(parentConfigId, userName, appType, newOnChange);
			// Callers read this overwritten ConfigId afterwards.
			who.ConfigId = configId;
		}

		[NotNull]
		private static Login ReadOrCreateLogin(DesignerUser user)
		{
			using (IDatabaseConnection connection = Database.OpenConnection())
			{
				using (IDatabaseTransaction transaction = connection.BeginTransaction())
				{
					LoginDao loginDao = new LoginDao() { Connection = connection };
					Login login = loginDao.ReadByName(user.UserName);

					// An existing login is returned unchanged. Only a new login needs a config id
					// of zero or more and a configuration check.
					if (login == null)
					{
						if (user.ConfigId < 0)
						{
							throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
								"No valid configId was provided for user '{0}'.", user.UserName));
						}

						AssertConfiguration(user);
						login = CreateLogin(loginDao, user);
					}

					// The transaction is committed even when the login was only read.
					transaction.Commit();
					return login;
				}
			}
		}

		[NotNull]
		private static Login CreateLogin(LoginDao dao, DesignerUser user)
		{
			// The stored password is a generated hash, and the config and vertical it allows come
			// from the web user.
			var login = new Login
			{
				Name = user.UserName,
				Password = Passwords.GenerateHash(),
				AllowConfigId = user.ConfigId,
				AllowVerticalId = user.Vertical.ToVerticalId(),
				ConfigMode = "Current",
				UserGroup = "customer",
			};

			dao.Create(login, null);
			return login;
		}

		private static ConfigurationTicketContent DecryptTicket(IServiceLocator services, string ticket)
		{
			ICryptographySettings settings = services.Get<IDesignerApplication>().Settings.AuthenticationTicketSettings;
			ObjectTicketBuilder<ConfigurationTicketContent> builder = new ObjectTicketBuilder<ConfigurationTicketContent>() {Settings = settings};
			return builder.DecryptTicket(ticket);
		}

		[NotNull]
		private static CookieCollection BuildCookies(HttpCookieCollection httpCookies, ConfigurationTicketContent ticketContent)
		{
			CookieCollection cookies = httpCookies.ToCookieCollection();

			// The ticket cookie is added only when the ticket names one.
			if (ticketContent != null && !string.IsNullOrEmpty(ticketContent.CookieName))
			{
				cookies.Add(new Cookie(ticketContent.CookieName, ticketContent.CookieValue));
			}

			return cookies;
		}

		private static void AssertConnectionService(IServiceLocator services, RestApi webApi)
		{
			IServiceContainer container = ((DesignerSession) services.Get<IDesignerSession>()).Services;
			ConnectionService service = container.TryGet<ConnectionService>(ConnectorServiceId);

			// Any earlier service is removed first, so only one instance is registered under the
			// id and forwards changes.
			if (service != null)
			{
				container.Remove(ConnectorServiceId);
			}

			service = new ConnectionService(services)
			{
				WebApi = webApi
			};

			container.Add(new Service()
			{
				Id = ConnectorServiceId,
				Instance = service,
				OwnedBy = ServiceOwnership.Container
			});
		}

		private static void Authenticate(IServiceLocator services, DesignerUser user)
		{
			// With anonymous access on, no login is made at all.
			if (Settings.EnableAnonymousAccess)
			{
				return;
			}

			string realmUserName = Realms.BuildUserName("crm", user.UserName);
			IDesignerSession session = services.Get<IDesignerSession>();

			if (session.IsAuthenticated)
			{
				// && binds tighter than ||, so single sign-in alone keeps any session. Otherwise
				// both the realm user name and the config id must match.
				if (Settings.EnableSingleSignIn || session.User.Name == realmUserName && session.User.ConfigId == user.ConfigId)
				{
					return;
				}

				// A session held by another user or configuration is logged out before logging in
				// again.
				session.Logout();
			}

			if (Settings.EnableSingleSignIn)
			{
				// With single sign-in, login comes from the current request, and its result is not
				// checked.
				session.TryLogin(HttpContext.Current.Request);
				return;
			}

			Login login;
			// This changes the caller's object as well: after return, who.UserName carries the crm
			// realm, which AssertConfiguration strips again with Realms.GetUserName.
			user.UserName = realmUserName;
			DesignerSession designerSession = (DesignerSession)session;

			using (designerSession.GodPower())
			{
				login = ReadOrCreateLogin(user);
			}

			designerSession.Authenticate(login);
		}
	}
}
