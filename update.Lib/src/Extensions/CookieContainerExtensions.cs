/*
 * Adds a CookieContainer helper that stores the cookies of a raw Set-Cookie header under a URI; a
 * null URI throws, and a null or blank header is ignored.
 */
using System;
using System.Net;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
    public static class CookieContainerExtensions
    {
        /// <summary>
        /// Set the cookies on a CookieContainer from an HTTP Response
        /// </summary>
        public static void SetHeaderCookies(
            this CookieContainer cookieContainer,
            [NotNull] Uri uri,
            string headerCookies)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }
            if (string.IsNullOrWhiteSpace(headerCookies))
            {
                return;
            }
            // SetCookies expects cookies separated by commas, so each ';' in the header is turned
            // into ','.
            cookieContainer.SetCookies(uri, headerCookies.Replace(';', ','));
        }
    }
}
