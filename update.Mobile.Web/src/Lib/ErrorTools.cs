/*
 * Builds the error model shown to users from an exception, marks actions that need no signed-in
 * user, and stops replies from being cached. ToError fills the model and gets its message from
 * ToMessage.
 */
using System;
using System.Web;
using System.Web.Mvc;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Mobile.Models;

namespace update.Mobile.Web.Lib
{
	/// <summary>
	/// Turns an exception into the error the user sees.
	/// </summary>
	internal static class ErrorTools
	{
		public static Error ToError(IServiceLocator services, Exception exception)
		{
			// Null for any other exception type, so LocalizedMessage and ErrorUid below stay null.
			var businessException = exception as BusinessLogicException;
			return new Error
			{
				Title = exception.GetType().Name,
				Message = ToMessage(services, exception),
				Exception = new ExceptionModel
				{
					Type = exception.GetType().FullName,
					Message = exception.Message,
					LocalizedMessage = businessException?.LocalizedMessage,
					ErrorUid = businessException?.ErrorUid.ToString(),
					StackTrace = exception.StackTrace,
					Source = exception.Source
				}
			};
		}

		public static string ToMessage(IServiceLocator services, Exception exception)
		{
			var localized = (exception as BusinessLogicException)?.LocalizedMessage;
			// A null or empty localized text falls back to the exception's own message.
			return string.IsNullOrEmpty(localized) ? exception.Message : localized;
		}
	}

	/// <summary>
	/// Marks actions and controllers that need no signed-in user.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
	public sealed class AllowAnonymousAttribute : Attribute
	{
	}

	/// <summary>
	/// Keeps browsers and proxies from caching the replies.
	/// </summary>
	public class NoCacheAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuting(ResultExecutingContext filterContext)
		{
			// The headers are set before the result runs, so they go out before any output.
			var cache = filterContext.HttpContext.Response.Cache;
			cache.SetCacheability(HttpCacheability.NoCache);
			cache.SetNoStore();
			// An expiry one day in the past makes any stored copy stale at once.
			cache.SetExpires(DateTime.UtcNow.AddDays(-1));
			base.OnResultExecuting(filterContext);
		}
	}
}
