/*
 * Converts an ASP.NET HttpCookieCollection into a System.Net CookieCollection, one Cookie per
 * entry, using the single-cookie conversion in HttpCookieExtensions.
 */
using System.Net;
using System.Web;

namespace update.Lib.Extensions
{
    public static class HttpCookieCollectionExtensions
    {
        public static CookieCollection ToCookieCollection(this HttpCookieCollection httpCookies)
        {
            var cookieCollection = new CookieCollection();

            for (var i = 0; i < httpCookies.Count; ++i)
            {
                var httpCookie = httpCookies.Get(i);
                // An entry that Get returns as null is skipped, so the result can hold fewer
                // cookies than Count.
                if (httpCookie != null)
                {
                    cookieCollection.Add(httpCookie.ToCookie());
                }
            }

            return cookieCollection;
        }
    }
}
