using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using update.Lib.Extensions;
using System.IO;
using update.Lib.Collections;
using update.Web.Base.Extensions;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Tools;
using update.Lib.ComponentModel;



namespace update.Configuration.Designer.Controls {
    /// <summary>
    /// Control for rendering the HTML head part
    /// </summary>
    public class HtmlHead : Control {

        /// <summary>
        /// Gets or sets list of additional CSS files
        /// </summary>
        /// <value>The styles.</value>
        [TypeConverter(typeof(System.Web.UI.WebControls.StringArrayConverter))]
        public string[] Styles { get; set; }

        /// <summary>
        /// Gets or sets the title of the HTML head. If <c>null</c> then current portal name will be used.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets whether this is the document root.
        /// </summary>
        public bool IsRoot { get; set; }


        /// <summary>
        /// Gets or sets script files to be used by this instance
        /// </summary>
        [TypeConverter(typeof(System.Web.UI.WebControls.StringArrayConverter))]
        public string[] Scripts { get; set; }


        /// <summary>
        /// Gets scripts folder URI (relative part).
        /// </summary>
        protected virtual string ScriptsFolderUri {
            get { return "~/scripts/"; }
        }

        /// <summary>
        /// Gets styles folder URI (relative part).
        /// </summary>
        protected virtual string StylesFolderUri {
            get {
                return "~/styles/current/";
            }
        }


        /// <summary>
        /// Renders this instance
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter"/> object that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer) {
            writer.WriteLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />");
            writer.WriteLine("<meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no' />");
            WriteStyles(writer);
            if (IsRoot) {
                // The version query string on the icon URL changes the URL whenever it is bumped,
                // so browsers do not reuse a cached icon.
                writer.WriteLine("<link rel='icon' href='{0}' type='image/x-icon' />", Page.ResolveClientUrl("~/favicon.ico?v=2"));
            }

            // Scripts are written after the style links, so the styles are already declared when
            // the scripts load.
            WriteScripts(writer, BuildScripts());

            string title = BuildTitle();
            if (title != null) {
                writer.WriteFullBeginTag("title");
                writer.Write(title);
                writer.WriteEndTag("title");
            }

            // The global configId, pageId and other script variables are emitted only for
            // DesignerPage instances.
            var designerPage = this.Page as DesignerPage;
            if (designerPage != null) {
                WriteDesignerPageScriptBlock(writer, designerPage);
            }
        }


        #region Protected methods

        /// <summary>
        /// Builds the title for this instance.
        /// </summary>
        protected virtual string BuildTitle() {
            string title = null;
            DesignerPage page = this.Page as DesignerPage;
            // Order of precedence: the settings title for a root head, then the page title, then
            // the Title property.
            if (this.IsRoot) {
                title = Settings.Title;
            }
            if (title == null && page != null) {
                title = page.PageTitle;
            }
            return title ?? this.Title;
        }

        /// <summary>
        /// Builds the scripts for this instance.
        /// </summary>
        protected virtual IEnumerable<string> BuildScripts() {
            bool debugEnabled = DesignerApplication.Current.Settings.IsDebuggingEnabled;
            // The identifier takes one of four forms, for example "$root.debug" or "$page".
            var scriptIdentifier = (this.IsRoot ? "$root" : "$page") + (debugEnabled ? ".debug" : string.Empty);
            var scripts = Application.Current.Get<update.Web.Base.Contracts.Services.IScriptManager>().GetType(scriptIdentifier).AllScripts();
            //Remove signalR hub scripts.
            foreach (var script in scripts) {
                // The hub script is skipped with a case-insensitive comparison, so
                // "~/SignalR/Hubs" is removed as well.
                if (script.ToLower() == "~/signalr/hubs") continue;
                yield return script;
            }
            // Extra scripts come after the managed ones and are resolved by ResolveScriptPath.
            if (Scripts != null) {
                foreach(var script in Scripts) {
                    yield return script;
                }
            }
        }

        /// <summary>
        /// Builds the styles for this instance.
        /// </summary>
        protected virtual IEnumerable<string> BuildStyles() {
            // "u8.css" is always emitted first, and each entry of Styles is placed under "pages/",
            // so "list.css" becomes "pages/list.css".
            yield return "u8.css";
            if (Styles != null) {
                foreach (string cssFile in Styles) {
                    yield return "pages/" + cssFile;
                }
            }
        }



        #endregion



        #region Write methods

        private void WriteStyles(HtmlTextWriter writer) {
            Page page = this.Page;
            // The current session theme name is passed with every CSS link.
            string theme = Session.Current.Get<update.Web.Base.Contracts.IWebTheme>().Name;
            foreach (var script in BuildStyles()) {
                writer.WriteCssLink(page.ResolveClientUrl(this.StylesFolderUri + script), theme);
            }
        }


        private static void WriteDesignerPageScriptBlock(TextWriter writer, DesignerPage page) {
            writer.Write("<script type=\"text/javascript\">");
            // The numeric ids are written unquoted, while the text values go through Json.ToString
            // so they become valid script literals.
            writer.Write("var configId = {0};", page.ConfigId);
            writer.Write("var verticalId = {0};", page.VerticalId);
            writer.Write("var pageId = {0};", page.PageCount);
            writer.Write("var navigationTitle = {0};", Json.ToString(page.NavigationTitle));
            writer.Write("var baseUrl = {0};", Json.ToString(page.ResolveClientUrl("~")));
            PackageContext packageContext = page.PackageContext;
            if (packageContext != null) {
                // The doubled braces in the format string produce literal "{" and "}" in the
                // output.
                writer.Write("var packageContext = {{ unitType:{0}, name:{1}, subName:{2}, configId: {3} ",
                    Json.ToString(packageContext.UnitType.ToString()), Json.ToString(packageContext.Name),
                    Json.ToString(packageContext.SubName), packageContext.ConfigId);
                // Parent fields are added only when ParentUnitType is non-empty, so client code
                // must handle them being absent.
                if (!string.IsNullOrEmpty(packageContext.ParentUnitType)) {
                    writer.Write(", parentUnitType:{0}, parentName:{1}, parentSubName:{2} ",
                        Json.ToString(packageContext.ParentUnitType), Json.ToString(packageContext.ParentName), Json.ToString(packageContext.ParentSubName));
                }
                writer.Write("};");
            }
            writer.Write("</script>");
        }

        private void WriteScripts(HtmlTextWriter writer, IEnumerable<string> scripts) {
            if (scripts == null) return;
            foreach (string script in scripts) {
                writer.WriteScript(ResolveScriptPath(script));
            }
        }

        private string ResolveScriptPath(string script) {
            // Paths starting with "/" or "~" are resolved as given; others are relative to the
            // scripts folder, so "a.js" becomes the resolved "~/scripts/" followed by "a.js".
            if (script.StartsWith("/", StringComparison.CurrentCulture) || script.StartsWith("~", StringComparison.CurrentCulture)) {
                return Page.ResolveClientUrl(script);
            }
            return Page.ResolveClientUrl(ScriptsFolderUri) + script;
        }

        #endregion
    }
}
