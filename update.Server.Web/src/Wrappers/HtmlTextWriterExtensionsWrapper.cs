/*
 * Writes style and script tags for Head through the static HtmlTextWriterExtensions helpers.
 * WriteCssLink passes null as the third argument.
 */
using System.Diagnostics.CodeAnalysis;
using update.Server.Web.Interfaces;
using update.Web.Base.Extensions;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class HtmlTextWriterExtensionsWrapper : IHtmlTextWriterExtensions
   {
      public void WriteCssLink(System.Web.UI.HtmlTextWriter writer, string href)
      {
         HtmlTextWriterExtensions.WriteCssLink(writer, href, null);
      } // WriteCssLink

      public void WriteScript(System.Web.UI.HtmlTextWriter writer, string source)
      {
         HtmlTextWriterExtensions.WriteScript(writer, source);
      } // WriteScript
   } // class HtmlTextWriterExtensionsWrapper
} // namespace update.Server.Web.Wrappers
