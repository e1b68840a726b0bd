/*
 * Builds a System.Net Cookie from an ASP.NET HttpCookie by copying its expiry, name, path, secure
 * flag and value; no other HttpCookie property is carried over.
 */
using System.Net;
using System.Web;

namespace update.Lib.Extensions
{
    public static class HttpCookieExtensions
    {
        public static Cookie ToCookie(this HttpCookie httpCookie)
        {
            return new Cookie
            {
                Expires = httpCookie.Expires,
                Name = httpCookie.Name,
                Path = httpCookie.Path,
                Secure = httpCookie.Secure,
                Value = httpCookie.Value,
            };
        }
    }
}
