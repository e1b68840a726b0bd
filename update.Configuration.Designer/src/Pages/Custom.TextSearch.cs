/*
 * Writes HTML option elements for the language drop-down on the text search page. A leading
 * "Default Text" entry has value -1, followed by one option for each language that GetAllLanguages
 * returns with the "Visible" argument.
 */
using System;
using System.Web;

using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    public class TextSearch : DesignerPage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PageTitle = "Search for Text";
        }

        protected void WriteLanguage(int lang, string name)
        {
            // Only the name is HTML-encoded, because lang is an integer. For example, 7 and a name
            // N give value 7 with the text "N (7)".
            Response.Write("<option value='" + lang + "'>" + HttpUtility.HtmlEncode(name) + " (" + lang + ")");
        }

        protected void WriteLanguages()
        {
            using (var rs = LanguageTools.GetAllLanguages(ConfigId, "Visible"))
            {
                WriteLanguage(-1, "Default Text");
                while (!rs.EOF)
                {
                    WriteLanguage(rs.GetInt("langid"), rs.GetString("name"));
                    rs.MoveNext();
                }
            }
        }
    }
}
