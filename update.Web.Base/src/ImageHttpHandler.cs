/*
 * Answers image requests by trying each candidate folder in order. The first existing file is sent
 * with the MIME type of its extension; if no candidate matches, the response is a 404.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using update.Web.Base.Configuration;
using update.Web.Base.Css;

namespace update.Web.Base
{
	/// <summary>
	/// Serves "images/current/{url}": the generated sprites first, then the image of the session's
	/// theme folder ("images/blue.dark.theme", "images/blue.dark", "images/blue"), then the plain
	/// images folder.
	/// </summary>
	public sealed class ImageHttpHandler : IHttpHandler, IReadOnlySessionState
	{
		/// <summary>
		/// Returning true lets ASP.NET reuse one instance across requests; the handler keeps no
		/// fields.
		/// </summary>
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			var url = HttpHandlerTools.GetRouteUrl(context);
			var imagesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WebConstants.ImagesFolderName);
			// Candidate paths that fall outside the images folder, for example through '..' in the
			// url, are dropped before any file is checked.
			var file = GetCandidateFolders(imagesFolder, HttpHandlerTools.GetCurrentTheme())
				.Select(folder => Path.Combine(folder, url))
				.Where(path => HttpHandlerTools.IsInsideFolder(imagesFolder, path))
				.Select(path => new FileInfo(path))
				.FirstOrDefault(info => info.Exists);
			if (file == null)
			{
				// Only the status code is set; no body is written.
				context.Response.StatusCode = 404;
				return;
			}

			HttpHandlerTools.WriteFile(context, file, MimeMapping.GetMimeMapping(file.Name));
		}

		private static System.Collections.Generic.IEnumerable<string> GetCandidateFolders(string imagesFolder, string theme)
		{
			yield return Path.Combine(imagesFolder, CssTools.SpritesFolder);
			var name = theme + CssTools.CssThemeExtension;
			// Each pass strips the last dot segment, so 'a.b.c' yields 'a.b.c' and 'a.b' in the
			// loop and 'a' after it; a dot at position 0 never counts.
			for (var dot = name.LastIndexOf('.'); dot > 0; dot = name.LastIndexOf('.'))
			{
				yield return Path.Combine(imagesFolder, name);
				name = name.Substring(0, dot);
			}
			yield return Path.Combine(imagesFolder, name);
			yield return imagesFolder;
		}
	}
}
