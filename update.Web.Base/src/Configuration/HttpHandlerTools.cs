using System;
using System.Globalization;
using System.IO;
using System.Web;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Http;
using update.Web.Base.Contracts;

namespace update.Web.Base.Configuration
{
	/// <summary>
	/// Helpers shared by the file serving handlers.
	/// </summary>
	public static class HttpHandlerTools
	{
		/// <summary>
		/// Sends the file with an ETag and its modification time; a request whose If-None-Match
		/// matches the ETag gets 304 and no body.
		/// </summary>
		public static void WriteFile(HttpContext context, FileInfo file, string mimeType)
		{
			var response = context.Response;
			var etag = HttpCachingTools.ToETag(file);
			response.AppendHeader("ETag", etag);
			response.AppendHeader("Last-Modified", file.LastWriteTimeUtc.ToString("R", CultureInfo.InvariantCulture));
			if (HttpCachingTools.MatchesETag(context.Request.Headers["If-None-Match"], etag))
			{
				response.StatusCode = 304;
				return;
			}

			response.ContentType = mimeType;
			response.WriteFile(file.FullName);
		}

		/// <summary>
		/// The "url" value of the route that selected the handler, or an empty string.
		/// </summary>
		public static string GetRouteUrl(HttpContext context)
		{
			var routeData = context.Request.RequestContext.RouteData;
			return (routeData == null ? null : routeData.Values["url"] as string) ?? string.Empty;
		}

		/// <summary>
		/// True when the path stays inside the folder, so "../" in a URL cannot reach other files.
		/// </summary>
		public static bool IsInsideFolder(string folder, string path)
		{
			var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
		}
	
		/// <summary>
		/// The theme of the current session, or the default theme outside a session.
		/// </summary>
		public static string GetCurrentTheme()
		{
			IServiceContainer session;
			var theme = Session.TryGetCurrent(out session) ? session.TryGet<IWebTheme>() : null;
			return theme == null ? WebConstants.DefaultTheme : theme.Name;
		}
	}
}
