/*
 * Exposes login, logout and current-user queries as a service, each bound to a caller-supplied
 * session ID through Session.EnsureScope, with Session.Current read only inside that scope. Login
 * signs in by name and password, or by single sign-in when no name is given and it is possible, or
 * it reports an existing login. Logout ends the login only if a session service already exists.
 * WhoAmI reports the logged-in user and, where available, their roles, and turns a CrmException
 * into a FaultException carrying a CrmFault.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Extensions;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.WebServices.Authentication
{
	/// <summary>
	/// This type represents the authentication web service.
	/// </summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class AuthenticationWebService : IAuthenticationWebService
	{
		/// <summary>
		/// Creates a session and performs the login with the specified parameters.
		/// </summary>
		/// <param name="sessionId">The session ID.</param>
		/// <param name="request">The login request parameters.</param>
		public LoginResponse Login(string sessionId, LoginRequest request)
		{
			// Checked before the scope is opened, so a null request throws without touching any
			// session.
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			// The scope is disposed when the block ends; all session access, including building
			// the response, stays inside it.
			using (Session.EnsureScope(sessionId))
			{
				// Login uses Get, while Logout and WhoAmI use TryGet with
				// ServiceCreationPolicy.None and handle a null result.
				var session = Session.Current.Get<ICrmBaseSession>();

				bool loginNotNecessary = false;
				// A null user name with a user already on the session counts as logged in; a
				// non-null name always starts a new login, even if a user is present.
				if (request.UserName == null)
				{
					if (session.User != null)
					{
						loginNotNecessary = true;
					}
				}

				bool singleSignIn = false;
				if (!loginNotNecessary)
				{
					// Single sign-in is considered only when no user name was sent.
					if (request.UserName == null)
					{
						singleSignIn = UserTools.IsSingleSignInPossible();
					}

					// Example: UserName null, no session user, SSO possible calls Login(language,
					// None); UserName "x" calls the password login and leaves singleSignIn false.
					if (singleSignIn)
					{
						// Single Sign In
						session.Login(request.Language, LoginOptions.None);
					}
					else
					{
						// normal login
						session.Login(request.UserName, request.Password, request.Language, LoginOptions.None);
					}
				}

				var user = session.User;
				// Stays null if session.User is still null after the login step, so callers must
				// handle a null response.
				LoginResponse result = null;
				if (user != null)
				{
					result = new LoginResponse
					{
						UserName = user.UserName,
						RepId = user.RepId,
						IsSuperUser = user.IsSuperUser,
                        AlreadyLoggedIn = loginNotNecessary,
                        IsSingleSignIn = singleSignIn,
						Language = session.Language
					};
				}
				return result;
			}
		}

		/// <summary>
		/// Performs a logout for the specified session ID.
		/// </summary>
		/// <param name="sessionId">The session ID.</param>
		public void Logout(string sessionId)
		{
			using (Session.EnsureScope(sessionId))
			{
				// A missing session service makes Logout do nothing instead of failing.
				var session = Session.Current.TryGet<ICrmBaseSession>(ServiceCreationPolicy.None);
				if (session != null)
				{
					session.Logout(LogoutOptions.KeepUsers);
				}
			}
		}

		/// <summary>
		/// Returns information about the current user.
		/// </summary>
		/// <param name="sessionId">The session ID.</param>
		public WhoAmIResponse WhoAmI(string sessionId)
		{
			// Created before the scope, so with no session service or no user the caller gets an
			// empty response with Roles null.
			var result = new WhoAmIResponse();

			using (Session.EnsureScope(sessionId))
			{
				try
				{
					var session = Session.Current;
					var userSession = session.TryGet<ICrmBaseSession>(ServiceCreationPolicy.None);
					if (userSession != null)
					{
						var user = userSession.User;
						if (user != null)
						{
							result.UserName = user.UserName;
							result.RepId = user.RepId;
							result.IsSuperUser = user.IsSuperUser;
							result.Language = userSession.Language;

							// Optionally load the roles.
							var processSession = session.TryGet<ICrmProcessService>();
							// Roles stay null when no process service is found.
							if (processSession != null)
							{
								result.Roles = processSession.GetCurrentRoles().ToArrayOrNull();
							}
						}
					}
				}
				catch (CrmException error)
				{
					// Only CrmException is converted, passing its ErrorUid and Message on; other
					// exceptions propagate unchanged.
					throw new FaultException<CrmFault>(new CrmFault
					{
						ErrorUid = error.ErrorUid,
						Message = error.Message
					});
				}
			}

			return result;
		}
	}
}
