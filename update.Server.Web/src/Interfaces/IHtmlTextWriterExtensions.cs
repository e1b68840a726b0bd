/*
 * Writes stylesheet link and script tags to an HtmlTextWriter.
 */
using System.Web.UI;

namespace update.Server.Web.Interfaces
{
    interface IHtmlTextWriterExtensions
    {
        void WriteCssLink(HtmlTextWriter writer, string href);
        void WriteScript(HtmlTextWriter writer, string source);
    }
}
