/*
 * Renders the page head for server pages. On each render it writes a compatibility meta tag, the
 * style sheet links and, for root pages, a favicon link. It then writes an inline script that
 * defines baseUrl, followed by the script tags. Style and script names come from three sources, in
 * order: built-in entries, the control's own properties, and the request's Styles or Scripts
 * parameter. All names are resolved under "~/styles/current/" and "~/scripts/". Whether debug
 * scripts are used is decided once, by the static constructor, from the compilation section. The
 * output helpers are internal virtual members, so a derived class can replace them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using update.Lib.Web.Json;
using update.Server.Web.Interfaces;
using update.Web.Base.Contracts.Services;
using System.ComponentModel;

namespace update.Server.Web.Controls
{
   /// <summary>
   /// Represents a custom control injected between the &lt;HEAD&gt; and &lt;/HEAD&gt; section of a HTML page.
   /// </summary>
   [ToolboxData("<{0}:Head runat=\"server\"></{0}:Head>")]
   public class Head : Control
   {
      // Debug state is constant
      [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "False positive when compiling with optimizations enabled.")]
      private static bool _isDebuggingEnabled;

      /// <summary>
      /// Observable.
      /// </summary>
      [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")] // needs some code to run
      static Head()
      {
         // The static constructor runs once per application domain, before the first Head is used.
         // Every Head instance therefore shares a single debug flag, read from configuration at
         // that moment.
         _isDebuggingEnabled = CheckDebugMode();
      } // cctor

      // allow testing
      internal static bool CheckDebugMode()
      {
         // The "as" cast gives null when the section is missing or has another type, and that case
         // counts as "not debug".
         var compilation = ServerWebResolver.Get<IConfigurationManager>().GetSection("system.web/compilation") as CompilationSection;
         return compilation != null && compilation.Debug;
      } // CheckDebugMode

      /// <summary>
      /// Instantiates a new <see cref="Head"/> instance.
      /// </summary>
      public Head()
      {
         // Both styles and scripts are written unless the markup turns them off.
         IncludeStyles = true;
         IncludeScripts = true;
      } // Head

      #region Public Properties
      /// <summary>
      /// Observable. Gets or sets, whether styles are included or not.
      /// </summary>
      public bool IncludeStyles
      {
         get; set;
      } // IncludeStyles

      /// <summary>
      /// Observable. Gets or sets a comma delimited string which specifies all the style sheets to be 
      /// included at the client. Styles are resolved relatively to the <b>"~/styles/current"</b> folder,
      /// which is set up via IIS routing.
      /// </summary>
      /// <remarks>
      /// <i style='color:red;'>NOTE</i>: Only relative paths are supported. Example: "folder1/folder2/style1.css"
      /// </remarks>
      /// <example>
      /// <markup>
      /// <![CDATA[
      /// <custom:Head runat="server" Style="general/core/general.css" ID="CustomHeader">
      /// ]]>
      /// </markup>
      /// </example>
      [TypeConverter(typeof(StringArrayConverter))]
      public string[] Styles
      {
         // Stays null when the markup gives no Styles attribute; WriteStyles then writes only the
         // main sheet and the request's sheet.
         get; set;
      } // StyleSheets

      /// <summary>
      /// Observable. Gets or sets if the current TOP LEVEL page is root page or not (which has influence
      /// in injecting the type of scripts, e.g. in case of root pages the <b>"$root"</b> module is used,
      /// while in case of pages the page module is used.
      /// Set this property to <see langword="true"/> to load the root page script.
      /// </summary>
      public bool IsRoot
      {
         get; set;
      } // IsRoot

      /// <summary>
      /// Gets or sets whether scripts are included or not.
      /// </summary>
      public bool IncludeScripts
      {
         get; set;
      } // IncludeScripts

      /// <summary>
      /// Observable. Gets or set a comma delimited 
      /// string defining which scripts modules are to 
      /// be loaded by the client.
      /// </summary>
      [TypeConverter(typeof(StringArrayConverter))]
      public string[] Scripts
      {
         get; set;
      } // Scripts
      #endregion
      #region Internal Methods
      /// <summary>
      /// Observable.
      /// </summary>
      internal virtual IEnumerable<string> MandatoryScripts
      {
         get
         {
            // Builds the module name from the page kind and the debug flag. IsRoot with debug on
            // gives "$root.debug"; a plain page without debug gives "$page".
            var prefix = (IsRoot ? "$root" : "$page") + (_isDebuggingEnabled ? ".debug" : string.Empty);
            var serviceExtensions = ServerWebResolver.Get<IServiceExtensions>();
            var scriptTypeExtensions = ServerWebResolver.Get<IScriptTypeExtensions>();
            var scriptManager = serviceExtensions.Get<IScriptManager>(serviceExtensions.ApplicationCurrent);
            // The script manager comes from the application-wide service container, not the
            // session one. It returns the script types for the module name, and the extensions
            // turn them into script paths relative to "~/scripts/".
            return scriptTypeExtensions.GetAllScripts(scriptManager.GetType(prefix, null));
         }
      } // MandatoryScripts
      #endregion
      #region Protected Methods
      /// <summary>
      /// Gets called when the client requests the page content.
      /// </summary>
      /// <param name="writer">
      /// The <see cref="HtmlTextWriter"/>.
      /// </param>
      protected override void Render(HtmlTextWriter writer)
      {
         writer.WriteLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />");
         WriteStyles(writer);
         if (IsRoot)
         {
            // Only root pages carry the favicon link. The "?v=2" query keeps its URL apart from
            // any other favicon URL a browser may have cached.
            writer.WriteLine("<link rel='icon' href='{0}' type='image/vnd.microsoft.icon'/>", PageResolveClientUrl("~/favicon.ico?v=2"));
         }

         var url = ResolveClientUrl("~");
         // baseUrl is written before WriteScripts, so every script tag that follows can already
         // read it.
         writer.WriteLine("<script type='text/javascript'>var baseUrl={0};</script>", JsonConvert.ToQuotedString(url));

         WriteScripts(writer);
      } // Render

      /// <summary>
      /// Called to write javascripts.
      /// </summary>
      /// <param name="writer">
      /// A <see cref="HtmlTextWriter"/> instance for writing HTML and ASP.NET server control content.
      /// </param>
      internal virtual void WriteScripts(HtmlTextWriter writer)
      {
         // When scripts are off, none are written at all, including the mandatory modules.
         if (!IncludeScripts)
         {
            return;
         }

         // all built in modules
         WriteScripts(writer, MandatoryScripts);
         // Mandatory modules come first, then the control's Scripts, then the request parameter; a
         // null Scripts is skipped by the overload.
         WriteScripts(writer, Scripts);
         var pageParam = GetPageParameter("Scripts");
         if (!string.IsNullOrEmpty(pageParam))
         {
            // The request's Scripts value is split on commas. "a.js,b.js" gives two tags, one for
            // "~/scripts/a.js" and one for "~/scripts/b.js", each resolved for the page.
            WriteScripts(writer, pageParam.Split(','));
         }
      } // WriteScripts

      /// <summary>
      /// Called to write CSS.
      /// </summary>
      /// <param name="writer">
      /// A <see cref="HtmlTextWriter"/> instance.
      /// </param>
      internal virtual void WriteStyles(HtmlTextWriter writer)
      {
         if (!IncludeStyles)
         {
            return;
         }

         // Write main style sheet.
         WriteCssLink(writer, PageResolveClientUrl("~/styles/current/u8.css"));

         // Write all other style sheets
         var styleSheets = Styles;
         // The control's sheets follow the main sheet, and the request's sheet comes last. In CSS
         // cascade order a later sheet can therefore override rules of the same specificity from
         // an earlier one.
         if (styleSheets != null)
         {
            foreach (var styleSheet in styleSheets)
            {
               // "general/core/general.css" becomes the resolved form of
               // "~/styles/current/general/core/general.css".
               WriteCssLink(writer, PageResolveClientUrl("~/styles/current/" + styleSheet));
            }
         }

         var pageParam = GetPageParameter("Styles");
         if (!string.IsNullOrEmpty(pageParam))
         {
            // Unlike Scripts, the Styles parameter is not split, so its whole value is appended as
            // one path.
            WriteCssLink(writer, PageResolveClientUrl("~/styles/current/" + pageParam));
         }
      } // WriteStyles

      internal virtual void WriteScripts(HtmlTextWriter writer, IEnumerable<string> scripts)
      {
         if (scripts == null)
         {
            return;
         }

         // The folder prefix is resolved once and prepended to each name as given.
         var prefix = PageResolveClientUrl("~/scripts/");
         foreach (var script in scripts)
         {
            WriteScript(writer, prefix + script);
         }
      } // WriteScripts

      internal virtual void WriteCssLink(HtmlTextWriter writer, string href)
      {
         ServerWebResolver.Get<IHtmlTextWriterExtensions>().WriteCssLink(writer, href);
      } // WriteCssLink

      internal virtual void WriteScript(HtmlTextWriter writer, string source)
      {
         ServerWebResolver.Get<IHtmlTextWriterExtensions>().WriteScript(writer, source);
      } // WriteScript
      #endregion
      #region Helpers
      [ExcludeFromCodeCoverage]
      internal virtual string PageResolveClientUrl(string relativeUrl)
      {
         // Uses the page's ResolveClientUrl rather than the control's, so URLs are made relative
         // to the page being requested.
         return Page.ResolveClientUrl(relativeUrl);
      } // PageResolveClientUrl

      [ExcludeFromCodeCoverage]
      internal virtual string GetPageParameter(string name)
      {
         // Request.Params looks through the query string, form fields, cookies and server
         // variables, so a name can come from any of them.
         return Context.Request.Params[name];
      } // GetPageParameter
      #endregion
   } // class Head
} // namespace update.Server.Web.Controls
