/*
 * Converts a UrlAction into either a mobile URL string or MVC route values. ToMobileUrl roots
 * relative URLs under the mobile path and appends arguments as a query string, with
 * AddUrlParameter flattening enums, lists and single values. ToRouteValues takes camel-cased
 * arguments from GetRouteArguments and derives controller and action from the URL. In both cases,
 * arguments whose names start with $ are skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.Mvc;
using System.Web.Routing;
using update.Lib;
using update.Lib.Extensions;
using update.Mobile.Models;

namespace update.Mobile.Web.Extensions
{
	public static class UrlActionExtensions
	{
		/// <summary>
		/// יוצר כתובת קישור אל פעולה, כולל סינון הערכים.
		/// </summary>
		/// <param name="action">הפעולה.</param>
		/// <param name="urlHelper">ה-<see cref="UrlHelper">UrlHelper </see> .</param>
		/// <returns>כתובת הקישור אל הפעולה.</returns>
		public static string ToMobileUrl(this UrlAction action, UrlHelper urlHelper)
		{
			if (action == null)
			{
				return null;
			}

			var url = action.Url;
			// A URL starting with #, or containing // or a colon, is kept as is. Anything else,
			// such as 'calendar', is combined with the application's ~/mobile root, unless it
			// already equals that root.
			if (!(url.StartsWith("#") || url.IndexOf("//", StringComparison.Ordinal) >= 0 || url.IndexOf(':') >= 0))
			{
				var rootUrl = urlHelper.Content("~/mobile");
				if (url != rootUrl)
				{
					url = UriTools.Combine(rootUrl, url);
				}
			}

			var args = action.Arguments ?? new UrlActionArgument[0];
			var queryString = new NameValueCollection(args.Count);
			foreach (var arg in args)
			{
				if (!arg.Name.StartsWith("$"))
				{
					AddUrlParameter(queryString, arg.Name, arg.Value);
				}
			}

			url = UriTools.CombineWithParameters(url, queryString.ToQueryString());
			return url;
		}

		public static RouteValueDictionary ToRouteValues(this UrlAction action)
		{
			var result = new RouteValueDictionary();
			if (action == null)
			{
				return result;
			}

			var url = action.Url;
			if (string.IsNullOrEmpty(url))
			{
				return result;
			}

			foreach (var arg in action.GetRouteArguments())
			{
				result[arg.Key] = arg.Value;
			}

			// Only relative URLs are split: 'calendar/index' gives controller calendar and action
			// index, while a single segment sets just the controller. These keys overwrite any
			// argument with the same name.
			if (url.IndexOf("//", StringComparison.Ordinal) < 0 && url.IndexOf(':') < 0)
			{
				var tokens = url.Split('/');
				if (tokens.Length > 1)
				{
					result["controller"] = tokens[0];
					result["action"] = tokens[1];
				}
				else
				{
					result["controller"] = url;
				}
			}

			return result;
		}

		private static IEnumerable<KeyValuePair<string, object>> GetRouteArguments(this UrlAction action)
		{
			if (action == null)
			{
				yield break;
			}

			var args = action.Arguments ?? new UrlActionArgument[0];
			foreach (var arg in args)
			{
				if (!arg.Name.StartsWith("$") && arg.Value != null)
				{
					var name = arg.Name;
					name = name.ToCamelCase();
					yield return new KeyValuePair<string, object>(name, arg.Value);
				}
			}
		}

		private static void AddUrlParameter(NameValueCollection queryString, string name, object value)
		{
			if (value == null)
			{
				return;
			}

			var type = value.GetType();
			var nullableType = Nullable.GetUnderlyingType(type);
			if (nullableType != null)
			{
				type = nullableType;
			}

			if (type.IsEnum)
			{
				// Enums are written as their integer value, so a member with value 2 becomes '2'.
				queryString[name] = ((int)value).ToString(CultureInfo.InvariantCulture);
				return;
			}

			var list = value as System.Collections.IList;
			// A list adds one entry per non-empty item under the same name, so [a, null, b] yields
			// name=a&name=b.
			if (list != null && type != typeof(string))
			{
				foreach (var item in list)
				{
					var itemValue = item == null ? null : item.ConvertTo<string>();
					if (!string.IsNullOrEmpty(itemValue))
					{
						queryString.Add(name, itemValue);
					}
				}

				return;
			}

			var simpleValue = value.ConvertTo<string>();
			if (!string.IsNullOrEmpty(simpleValue))
			{
				queryString[name] = simpleValue;
			}
		}
	}
}
