/*
 * Helpers over System.Web requests: a case-insensitive header check, and a copy of all headers
 * into a System.Net.Http header collection built through its non-public constructor.
 */
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Web;

namespace update.Web.Base.Caching
{
	public static class HttpRequestExtensions
	{
		public static bool HasHeader(this HttpRequest request, string header)
		{
			return request.Headers.AllKeys.FirstOrDefault(f => f.ToLower() == header.ToLower()) != null;
		}

		public static HttpRequestHeaders CreateHttpRequestHeaders(this HttpRequest request)
		{
			var ctors = typeof(HttpRequestHeaders)
				.GetConstructors(
					BindingFlags.Instance |
					BindingFlags.NonPublic);

			// Proceeds only when exactly one non-public constructor exists, invoked with no
			// arguments; otherwise null is returned.
			if (ctors != null && ctors.Length == 1)
			{
				var requestHeaders = (HttpRequestHeaders)ctors[0].Invoke(new object[] { });
				foreach (var key in request.Headers.AllKeys)
				{

					requestHeaders.TryAddWithoutValidation(key, request.Headers[key]);
				}

				return requestHeaders;
			}

			return null;
		}
	}
}
