using System.IO;
using System.Web;
using System.Web.SessionState;
using update.Web.Base.Configuration;

namespace update.Web.Base.Css
{
	/// <summary>
	/// Serves "styles/current/{url}": the stylesheet at that path of the session's theme, compiled
	/// on demand; an empty path gives the theme's main stylesheet.
	/// </summary>
	public sealed class CssHttpHandler : IHttpHandler, IReadOnlySessionState
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			var url = HttpHandlerTools.GetRouteUrl(context);
			if (url.Contains(".."))
			{
				context.Response.StatusCode = 404;
				return;
			}

			var fileName = CssTools.BuildCss(HttpHandlerTools.GetCurrentTheme(), url.Length == 0 ? null : url);
			HttpHandlerTools.WriteFile(context, new FileInfo(fileName), "text/css");
		}
	}
}
