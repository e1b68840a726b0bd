/*
 * Ties an anti-forgery token to the ASP.NET session. The token is the Base64 SHA-256 of the
 * session ID plus a random secret generated once per process. CreateCsrfProtectionCookie hands the
 * token to the client in a cookie, and IsPotentialCsrfAttack recomputes it on non-GET requests and
 * compares it with the value echoed back. A token therefore matches only in the process that
 * issued it.
 */
namespace update.Web.Base.Security
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;

    public static class CsrfProtectionHandler
    {
        private static readonly string ApplicationSecret;

        static CsrfProtectionHandler ()
        {
            var buffer = new byte[32];

            using (var rng = RandomNumberGenerator.Create()) {
                rng.GetBytes(buffer);
            }
            ApplicationSecret = Convert.ToBase64String(buffer);
        }

        public static void CreateCsrfProtectionCookie ()
        {
            var value = HttpContext.Current.Session.SessionID + ApplicationSecret;

            using (var sha = SHA256.Create()) {
                value = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }

            // HttpOnly is off so client script can read the cookie and copy it into the
            // x-csrf-token header.
            var cookie = new HttpCookie("csrf-token", value) { HttpOnly = false };

            if (HttpContext.Current.Request.IsSecureConnection) cookie.Secure = true;
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        public static bool IsPotentialCsrfAttack ()
        {
            if (HttpContext.Current.Request.HttpMethod == "GET") return false; // No CSRF protection on GET requests

            var value = HttpContext.Current.Session.SessionID + ApplicationSecret;

            using (var sha = SHA256.Create()) {
                value = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }

            var receivedValue = HttpContext.Current.Request.Headers["x-csrf-token"];

            // The header takes precedence, and the form field covers plain form posts.
            if (String.IsNullOrEmpty(receivedValue)) receivedValue = HttpContext.Current.Request.Form["x-csrf-token"];

            // A missing token compares unequal, so it counts as an attack.
            return String.Compare(value, receivedValue, StringComparison.Ordinal) != 0;
        }
    }
}
