using System;
using System.Linq;
using System.Web;
using update.Lib.Reflection;

namespace update.Lib
{
    public static class UriTools
    {
        /// <summary>
        /// Whether the text is a well-formed absolute URI.
        /// </summary>
        public static bool IsUri(string uri)
        {
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        /// <summary>
        /// The URL with the query parameter set to the value: replaced when present, appended otherwise.
        /// </summary>
        public static string SetUrlParameter(string url, string name, string value)
        {
            var parameter = name + "=" + Uri.EscapeDataString(value);
            if (url.IndexOf('?') < 0) return url + "?" + parameter;
            var existing = new System.Text.RegularExpressions.Regex("([?&])" + System.Text.RegularExpressions.Regex.Escape(name) + "=[^&]*");
            return existing.IsMatch(url) ? existing.Replace(url, "$1" + parameter, 1) : url + "&" + parameter;
        }

        /// <summary>
        /// Joins a base URL and a path with one "/"; an absolute path URL is returned as it is.
        /// </summary>
        public static string Combine(string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(path)) return baseUrl;
            if (string.IsNullOrEmpty(baseUrl) || Uri.IsWellFormedUriString(path, UriKind.Absolute)) return path;

            return baseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }

        /// <summary>
        /// Appends query parameters ("?a=1&amp;b=2" or "a=1") to a URL that may already have some.
        /// </summary>
        public static string CombineWithParameters(string url, string parameters)
        {
            parameters = parameters == null ? string.Empty : parameters.TrimStart('?', '&');
            if (parameters.Length == 0) return url;

            return url + (url.IndexOf('?') >= 0 ? "&" : "?") + parameters;
        }

        /// <summary>
        /// The public properties of the object as URL-encoded query parameters, "?name=value&amp;...";
        /// null properties are left out, a null object gives an empty text.
        /// </summary>
        public static string FormatParameters(object queryObject)
        {
            var properties = ReflectionTools.PropertiesToDictionary(queryObject);
            if (properties == null) return string.Empty;

            var parameters = properties.Where(p => p.Value != null)
                .Select(p => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
            return "?" + string.Join("&", parameters);
        }

        /// <summary>
        /// The protocol, host and port of a request, for example "http://127.0.0.1:8080".
        /// </summary>
        public static string GetHostUri(HttpRequest request)
        {
            return request.Url.GetLeftPart(UriPartial.Authority);
        }
    }
}
