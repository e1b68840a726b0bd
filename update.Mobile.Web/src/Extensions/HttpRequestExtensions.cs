/*
 * Classifies requests by their headers: the custom x-view header selects partial or full
 * rendering, and the Accept header is checked for specific media types.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace update.Mobile.Web.Extensions
{
	public static class HttpRequestExtensions
	{
		public static bool IsPartialView(this HttpRequestBase request)
		{
			return string.Compare(request.Headers["x-view"], "partial", StringComparison.OrdinalIgnoreCase) == 0;
		}

		public static bool IsFullView(this HttpRequestBase request)
		{
			// A non-ajax request is always full, but an ajax request is full only when x-view says
			// so; an ajax request without the header is neither full nor partial.
			return !request.IsAjaxRequest() || string.Compare(request.Headers["x-view"], "full", StringComparison.OrdinalIgnoreCase) == 0;
		}

		public static bool IsAcceptingEverything(this HttpRequestBase request)
		{
			return (request.Headers["Accept"] ?? string.Empty).Split(',').Any(t => t.Split(';')[0].Trim().Equals("*/*", StringComparison.OrdinalIgnoreCase));
		}

		public static bool IsAcceptingHtml(this HttpRequestBase request)
		{
			return (request.Headers["Accept"] ?? string.Empty).Split(',').Any(t => t.Split(';')[0].Trim().Equals("text/html", StringComparison.OrdinalIgnoreCase));
		}

		public static bool IsAcceptingJson(this HttpRequestBase request)
		{
			return (request.Headers["Accept"] ?? string.Empty).Split(',').Any(t => t.Split(';')[0].Trim().Equals("application/json", StringComparison.OrdinalIgnoreCase));
		}
	}
}
