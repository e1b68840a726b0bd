/*
 * Emits a self-closing stylesheet link tag and an external script tag, each followed by a newline.
 * The href and src values are HTML-attribute-encoded through the encode flag, and the theme
 * becomes a data-theme attribute only when non-empty.
 */
using System.Web.UI;

namespace update.Web.Base.Extensions
{
    public static class HtmlTextWriterExtensions
    {
        public static void WriteCssLink(this HtmlTextWriter writer, string href, string theme = null)
        {
            writer.WriteBeginTag("link");
            writer.WriteAttribute("rel", "stylesheet");
            writer.WriteAttribute("type", "text/css");
            writer.WriteAttribute("href", href, true);
            if (!string.IsNullOrEmpty(theme))
            {
                writer.WriteAttribute("data-theme", theme);
            }
            writer.Write(" />");
            writer.WriteLine();
        }
        public static void WriteScript(this HtmlTextWriter writer, string source)
        {
            writer.WriteBeginTag("script");
            writer.WriteAttribute("type", "text/javascript");
            writer.WriteAttribute("src", source, true);
            // Written as explicit open and close tags, because HTML does not treat a self-closed
            // script tag as closed.
            writer.Write('>');
            writer.WriteEndTag("script");
            writer.WriteLine();
        }
    }
}
