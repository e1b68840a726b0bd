using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// Extension methods to <see cref="NameValueCollection"/> class
	/// </summary>
	public static class NameValueCollectionExtensions
	{
		/// <summary>
		/// Converts <see cref="NameValueCollection"/>  into <see cref="IDictionary{TKey,TValue}"/>
		/// </summary>
		[CanBeNull]
		public static IDictionary<string, string> ToDictionary(this NameValueCollection collection)
		{
			if (collection == null)
			{
				return null;
			}

			var ret = new Dictionary<string, string>();
			// Only the combined value per key is kept; a key with several values yields them
			// joined with commas by the collection.
			foreach (var key in collection.AllKeys)
			{
				if (key == null)
				{
					continue;
				}

				ret[key] = collection[key];
			}

			return ret;
		}

		/// <summary>
		/// Converts a collection into a query string that starts with '?'.
		/// </summary>
		/// <param name="collection">A HTTP query collection.</param>
		/// <returns>A query string.</returns>
		[NotNull]
		public static string ToQueryString(this NameValueCollection collection)
		{
			if (collection == null)
			{
				return string.Empty;
			}

			// Keys with several values produce one name=value pair each, e.g. a=1 and a=2 give
			// "?a=1&a=2".
			var arguments = collection
				.AllKeys
				.SelectMany(key => collection.GetValues(key),
					(key, value) =>
					{
						return string.Format(CultureInfo.InvariantCulture,
							"{0}={1}",
							HttpUtility.UrlEncode(key),
							HttpUtility.UrlEncode(value));
					});

			// An empty collection still yields "?", while a null one yields an empty string.
			return "?" + StringExtensions.Join(arguments, "&");
		}
	}
}
