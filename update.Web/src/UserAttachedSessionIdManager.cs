using System;
using System.Collections.Concurrent;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;

namespace update.Web
{
    /// <summary>
    /// Session id manager (set as sessionIDManagerType in web.config) that creates session ids for a user
    /// at log-on and remembers which user each id was created for.
    /// </summary>
    public class UserAttachedSessionIdManager : SessionIDManager, ISessionIDManager
    {
        private static readonly ConcurrentDictionary<string, string> UsersBySessionId = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Gets whether ASP.NET uses this manager for its sessions.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Gets whether a session id that was not created for the authenticated user is refused (appSettings key of the same name).
        /// </summary>
        public static bool PreventAuthenticationOfUserlessSessionIds
        {
            get
            {
                bool value;
                return bool.TryParse(WebConfigurationManager.AppSettings["PreventAuthenticationOfUserlessSessionIds"], out value) && value;
            }
        }

        void ISessionIDManager.Initialize()
        {
            Initialize();
            IsInitialized = true;
        }

        public string CreateSessionIdForUser(HttpContext context, string userName)
        {
            var id = CreateSessionID(context);
            UsersBySessionId[id] = userName;
            return id;
        }

        public static bool IsUserAttachedToSessionId(string userName, string sessionId)
        {
            string user;
            return sessionId != null && UsersBySessionId.TryGetValue(sessionId, out user)
                && string.Equals(user, userName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
