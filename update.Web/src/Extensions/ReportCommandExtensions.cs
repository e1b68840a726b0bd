/*
 * Fills a report command's default arguments with the theme, base URI, stylesheet URI and image
 * URI; a null service locator leaves them unchanged.
 */
using update.Lib;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts;

namespace update.Web.Extensions
{
	public static class ReportCommandExtensions
	{
		public static void AddDefaultArgumentValues(this IReportCommand command, IServiceLocator services)
		{
			if (services == null)
				return;

			var arguments = command.DefaultArgumentValues;

			// Without a registered IWebTheme the theme stays "update" and the base is empty, so
			// the CSS and image URIs are combined from an empty base; with one, the theme name and
			// the current request's application URI are used.
			var theme = "update";
			var baseUri = string.Empty;

			var webTheme = services.TryGet<IWebTheme>();
			if (webTheme != null)
			{
				theme = webTheme.Name;
				baseUri = WebRequest.Current.ApplicationUri;
			}

			arguments["$Theme"] = theme;
			arguments["$BaseUri"] = baseUri;
			arguments["$CssUri"] = UriTools.Combine(baseUri, "~/styles/current/u8.css");
			arguments["$ImagesUri"] = UriTools.Combine(baseUri, "~/images/current/");
		}
	}
}
