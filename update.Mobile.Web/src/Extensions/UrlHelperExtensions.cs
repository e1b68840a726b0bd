using System.Web.Mvc;
using System.Web.Routing;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Search;

namespace update.Mobile.Web.Extensions
{
	/// <summary>
	/// שיטות הרחבה של UrlHelper.
	/// </summary>
	public static class UrlHelperExtensions
	{
		/// <summary>
		/// יוצר כתובת קישור אל פעולת הרחבה.
		/// </summary>
		/// <param name="helper">ה-<see cref="UrlHelper">UrlHelper </see> .</param>
		/// <param name="options">The options.</param>
		/// <param name="action">The action.</param>
		/// <returns>כתובת הקישור אל הפעולה.</returns>
		public static string MobileExpand(this UrlHelper helper, ExpandOptions options, string action = null)
		{
			// The action is forced to "expand" unless an explicit action is supplied, and the
			// controller is always "expand" whatever the options produce.
			var routeValues = options.ToAction("expand").ToRouteValues();
			routeValues["controller"] = "expand";
			if (action != null)
			{
				routeValues["action"] = action;
			}

			// All mobile links use the "mobile.mvc" route, so renaming that route changes every
			// helper here.
			return helper.RouteUrl("mobile.mvc", routeValues);
		}

		/// <summary>
		/// יוצר כתובת קישור אל דף הבית של המובייל.
		/// </summary>
		/// <param name="helper">ה-<see cref="UrlHelper">UrlHelper </see> .</param>
		/// <returns>כתובת הקישור.</returns>
		public static string MobileHome(this UrlHelper helper)
		{
			return helper.RouteUrl("mobile.mvc", new { controller = "home", action = "index" });
		}

		/// <summary>
		/// יוצר כתובת קישור אל חיפוש הרחבה.
		/// </summary>
		/// <param name="helper">ה-<see cref="UrlHelper">UrlHelper </see> .</param>
		/// <param name="options">The options.</param>
		/// <returns>כתובת כתובת הקישור.</returns>
		public static string MobileSearch(this UrlHelper helper, SearchOptions options)
		{
			var routeValues = options.ToAction().ToRouteValues();
			routeValues["controller"] = "search";
			return helper.RouteUrl("mobile.mvc", routeValues);
		}

		public static string MobileTile(this UrlHelper helper, [NotNull] string tileName, [NotNull] UrlAction action)
		{
			// Action arguments become route values, and controller, action and tileName then
			// overwrite any argument with those names.
			var routeValues = action.ToRouteValues();
			routeValues["controller"] = "tiles";
			routeValues["action"] = "tile";
			routeValues["tileName"] = tileName;
			return helper.RouteUrl("mobile.mvc", routeValues);
		}

		public static string MobileCalendar(this UrlHelper helper)
		{
			return helper.RouteUrl("mobile.mvc", new { controller = "calendar" });
		}

		public static string MobileLogout(this UrlHelper helper)
		{
			return helper.RouteUrl("mobile.mvc", new { controller = "home", action = "logout" });
		}

		public static string MobileLogin(this UrlHelper helper)
		{
			return helper.RouteUrl("mobile.mvc", new { controller = "home", action = "login" });
		}

		public static string Mobile(this UrlHelper helper, string action, string controller)
		{
			return helper.RouteUrl("mobile.mvc", new { controller, action });
		}

		public static string Mobile(this UrlHelper helper, string action)
		{
			// Without a controller value, routing can fall back to the controller of the current
			// request.
			return helper.RouteUrl("mobile.mvc", new { action });
		}

		public static string Mobile(this UrlHelper helper)
		{
			return helper.RouteUrl("mobile.mvc");
		}

		public static string Mobile(this UrlHelper helper, object data)
		{
			return helper.RouteUrl("mobile.mvc", data);
		}

		public static string Mobile(this UrlHelper helper, RouteValueDictionary routeValues)
		{
			return helper.RouteUrl("mobile.mvc", routeValues);
		}

		public static string Mobile(this UrlHelper helper, UrlAction action)
		{
			// Throws when helper is null only if action is not null; a null action yields a null
			// URL.
			return action.ToMobileUrl(helper);
		}
	}
}
