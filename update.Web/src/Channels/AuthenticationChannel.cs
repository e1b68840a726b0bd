using System;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using update.Configuration.Contracts;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Core.Contracts;
using update.Crm.WebServices.Authentication;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Security;
using update.Web.Events;
using update.Web.Lib;
using update.Crm.Contracts.Services;
using LoginRequest = update.Crm.WebServices.Authentication.LoginRequest;
using LoginResponse = update.Crm.WebServices.Authentication.LoginResponse;
using ProcessState = update.Crm.Core.Contracts.ProcessState;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// The authentication channel enables login and logout methods.
    /// </summary>
    [Channel]
    public class AuthenticationChannel : Channel, IAllowAnonymousAccess
    {
        private const string LanguagePreferenceCookieName = "LanguagePreference";

        /// <summary>
        /// Prepares the session for login to ensure that the application server session identifier matches the web session identifier.
        /// </summary>
        /// <param name="request">The login request.</param>
        /// <returns>
        ///   <value>Null</value> if <see cref="IUserService"/> is not configured; otherwise a <see cref="LoginResponse"/>
        ///   object is returned that allows to determine whether the client is already logged in.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="request"/> must not be null.</exception>
        /// <exception cref="InvalidOperationException">
        /// Cannot login without a valid session on the server or when the login failed.
        /// </exception>
        /// <remarks>
        /// The web server is not synchronized with the session management of an application server because
        /// <see cref="IWebSession"/> is served from the web server and does not require an active connection to an
        /// application server. Therefore, the session identifier of the <see cref="ICrmSession"/> may not match
        /// the current <see cref="ISessionIdManager"/>. This method ensures that the <see cref="ICrmSession"/>
        /// session identifier matches the session identifier of the current <see cref="ISessionIdManager"/>. This
        /// will lead to a situation where the <see cref="ICrmBaseSession"/> is not authenticated.
        /// However, if the <see cref="ICrmSession"/> is already authenticated, the session identifier won't be
        /// manipulated again.
        /// </remarks>
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Recommended)]
        public LoginResponse PrepareSessionForLogin([NotNull]LoginRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            // -> can happen if:
            // 1) the channel will be used for the initial request that starts an application so that the server session will be created
            // 2) or it is used as a connection-independent channel so that no server session will be created
            // 3) please note that PROrientX will create a new session for any request not only for GET requests like PROspektHandler
            if (!UserAttachedSessionIdManager.IsInitialized) return null;

            //
            // login session
            //

            ICrmBaseSession crm = CrmBaseSession;
            if (crm == null) throw new InvalidOperationException("Login failed! Missing a valid session.");
            if (Session == null) throw new InvalidOperationException("Login failed! Missing a valid web session.");

            //
            // verify session and login request
            //

            bool isAlreadyLoggedIn = false;
            // A null user name means single sign-in; an empty string counts as an explicit user
            // name.
            bool isSingleSignIn = (request.UserName == null);

            if (isSingleSignIn)
            {
                // since the user is already present, it is safe to check whether the user has a single-sign-in
                if (crm.User != null)
                {
                    // when the user performs a silent single-sign-in, consider him already logged in when he does have one
                    isAlreadyLoggedIn = UserTools.IsAuthenticationValid(crm);
                }
                else if (!UserTools.IsSingleSignInPossible())
                {
                    // the user is not logged in and does not have single-sign-in
                    return null;
                }
            }
            // For single sign-in the name comes from the thread principal, so the new session id
            // is bound to the Windows identity and not to anything sent by the client.
            var userNameToCheckForAlreadyLoggedIn = isSingleSignIn ? System.Threading.Thread.CurrentPrincipal.Identity.Name : request.UserName;

            // The session id is only replaced when the user is not yet authenticated or the client
            // forces it, so an authenticated session keeps its identifier.
            if (!isAlreadyLoggedIn || request.Force)
            {
                var context = HttpContext.Current;

                // associate the web application session id from the cookie with the user name by creating a new session id
                var sessionIdManager = new UserAttachedSessionIdManager();
                // Mono's SessionIDManager reads its configuration only in Initialize.
                sessionIdManager.Initialize();
                string newId = sessionIdManager.CreateSessionIdForUser(context, userNameToCheckForAlreadyLoggedIn);

                // do not create an ASP.NET session cookie but save the web application session id before setting the expire time
                // (because with these versions of ASP.NET saving the session id will alter the expire time but will prefer the configured expire time that way)
                // Note that this is not the same session as IWebSession.GetWebSession().SessionIdentifier
                bool redirected, cookieAdded;
                // The new id is saved before the cache headers are set because saving it changes
                // the response expiry, and the explicit settings below must win.
                sessionIdManager.SaveSessionID(context, newId, out redirected, out cookieAdded);

                /*
                The below header is for the IE internet options
                "Automatically check for newer versions of the stored pages"
                The reason why this header was needed is, that without, the cached
                data objects were first received from the server after logging in
                or refreshing the page.
                If the above internet options settings are not set to 'Automatically',
                this header is required anyway.
                Tested with IE9 and 'Automatically' setting; without the header,
                the hpr was always only fetched after the second page refresh.
                */
                context.Response.Cache.SetExpires(DateTime.UtcNow.AddDays(-1));
                // These headers stop browsers and proxies from reusing a cached response, so data
                // fetched after login is requested fresh.
                context.Response.Cache.SetValidUntilExpires(false);
                context.Response.Cache.SetRevalidation(HttpCacheRevalidation.AllCaches);
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                context.Response.Cache.SetNoStore();
            }

            return new LoginResponse {UserName = userNameToCheckForAlreadyLoggedIn, AlreadyLoggedIn = isAlreadyLoggedIn};
        }

        /// <summary>
        /// Logs into the web application.
        /// </summary>
        /// <param name="request">The login request.</param>
        /// <returns>
        ///   <value>Null</value> if <see cref="IUserService"/> is not configured; otherwise a <see cref="LoginResponse"/>
        ///   object is returned that contains the user configuration.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="request"/> must not be null.</exception>
        /// <exception cref="InvalidOperationException">
        /// Cannot login without a valid session on the server.
        /// </exception>
        /// <exception cref="LoginFailedException">
        /// The login failed. For example, when the wrong password was used.
        /// </exception>
        /// <remarks>
        /// Note that <see cref="ICrmPrincipalBase"/> is also considered logged in when <see cref="ICrmPrincipalBase.RepId"/>
        /// is empty.
        /// </remarks>
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Recommended)]
        public LoginResponse Login([NotNull]LoginRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            ICrmBaseSession crm = CrmBaseSession;
            if (crm == null) throw new InvalidOperationException("Login failed! Missing a valid session.");
            if (Session == null) throw new InvalidOperationException("Login failed! Missing a valid web session.");

            //
            // verify session and login request
            //

            try
            {
                // Guard against potential duplicate headers
                // This can occur if Logout is called and Login again during a Windows Identity login (within the same request?)
                HttpContext.Current.Response.AddHeader("UserAgent", HttpContext.Current.Request.UserAgent);
            }
            catch (Exception ex)
            {
                // Do not try again and do not accept this header formatting exception as blocking!
                Log.Current.Write(LogFacilities.Channels, LogLevel.Critical, ex.ToString());
            }

            bool isAlreadyLoggedIn = false;
            bool isSingleSignIn = (request.UserName == null);

            if (isSingleSignIn)
            {
                // since the user is already present, it is safe to check whether the user has a single-sign-in
                if (crm.User != null)
                {
                    // when the user performs a silent single-sign-in, consider him already logged in when he does have one
                    isAlreadyLoggedIn = UserTools.IsAuthenticationValid(crm);
                }
                else if (!UserTools.IsSingleSignInPossible())
                {
                    // the user is not logged in and does not have single-sign-in
                    return null;
                }
            }

            ICrmPrincipalBase userToCheckForAlreadyLoggedIn = crm.User;
            // An already valid single sign-in returns early without logging in again, which also
            // keeps parallel requests from each performing a login.
            if (isAlreadyLoggedIn && !request.Force)
            {
                // do not login a second time; prevent logging in a second time in parallel requests
                if (userToCheckForAlreadyLoggedIn == null) return null;
                return new LoginResponse
                    {
                        UserName         = userToCheckForAlreadyLoggedIn.UserName,
                        RepId            = userToCheckForAlreadyLoggedIn.RepId,
                        IsSuperUser      = userToCheckForAlreadyLoggedIn.IsSuperUser,
                        AlreadyLoggedIn  = true,
                        IsSingleSignIn   = true,
                        Language         = crm.Language
                    };
            }

            //
            // login to crm session that will eventually update the web session!
            //

            var crmLoginRequest = new update.Crm.Contracts.LoginRequest
                {
                    LoginName  = isSingleSignIn ? null : request.UserName,
                    Password   = isSingleSignIn ? null : request.Password,
                    Language   = request.Language,
                    TimeZoneStandardName = TimeZoneTools.GetTimeZoneStandardNameFromInfo(request.TimeZoneInfo),
                    UserAgent  = request.UserAgent,
                };
            try 
            {
                // With an explicit user name and no valid language, the stored language cookie is
                // dropped from the request so it cannot supply the language for this login.
                if (!crmLoginRequest.Language.IsValid && !String.IsNullOrWhiteSpace(crmLoginRequest.LoginName))
                {
                    HttpContext.Current.Request.Cookies.Remove(LanguagePreferenceCookieName);
                }
                // Logging in to the crm session is what updates the web session; everything after
                // this line depends on crm.User being set here.
                crm.Login(crmLoginRequest); // => Crm.ICrmPrincipal, Crm.ICrmPrincipalEditable => User => Web
                
                if (!String.IsNullOrWhiteSpace(crmLoginRequest.LoginName))
                {
                    // Expires is set to DateTime.MaxValue so the cookie outlives the browser
                    // session and the login language is remembered for the next login.
                    var preferenceCookie = new HttpCookie(LanguagePreferenceCookieName, crmLoginRequest.Language.ToString())
                    {
                        Expires = DateTime.MaxValue
                    };

                    // This cookie will be kept on the client system: Only used to remember the login language
                    HttpContext.Current.Response.AppendCookie(preferenceCookie);
                }
            }
            catch(Exception ex)
            {
                // First of all, close the configuration session (because the configuration session will login the session which is not
                // persisted as a login since exception was thrown)
                ConfigurationSession.Logout(); 
                // The configuration session is logged out first, because after a failed login it
                // would otherwise stay logged in with nothing persisted.
                string customLoginErrorMessage = ConfigurationSession.Configuration.GetWebConfigValue("Login.CustomWebLogonErrorMessage", null);
                if (String.IsNullOrEmpty(customLoginErrorMessage))
                {
                    // throw original exception, if no custom logon error message configured
                    throw;
                }
                else
                {
                    // Expired-login exceptions are always rethrown unchanged, even when a custom
                    // message is configured, so the client can offer the password-change view.
                    if (ex is update.Crm.Contracts.Exceptions.LoginExpiredException)
                    {
                        // Login expired exceptions have to be thrown to ensure that we can show a view to enable the user to change his password.
                        throw;
                    }
                    // The original exception is kept as the inner exception so it is still
                    // available in logs while the user sees only the configured text.
                    var newEx = new CrmBaseException(customLoginErrorMessage, ex);
                    throw newEx;
                }
            }

            // Only generate the CSRF Protection cookie if the CSRF protection is enabled
            if (Session.Application.Settings.EnableCsrfProtection)
            {
                CsrfProtectionHandler.CreateCsrfProtectionCookie();
            }

            //
            // check whether login is acceptable
            //

            IEvent<WebLoginEventArgs> onLogin = Services.Get<IEventHub>().TryGetEvent<WebLoginEventArgs>("/WebSession/OnWebLogin");
            // Handlers of the OnWebLogin event can reject a login that has already succeeded; the
            // session is then logged out before the error is thrown.
            if (crm.User != null && onLogin != null)
            {
                var e = new WebLoginEventArgs {Session = crm};
                onLogin.Raise(this, e);
                if (e.IsLoginRejected)
                {
                    crm.Logout(LogoutOptions.RedirectToLogin);
                    // A rejection without an exception from the handler is turned into a generic
                    // InvalidOperationException.
                    if (e.Exception == null) throw new InvalidOperationException("Login failed! Authentication is denied on OnWebLogin event.");
                    throw e.Exception;
                }
            }

            ICrmPrincipalBase user = crm.User;
            // A successful crm login that leaves no user returns null, just as an unconfigured
            // user service does.
            if (user == null) return null;

            // Only generate the CSRF Protection cookie if the CSRF protection is enabled
            if (Session.Application.Settings.EnableCsrfProtection)
            {
                CsrfProtectionHandler.CreateCsrfProtectionCookie();
            }

            return new LoginResponse
                {
                    UserName         = user.UserName,
                    RepId            = user.RepId,
                    IsSuperUser      = user.IsSuperUser,
                    AlreadyLoggedIn  = isAlreadyLoggedIn,
                    IsSingleSignIn   = isSingleSignIn,
                    Language         = crm.Language
                };
        }

        /// <summary>
        /// Clears the current session state to have a fresh session state for the next request.
        /// </summary>
        /// <remarks>
        /// This will log out from the application server but it will stay logged in to the web app.
        /// </remarks>
        [ChannelMethod]
        public void Logout()
        {
            // Only the application server session is logged out; the web session stays signed in.
            Session.Logout();
        }

        /// <summary>
        /// Gets information regarding the currently logged on user.
        /// </summary>
        /// <returns>A <see cref="WhoAmIResponse"/> object that holds information about the used application.</returns>
        [ChannelMethod]
        public WhoAmIResponse WhoAmI()
        {
            ICrmBaseSession session = CrmBaseSession;

            ICrmPrincipalBase user = session.User;
            // Returns null when nobody is signed in, so the client sees "no user" instead of an
            // error.
            if (user == null) return null;

            var response = new WhoAmIResponse
                {
                    UserName         = user.UserName,
                    RepId            = user.RepId,
                    IsSuperUser      = user.IsSuperUser,
                    Language         = session.Language
                };
            // Roles are only filled in when a process service is registered; otherwise the
            // response has no roles.
            var processService = Services.TryGet<ICrmProcessService>();
            if (processService != null)
            {
                response.Roles = processService.GetCurrentRoles().ToArrayOrNull();
            }

            return response;
        }

        /// <summary>
        /// Sets a new password for the current user. An authentication session will be created if no logon was performed.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <exception cref="ArgumentNullException"><paramref name="request"/> must not be null.</exception>
        /// <exception cref="InvalidOperationException">
        /// The session is not authenticated.
        /// </exception>
        /// <exception cref="CrmPasswordPolicyException">The password does not match the current password policy.</exception>
        [ChannelMethod]
        public void ChangePassword([NotNull]ChangePasswordRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            // Remarks: This channel needs 5.10.3000 Service Port 9599 (inactive session login on server side).
            
            ICrmBaseSession session = CrmBaseSession;
            // The password is changed before the session is checked, so an expired login can set a
            // new password without being signed in first.
            session.ChangePassword(request.UserName, request.OldPassword, request.NewPassword);
            // An unauthenticated session is then logged in with the new password, using
            // LanguageUid.Invalid so the session language stays as it is.
            if (!session.IsAuthenticated())
            {
                // Login with the new credentials except when the session is authenticated because
                // 1) it authenticates and sets up the user context
                // 2) the language will not be touched
                session.Login(new update.Crm.Contracts.LoginRequest
                    {
						LoginName = request.UserName,
						Password  = request.NewPassword,
                        // The language will not be touched because 'Invalid' is assumed
                        Language  = LanguageUid.Invalid
                    });
            }
        }

        /// <summary>
        /// Gets the current state of the specified process.
        /// </summary>
        /// <param name="processId">The process identifier.</param>
        /// <returns>
        /// The current or last <see cref="ProcessState"/> of the specified process, or null if the process doesn't exist any more.
        /// </returns>
        [ChannelMethod]
        public ProcessState GetProcessState(string processId)
        {
            return Services.Get<ICrmProcessService>().GetProcessState(processId);
        }

        /// <summary>
        /// Gets the current state of the specified processes.
        /// </summary>
        /// <param name="processIds">The process identifiers.</param>
        /// <returns>
        /// A list of the current or last <see cref="ProcessState"/> items of the specified processes. Missing processes are not returned.
        /// </returns>
        [ChannelMethod]
        public System.Collections.Generic.IList<ProcessState> GetProcessStates(string[] processIds)
        {
            // ToList makes the result concrete inside the call, so the service query runs before
            // the channel method returns.
            return Services.Get<ICrmProcessService>().GetProcessStates(processIds).ToList();
        }
    }
}
