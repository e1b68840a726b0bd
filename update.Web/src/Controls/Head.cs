/*
 * Renders the contents of an HTML head for a Web Forms page, in this order: the title,
 * compatibility and viewport meta tags, CSS links, a favicon on root pages, an inline script that
 * defines baseUrl, and the script tags. Render calls DataBind first, then reads the lists produced
 * by the virtual BuildTitle, BuildStyles and BuildScripts methods, so derived heads can extend any
 * of them. Every script URL gets a version query suffix. The SignalR hubs script is always
 * written, once if it is listed in its exact form. Request parameters can add styles, and they can
 * add scripts on non-root pages only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Json;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;

namespace update.Web.Controls
{
	[ToolboxData("<{0}:Head runat=\"server\"></{0}:Head>")]
	public class Head : Control
	{
		#region Ctor

		/// <summary>
		/// Styles and scripts are included by default, and markup can switch either one off.
		/// </summary>
		public Head()
		{
			IncludeStyles = true;
			IncludeScripts = true;
		}

		#endregion

		#region Public properties

		public bool IncludeStyles { get; set; }

		/// <summary>
		/// The type converter lets markup set the list from a single attribute string. These
		/// entries come after the script manager's scripts and before any that the request adds.
		/// </summary>
		[TypeConverter(typeof(StringArrayConverter))]
		public string[] Scripts { get; set; }

		/// <summary>
		/// Picks the "$root" script type instead of "$page", adds the favicon, and keeps scripts
		/// named in the request from being added.
		/// </summary>
		public bool IsRoot { get; set; }

		public bool IncludeScripts { get; set; }

		public string Title { get; set; }

		public string Name { get; set; }

		public string Image { get; set; }

		[TypeConverter(typeof(StringArrayConverter))]
		public string[] Styles { get; set; }

		#endregion

		#region Protected properties

		/// <summary>
		/// Prefix for script names that start with neither "/" nor "~" (see ResolveScriptPath).
		/// </summary>
		protected virtual string ScriptsFolderUri
		{
			get { return "~/scripts/"; }
		}

		/// <summary>
		/// Every name from BuildStyles is appended to this folder, whatever form the name has.
		/// </summary>
		protected virtual string StylesFolderUri
		{
			get { return "~/styles/current/"; }
		}

		#endregion

		#region Rendering

		/// <summary>
		/// DataBind runs first so data-bound values such as Title and Scripts are set before they
		/// are read. The inline baseUrl script comes before the script tags, so the variable
		/// already exists when those scripts run.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			DataBind();

			WriteTitle(writer, BuildTitle());

			WriteMetaTags(writer);

			WriteStyles(writer);

			if (IsRoot)
			{
				WriteIcon(writer);
			}

			WriteScript(writer);

			WriteScripts(writer);
		}

		private void WriteMetaTags(HtmlTextWriter writer)
		{
			writer.WriteLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />");
			writer.WriteLine("<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no\" />");
			// Each response header whose name starts with "x-crm", in any letter case, is repeated
			// as an http-equiv meta tag whose content is the header value.
			var responseHeaders = this.Page.Response.Headers;
			foreach (var name in responseHeaders.AllKeys)
			{
				if (name.StartsWith("x-crm", StringComparison.OrdinalIgnoreCase))
				{
					writer.WriteBeginTag("meta");
					writer.WriteAttribute("http-equiv", name);
					writer.WriteAttribute("content", responseHeaders[name]);
					writer.Write(" />");
				}
			}
		}

		private void WriteIcon(TextWriter writer)
		{
			writer.WriteLine("<link rel=\"icon\" type=\"image/x-icon\" href=\"{0}\" />", this.Page.ResolveClientUrl("~/favicon.ico?v=2"));
		}

		/// <summary>
		/// The data-image and data-name attributes are written only when their values are
		/// non-empty. The title text is always written, even when it is empty.
		/// </summary>
		private static void WriteTitle(HtmlTextWriter writer, PageTitle pageTitle)
		{
			writer.WriteBeginTag("title");
			if (!String.IsNullOrEmpty(pageTitle.Image))
			{
				writer.WriteAttribute("data-image", pageTitle.Image);
			}
			if (!String.IsNullOrEmpty(pageTitle.Name))
			{
				writer.WriteAttribute("data-name", pageTitle.Name);
			}
			writer.Write('>');
			writer.Write(pageTitle.Title);
			writer.WriteEndTag("title");
		}

		private void WriteStyles(HtmlTextWriter writer)
		{
			if (!IncludeStyles){return;}
			Page page = this.Page;
			// The session's theme name is passed to WriteCssLink together with each resolved
			// stylesheet URL.
			var webTheme = Session.Current.Get<IWebTheme>();
			var themeName = webTheme.Name;
			foreach (var item in BuildStyles())
			{
				writer.WriteCssLink(page.ResolveClientUrl(StylesFolderUri + item), themeName);
			}
		}

		private void WriteScript(TextWriter writer)
		{
			// Resolves the application root relative to the current request. JSON quoting turns it
			// into a valid JavaScript string literal.
			var baseUrl = ResolveClientUrl("~");
			writer.WriteLine("<script type='text/javascript'>var baseUrl={0};", JsonConvert.ToQuotedString(baseUrl));
			try
			{
				// The setting defaults to true when absent, so the flag is written only when it is
				// explicitly off.
				if (!Session.Current.Get<IConfigurationSession>().Configuration.GetWebConfigValue("System.CompiledScripts", true))
				{
					writer.WriteLine("_doNotCompileScripts = true;");
				}
			}
			catch (Exception)
			{
				// When configuration cannot be read, the exception is logged and swallowed. The
				// flag is not written, so compiled scripts stay in effect.
				Log.Current.Info(LogFacilities.Default, "Configuration Session is not accessible. Compiled scripts option is forced.");
			}
			writer.WriteLine("</script>");
		}

		private void WriteScripts(HtmlTextWriter writer)
		{
			WriteScripts(writer, BuildScripts());
		}

		private void WriteScripts(HtmlTextWriter writer, IEnumerable<string> scripts)
		{
		    // A null sequence returns before anything is written, including the hubs script.
		    if (scripts == null) return;

			const string signalrHub = "~/signalr/hubs";
			var signalrHubScriptAdded = false;

			var javaScriptVersionSuffix = String.Empty;
			var webAppSettings = WebApplication.Current.Settings;
			// The AssemblyAndStartupTime setting uses the application start time as the suffix,
			// and every other setting uses WebEnvironment.Version. For example, "app.js" with
			// suffix "1.2.3" becomes "app.js?v=1.2.3", which is then resolved under the scripts
			// folder.
			switch (webAppSettings.JavaScriptVersioning)
			{
				case JavaScriptVersionControl.AssemblyAndStartupTime:
					javaScriptVersionSuffix = webAppSettings.ApplicationStartTime;
					break;
				default:
					javaScriptVersionSuffix = WebEnvironment.Version.ToString();
					break;
			}

			foreach (var script in scripts)
			{
				writer.WriteScript(ResolveScriptPath(String.Format(CultureInfo.InvariantCulture, "{0}?v={1}", script, javaScriptVersionSuffix)));
				// The check uses the raw name, before the suffix is added. Only the exact string
				// "~/signalr/hubs" counts, so any other spelling of that path gets a second tag.
				if (script == signalrHub)
				{
					signalrHubScriptAdded = true;
				}
			}

			// When the hubs script was not listed, it is appended after all the others.
			if (!signalrHubScriptAdded)
			{
				writer.WriteScript(ResolveScriptPath(String.Format(CultureInfo.InvariantCulture, "{0}?v={1}", signalrHub, javaScriptVersionSuffix)));
			}
		}

		#endregion

		#region Protected methods


		/// <summary>
		/// Yields u8.css first, then the Styles property, then the "Styles" request parameter as
		/// one single entry that is not split. The sequence is lazy, so it is evaluated while
		/// WriteStyles enumerates it.
		/// </summary>
		protected virtual IEnumerable<string> BuildStyles()
		{
			// First include standard styles
			yield return "u8.css";

			// Include custom styles
			if (Styles != null)
			{
				foreach (var style in Styles)
					yield return style;
			}

			// Include more custom styles from 'Styles' request parameter
			var styles = Context.Request.Params["Styles"];
			if (!String.IsNullOrEmpty(styles))
				yield return styles;
		}

		protected virtual IEnumerable<string> BuildScripts()
		{
			var currentApp = WebApplication.Current;
			var debuggingEnabled = currentApp.Settings.IsDebuggingEnabled;
			var isRoot = this.IsRoot;

			var baseTypeName = isRoot ? "$root" : "$page";
			// For example, a non-root page with debugging on asks the script manager for
			// "$page.debug".
			var type = baseTypeName + (debuggingEnabled ? ".debug" : String.Empty);
			var scriptManager = currentApp.Services.Get<IScriptManager>();
			// Compiled scripts are used only when the script manager allows them for this session
			// and debugging is off.
			var useCompiledScripts = scriptManager.UseCompiledScripts(Session.Current) && !debuggingEnabled;
			var allScripts = scriptManager.GetType(type, useCompiledScripts).AllScripts();
			foreach (var script in allScripts)
			{
				yield return script;
			}
			var runtimeEnvironment = WebApplication.Current.Settings.RuntimeEnvironment;
			if (!String.IsNullOrEmpty(runtimeEnvironment))
			{
				// The runtime-environment type is built from the base name, without ".debug", and
				// the lower-cased environment. A root page in environment "Test" asks for
				// "$root@test".
				var runtimeEnvironmentType = String.Format(CultureInfo.InvariantCulture, "{0}@{1}", baseTypeName, runtimeEnvironment.ToLower());
				allScripts = scriptManager.GetType(runtimeEnvironmentType, useCompiledScripts).AllScripts();
				foreach (var script in allScripts)
				{
					yield return script;
				}
			}

			if (Scripts != null)
			{
				foreach (var item in Scripts)
				{
					yield return item;
				}
			}

			if (isRoot)
			{
				// On root pages the script list ends here, so request parameters never add
				// scripts.
				yield break;
			}

			HttpRequest request = Context.Request;
			var scripts = request.Params["Scripts"];
			// "Scripts" is preferred. "IncludeJScript" is read only when "Scripts" is empty, and
			// using it logs a warning.
			if (String.IsNullOrEmpty(scripts))
			{
				scripts = request.Params["IncludeJScript"];
				if (!String.IsNullOrEmpty(scripts))
				{
					Log.Current.Warning(LogFacilities.Migration, String.Format(CultureInfo.InvariantCulture, "Deprecated url parameter 'IncludeJScript' detected on page '{0}'. Please use 'Scripts' instead!", request.Url));
				}
			}
			if (!String.IsNullOrEmpty(scripts))
			{
				// The value is split on commas. Each piece is kept only if IsApplicationScriptPath
				// accepts it, so empty pieces are dropped.
				foreach (var item in scripts.Split(','))
				{
					if (IsApplicationScriptPath(item))
					{
						yield return item;
					}
				}
			}
		}

		/// <summary>
		/// Explicit property values win. With no title, the "_action" parameter is looked up first
		/// as a menu item and then as a button, and the image is replaced only when the unit has
		/// one. Name falls back to the page's file name, and Title falls back to Name. For example,
		/// "~/pages/Search.aspx" with no title and no action gets the name and title "Search".
		/// </summary>
		protected virtual PageTitle BuildTitle()
		{
			var pageTitle = new PageTitle
			{
				Name = Name,
				Title = Title,
				Image = Image
			};
			if (String.IsNullOrEmpty(pageTitle.Title))
			{
				var actionId = Context.Request.Params["_action"];
				if (!String.IsNullOrEmpty(actionId))
				{
					var configurationSession = Session.Current.Get<IConfigurationSession>();
					var lookupOptions = UnitLookupOptions.ConfigurationHierarchy;
					var menuItem = configurationSession.GetUnitService<IMenuItemService>().GetUnit(actionId, lookupOptions);
					if (menuItem != null)
					{
						pageTitle.Title = menuItem.Label.GetText();
						if (menuItem.Image != null)
						{
							pageTitle.Image = menuItem.Image.Name;
						}
					}
					else
					{
						var button = configurationSession.GetUnitService<IButtonService>().GetUnit(actionId, lookupOptions);
						if (button != null)
						{
							pageTitle.Title = button.Label.GetText();
							if (button.Image != null)
							{
								pageTitle.Image = button.Image.Name;
							}
						}
					}
				}
			}
			if (String.IsNullOrEmpty(pageTitle.Name))
			{
				pageTitle.Name = Path.GetFileNameWithoutExtension(Page.AppRelativeVirtualPath);
			}
			if (String.IsNullOrEmpty(pageTitle.Title))
			{
				pageTitle.Title = pageTitle.Name;
			}
			return pageTitle;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// A path starting with "/" or "~" is resolved as it is. Any other path is appended to the
		/// resolved scripts folder, so "lib/a.js" becomes the client URL of "~/scripts/" followed
		/// by "lib/a.js".
		/// </summary>
		private string ResolveScriptPath(string script)
		{
			if (script.StartsWith("/") || script.StartsWith("~"))
			{
				return Page.ResolveClientUrl(script);
			}
			return Page.ResolveClientUrl(this.ScriptsFolderUri) + script;
		}

		private bool IsApplicationScriptPath(string script)
		{
			if (String.IsNullOrEmpty(script)) return false;
			// Control and whitespace characters are removed and backslashes become forward slashes
			// before the tests run.
			var url = new string(ResolveScriptPath(script).Where(c => !Char.IsControl(c) && !Char.IsWhiteSpace(c)).ToArray()).Replace('\\', '/');
			if (url.StartsWith("//")) return false;
			var colonIndex = url.IndexOf(':');
			var slashIndex = url.IndexOf('/');
			// A result starting with "//" is rejected. Otherwise the path is accepted when it has
			// no colon, or when its first slash comes before its first colon. For example, "x.js"
			// resolves under the scripts folder and is accepted.
			return colonIndex < 0 || (slashIndex >= 0 && slashIndex < colonIndex);
		}

		#endregion

		#region PageTitle class

		/// <summary>
		/// Carries the name, title and image from BuildTitle to WriteTitle. Derived heads can
		/// change these values before rendering.
		/// </summary>
		protected class PageTitle
		{
			#region Public properties

			public string Name { get; set; }

			public string Title { get; set; }

			public string Image { get; set; }

			#endregion
		}

		#endregion
	}
}
