/*
 * Lets a designer set, per language, whether the current configuration stores its own editable,
 * active (exportable) and visible flags. WriteHtml builds one table row per language. Each row is
 * pre-filled from the highest-numbered matching configuration override, or from the language
 * defaults when there is none. WriteHtml also writes every listed language id into the hidden
 * langids field. On POST, OnLoad reads those ids back. For each one it creates, updates or deletes
 * the current configuration's portal_config_language row, depending on whether that row's save box
 * was checked.
 */
using System;
using System.Globalization;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Pages
{
    public class LanguagesExport : DesignerPage
    {
        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only a POST writes anything; a GET just renders the table through WriteHtml.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                // These are the ids WriteHtml wrote into the hidden langids field, so every
                // rendered row is visited even when all of its checkboxes are unchecked.
                foreach (var s in Request.Form.GetArray("langids"))
                {
                    // A value that is not an integer throws here and stops processing of any
                    // remaining ids.
                    int langId = Convert.ToInt32(s, CultureInfo.CurrentCulture);
                    // Browsers post no value for an unchecked checkbox, so a missing or empty
                    // save_ value means the user wants no override for this language in the
                    // current configuration.
                    if (!string.IsNullOrEmpty(Request.Form.GetString("save_" + langId, string.Empty)))
                    {
                        // The existing row for this configuration and language decides whether to
                        // insert, update or do nothing.
                        using (RecordSet recordSet = this.ExecuteQuery("SELECT exportable,editable,visible FROM portal_config_language WHERE configid=? AND langid=?", ConfigId, langId))
                        {
                            // Checkbox presence is turned into 0 or 1, the same values the columns
                            // hold, so they can be compared directly with GetInt below.
                            var editable = string.IsNullOrEmpty(Request.Form.GetString("editable_" + langId)) ? 0 : 1;
                            var exportable = string.IsNullOrEmpty(Request.Form.GetString("exportable_" + langId)) ? 0 : 1;
                            var visible = string.IsNullOrEmpty(Request.Form.GetString("visible_" + langId)) ? 0 : 1;
                            ExportLanguage exportLanguage = new ExportLanguage {ConfigId = ConfigId, Editable = Convert.ToBoolean(editable), Exportable = Convert.ToBoolean(exportable), Visible = Convert.ToBoolean(visible), Id = langId};

                            var exportLanguageDao = CreateDao<ExportLanguageDao>();
                            // No override exists yet for this configuration, so one is created
                            // with the posted flags.
                            if (recordSet.EOF)
                            {
                                exportLanguageDao.Create(exportLanguage);
                            }
                            else if (exportable != recordSet.GetInt("exportable") || editable != recordSet.GetInt("editable") || visible != recordSet.GetInt("visible"))
                            {
                                // Writes only when a flag changed; for example, stored 1,1,1
                                // against posted 1,0,1 updates, while identical values cause no
                                // write.
                                exportLanguageDao.Update(exportLanguage);
                            }
                        }
                    }
                    else
                    {
                        // Removing the override makes WriteHtml fall back to another listed
                        // configuration's row or to the language default.
                        CreateDao<ExportLanguageDao>().Delete(ConfigId, langId);
                    }
                }
            }
        }

        /// <summary>
        /// Write html code.
        /// </summary>
        protected void WriteHtml()
        {
            Response.Write("<div class='u8-panel'>");
            Response.Write("<TABLE><TR class='u8-designer-headline'><TD style='width:120px'><B>Language</B></TD><TD style='width:80px' align='center'><B>Editable</B></TD><TD style='width:80px' align='center'><B>Active</B></TD><TD style='width:80px' align='center'><B>Visible</B></TD><TD style='width:80px' align='center'><b>Save in Configuration</b></TD><td style='width:150px'><B>Configuration</B></TD></TR>");
            // Collects the ids as a semicolon-separated list, for example "1;2;5", for the hidden
            // langids field.
            var langIds = string.Empty;
            using (RecordSet recordSet = this.ExecuteQuery("SELECT langid, name, export2file FROM portal_language ORDER BY langid"))
            {
                while (!recordSet.EOF)
                {
                    Response.Write("<TR><TD>" + recordSet.GetString("name") + "</TD>");
                    var export2File = recordSet.GetInt("export2file");
                    var langId = recordSet.GetInt("langid");
                    if (!string.IsNullOrEmpty(langIds))
                    {
                        langIds += ";";
                    }
                    langIds += Convert.ToString(langId, CultureInfo.CurrentCulture);
                    // The cursor advances early; everything needed from this row is already held
                    // in locals.
                    recordSet.MoveNext();

                    bool exportable;
                    bool editable;
                    bool visible;
                    string configName;
                    int configId;
                    // Rows are sorted by configid descending and only the first is read, so the
                    // highest-numbered configuration from GetConfigInClause wins.
                    using (RecordSet rsTmp = this.ExecuteQuery("SELECT editable, exportable, visible, portal_config.configid, portal_config.name As ConfigName FROM portal_config_language, portal_config WHERE portal_config.configid = portal_config_language.configid AND portal_config.configid IN " + GetConfigInClause() + " AND langid = ? ORDER BY portal_config.configid DESC", langId))
                        if (rsTmp.EOF)
                        {
                            // Without any override, Active follows the language's export2file flag
                            // and the other two flags default to on. A configId of -1 never equals
                            // ConfigId, so the save box renders unchecked.
                            exportable = export2File > 0;
                            editable = true;
                            visible = true;
                            configName = "Language Default";
                            configId = -1;
                        }
                        else
                        {
                            editable = rsTmp.GetInt("editable") > 0;
                            exportable = rsTmp.GetInt("exportable") > 0;
                            visible = rsTmp.GetInt("visible") > 0;
                            configName = rsTmp.GetString("ConfigName");
                            configId = rsTmp.GetInt("configid");
                        }
                    Response.Write("<TD align='center'><INPUT TYPE='checkbox' name='editable_" + langId + "' id='editable_" + langId + "'");
                    if (editable)
                    {
                        Response.Write(" checked");
                    }
                    Response.Write("></TD>");
                    Response.Write("<TD align='center'><INPUT TYPE='checkbox' name='exportable_" + langId + "' id='exportable_" + langId + "'");
                    if (exportable)
                    {
                        Response.Write(" checked");
                    }
                    Response.Write("></TD>");
                    Response.Write("<TD align='center'><INPUT TYPE='checkbox' name='visible_" + langId + "' id='exportable_" + langId + "'");
                    if (visible)
                    {
                        Response.Write(" checked");
                    }
                    Response.Write("></TD><TD align='center'>");
                    // The save box is pre-checked and the name bolded only when the shown values
                    // belong to the current configuration. Posting an inherited row with its box
                    // still unchecked therefore stores nothing.
                    if (configId == ConfigId)
                    {
                        Response.Write("<input type='checkbox' name='save_" + langId + "' id='save_" + langId + "' checked>");
                        Response.Write("</TD><TD><B>" + configName + "</B>");
                    }
                    else
                    {
                        Response.Write("<input type='checkbox' name='save_" + langId + "' id='save_" + langId + "'>");
                        Response.Write("</TD><TD>" + configName);
                    }
                    Response.Write("</TD></TR>");
                }
            }
            Response.Write("</TABLE>");
            Response.Write("<div class='u8-designer-buttons u8-margin-topx2'>");
            Response.WriteButton("Save", "frmLanguageSettings.submit();", "btnSave");
            Response.WriteButton("Login Page Languages", "loginsettings();", "btnGlobalSettings");
            Response.WriteButton("Global Language Settings", "globalsettings();", "btnGlobalSettings");
            Response.Write("</div>");
            // OnLoad reads this list back to know which save_, editable_, exportable_ and visible_
            // fields to look for.
            Response.Write("<INPUT type='hidden' name='langids' id='langids' value='" + langIds + "'>");
            Response.Write("<INPUT type='hidden' name='PageCount' id='PageCount' value='" + PageCount + "'>");
            Response.Write("</div>");
        }
    }
}
