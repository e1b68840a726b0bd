using System;
using System.Web;
using System.Web.Caching;
using update.Lib.Contracts.Exceptions;

namespace update.Web
{
	/// <summary>
	/// Shows an error on the error page (crm/error): the exception is kept in the cache for a few minutes under a new id,
	/// which the page reads from its ExceptionId parameter.
	/// </summary>
	internal static class ErrorTools
	{
		public static void Show(Exception exception)
		{
			Show(null, exception);
		}

		public static void Show(string message, Exception exception)
		{
			var context = HttpContext.Current;
			var url = "~/crm/error?ErrorMessage=" + HttpUtility.UrlEncode(message ?? string.Empty);
			if (exception != null)
			{
				var exceptionId = Guid.NewGuid().ToString("N");
				context.Cache.Insert(exceptionId, exception, null, DateTime.UtcNow.AddMinutes(5), Cache.NoSlidingExpiration);
				url += "&ExceptionId=" + exceptionId;
				var businessLogicException = exception as BusinessLogicException;
				if (businessLogicException != null)
					url += "&ErrorCode=" + HttpUtility.UrlEncode(businessLogicException.ErrorUid.ToString());
			}
			context.Response.Redirect(url, false);
		}
	}
}
