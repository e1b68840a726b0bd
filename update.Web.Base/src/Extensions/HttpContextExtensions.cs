/*
 * Reports an expired session when the request carries the configured session cookie but has still
 * been given a new session; with no session or no Cookie header it reports false.
 */
namespace update.Web.Base.Extensions
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Configuration;

    public static class HttpContextExtensions
    {
        public static bool HasSessionExpired(this HttpContext context)
        {
            var session = context.Session;
            if (session == null)
                return false;

            if (session.IsNewSession)
            {
                var cookie = context.Request.Headers["Cookie"];
                if (cookie != null)
                {
                    // The cookie name comes from the sessionState configuration section, so a
                    // renamed session cookie is still detected.
                    var sessionStateSection = (SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");
                    var cookieName = sessionStateSection.CookieName;
                    // This is a plain ordinal substring test on the whole header, not a parse of
                    // its individual cookies.
                    if (cookie.IndexOf(cookieName, StringComparison.Ordinal) >= 0)
                        return true;
                }
            }

            return false;
        }
    }
}
