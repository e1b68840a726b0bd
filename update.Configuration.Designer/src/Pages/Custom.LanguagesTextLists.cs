/*
 * Renders one HTML table row for each language that GetAllLanguages returns for the current
 * ConfigId. Each row has four javascript: links, and every link passes the language id and name to
 * a client function.
 */
using System;
using System.Web;

using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    public class LanguagesTextLists : DesignerPage
    {
        private void WriteText(int langId, string name)
        {
            // The name is JavaScript-string-encoded inside the quoted argument. The whole argument
            // list is then HTML-attribute-encoded because it sits in a single-quoted href. For
            // example, id 3 and name a"b give (3, "a\"b") before attribute encoding.
            var pars = HttpUtility.HtmlAttributeEncode("(" + langId + ", \"" + HttpUtility.JavaScriptStringEncode(name) + "\")");
            var htmlName = HttpUtility.HtmlEncode(name);
            Response.Write("<tr><td>" + langId + "</td><td><a style='color:black' href='javascript:showTextgroups" + pars + "'>" + htmlName + " by textgroup</a></td>");
            Response.Write("<td><a href='javascript:showSingleTexts" + pars + "'>" + htmlName + " single texts</a></td>");
            Response.Write("<td><a href='javascript:showAnalysis" + pars + "'>Analyse " + htmlName + "</a></td>");
            Response.Write("<td><a href='javascript:showUntranslated" + pars + "'>Untranslated " + htmlName + " texts</a></td>");
            Response.Write("</tr>");
        }

        protected void WriteHtml()
        {
            using (var rs = LanguageTools.GetAllLanguages(ConfigId, "Edit"))
            {
                // This is a cursor loop over the record set. Without MoveNext, EOF never turns
                // true and the loop never ends.
                while (!rs.EOF)
                {
                    WriteText(rs.GetInt("langid"), rs.GetString("name"));
                    rs.MoveNext();
                }
            }
        }
    }
}
