using System;
using System.Collections.Generic;
using System.Net;

namespace update.Lib.Extensions
{
	/// <summary>
	/// <see cref="Uri"/>-related extension methods
	/// </summary>
	public static class UriExtensions
	{
		/// <summary>
		/// Decodes Uri and iterates its path segments
		/// </summary>
		/// <param name="uri">The uri.</param>
		public static IEnumerable<string> GetPathSegments(this Uri uri)
		{
			if (uri == null)
			{
				yield break;
			}

			// Relative URIs have no AbsolutePath, so their whole text is split instead.
			var path = uri.IsAbsoluteUri
				? uri.AbsolutePath
				: uri.ToString();

			// Only leading slashes are removed; a trailing slash yields a final empty segment, and
			// "/" yields one empty segment.
			var segments = path
				.TrimStart('/')
				.Split('/');

			foreach (var segment in segments)
			{
				// Decoding happens after splitting, so an encoded slash stays inside its segment.
				yield return WebUtility.UrlDecode(segment);
			}
		}
	}
}
