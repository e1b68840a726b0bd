/*
 * Sets an HTTP status description after flattening line breaks and capping its length. The
 * HttpResponse overload wraps the response, so both overloads share one path.
 */
using System.Web;

namespace update.Lib.Extensions
{
	public static class HttpResponseExtensions
	{
		public const int MaxStatusDescriptionLength = 512;

		public static void SetStatusDescription(this HttpResponse response, string description)
		{
			SetStatusDescription(new HttpResponseWrapper(response), description);
		}
		public static void SetStatusDescription(this HttpResponseBase response, string description)
		{
			if (description != null)
			{
				description = description.Replace("\r", string.Empty).Replace("\n", "  ");
			}
			if (description != null && description.Length > MaxStatusDescriptionLength)
			{
				// A 600-character text keeps its first 509 characters plus "...", exactly 512 in
				// total.
				response.StatusDescription = description.Substring(0, MaxStatusDescriptionLength - 3) + "...";
				return;
			}
			response.StatusDescription = description;
		}
	}
}
