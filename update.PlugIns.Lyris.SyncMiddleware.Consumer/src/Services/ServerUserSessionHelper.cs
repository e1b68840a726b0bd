/*
 * Runs a callback inside a special "Server" user session after logging that session's
 * configuration session in with the user's language, rep group and user name. Both sessions are
 * disposed once the callback returns or throws, and the generic overload hands back the callback's
 * result.
 */
using System;
using update.Configuration.Contracts;
using LoginRequest = update.Configuration.Contracts.LoginRequest;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
	internal class ServerUserSessionHelper
	{
		public static void ExecuteForUserSession(IServiceLocator services, Action<ICrmBaseSession> action)
		{
			using (var userSession = services.Get<ICrmBaseApplication>().CreateSpecialUserSession("Server"))
			{
				using (var session = userSession.Services.Get<IConfigurationSession>())
				{
					session.Login(new LoginRequest
					{
						ApplicationType = ApplicationType.CRM,
						CrmLanguage = userSession.Language,
						RepGroupId = userSession.User.RepGroupId,
						UserName = userSession.User.UserName
					});

					action(userSession);
				}
			}
		}

		public static T ExecuteForUserSession<T>(IServiceLocator services, Func<ICrmBaseSession, T> func)
		{
			using (var userSession = services.Get<ICrmBaseApplication>().CreateSpecialUserSession("Server"))
			{
				using (var session = userSession.Services.Get<IConfigurationSession>())
				{
					session.Login(new LoginRequest
					{
						ApplicationType = ApplicationType.CRM,
						CrmLanguage = userSession.Language,
						RepGroupId = userSession.User.RepGroupId,
						UserName = userSession.User.UserName
					});

					// The result is computed before either session is disposed, so anything it
					// returns must not depend on those sessions staying open.
					return func(userSession);
				}
			}
		}
	}
}
