/*
 * Manages per-configuration login page entries for languages: a description, a display order and
 * an image. It also manages each language's export flag. OnLoad handles three cases. A GET with
 * mode New, Copy or Delete changes portal_language_info rows and then falls back to the list. A
 * POST saves the detail form. Otherwise the requested language id is kept. The _langId field
 * carries the choice to WriteHtml: a negative value renders the list of all languages with their
 * actions, and a language id renders that language's editable or read-only detail form.
 */
using System;
using System.Globalization;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Pages
{
    public class LanguagesLogin : DesignerPage
    {
        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A POST comes from the detail form that WriteHtml renders, with its langid,
            // export2file, description and displayorder fields.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                _langId = Request.Form.GetInt32("langid");
                // An unchecked export2file box is not posted, so the default "false" applies; a
                // checked box without a value attribute posts a browser default, which counts as
                // true.
                var export2File = Request.Form.GetString("export2file", "false") != "false";
                var description = Request.Form.GetString("description");
                var displayorder = Request.Form.GetInt32("displayorder");
                // Only the current configuration's row is looked at, so a row inherited from
                // another configuration is never changed; saving from an inherited entry creates a
                // new row instead.
                using (RecordSet rsTmp = this.ExecuteQuery("SELECT langid FROM portal_language_info WHERE langid = ? AND configid = ?", _langId, ConfigId))
                    if (rsTmp.EOF)
                    {
                        CreateDao<LoginLanguageDao>().Create(new LoginLanguage {Id = _langId, Description = description, DisplayOrder = displayorder, ConfigId = ConfigId});
                    }
                    else
                    {
                        CreateDao<LoginLanguageDao>().Update(new LoginLanguage {Id = _langId, Description = description, DisplayOrder = displayorder, ConfigId = ConfigId});
                    }
                // The export flag is written through LanguageDao, separately from the
                // per-configuration row; the detail form labels it a global setting.
                CreateDao<LanguageDao>().UpdateExportFlag(_langId, export2File);
            }
            else
            {
                var dao = CreateDao<LoginLanguageDao>();
                // A missing langid gives -1, which selects the list view unless a mode below
                // changes it.
                _langId = Request.QueryString.GetInt32("langid", -1);
                var mode = Request.QueryString.GetString("mode");
                if (mode == "New" || mode == "Copy")
                {
                    // Creates or copies only when the current configuration has no row yet, so
                    // repeating New or Copy adds no duplicate.
                    using (RecordSet rsTmp = this.ExecuteQuery("SELECT langid FROM portal_language_info WHERE configid = ? AND langid = ?", ConfigId, _langId))
                        if (rsTmp.EOF)
                        {
                            var record = new LoginLanguage {Id = _langId, ImageFileName = null, Description = null, DisplayOrder = 0, ActiveImageFilename = null, ConfigId = ConfigId};
                            if (mode == "New")
                            {
                                dao.Create(record);
                            }
                            else
                            {
                                // Copy works from the configuration hierarchy instead of the empty
                                // record built above, which only Create uses.
                                dao.Copy(ConfigId, _langId, Session.ConfigurationHierarchy);
                            }
                        }
                    // After New or Copy the list is shown again, not the detail form.
                    _langId = -1;
                }
                else if (mode == "Delete")
                {
                    dao.Delete(_langId, ConfigId);
                    _langId = -1;
                }
            }
            // The detail view sets its own title to the language name in WriteHtml.
            if (_langId < 0)
            {
                PageTitle = "Login Page Languages";
            }
        }

        /// <summary>
        /// Write html code.
        /// </summary>
        protected void WriteHtml()
        {
            // The same configuration set limits both the list queries and the detail lookup.
            string configInClause = GetConfigInClause();
            if (_langId < 0)
            {
                Response.Write("<TABLE><TR class='u8-designer-headline'><td style='width:150px'><B>CRM Language</B></TD><td style='width:150px'><B>CRM Sub-Language</B></TD><td style='width:30px'></TD><td style='width:150px'><B>Language</B></TD><td style='width:100px'><B>Active</B></TD><TD width=40 colspan=2></TD></TR>");
                // Pass 0 lists languages that have a login entry in some listed configuration;
                // pass 1 lists the remaining languages, which can only be added.
                for (int loop = 0; loop <= 1; loop++)
                {
                    RecordSet recordSet;
                    if (loop == 0)
                    {
                        // Ordering by langid and then configid descending puts the most specific
                        // entry first for each language; the lastLangId check skips the rest.
                        recordSet = this.ExecuteQuery("SELECT name, portal_language.langid, export2file, mmlangid, mmsublanguage, ImageFilename, portal_language_info.configid FROM portal_language, portal_language_info WHERE portal_language.langid = portal_language_info.langid AND configid IN " + configInClause + " ORDER BY portal_language.langid, configid desc");
                    }
                    else
                    {
                        recordSet = this.ExecuteQuery("SELECT name, langid, export2file, mmlangid, mmsublanguage FROM portal_language WHERE langid NOT in (SELECT langid FROM portal_language_info WHERE configid IN " + configInClause + ")");
                    }
                    // Reset for each pass so the first row of the second query is never skipped.
                    var lastLangId = -1;
                    while (!recordSet.EOF)
                    {
                        // Reuses the _langId field as the current row's id for the button scripts;
                        // the list branch has already been chosen.
                        _langId = recordSet.GetInt("langid");
                        if (lastLangId != _langId)
                        {
                            lastLangId = _langId;
                            var export2File = recordSet.GetBoolean("export2file");
                            Response.Write("<TR><TD align='center'>" + recordSet.GetIntAsString("mmlangid") + "</TD><TD align='center'>");
                            // A null sub-language reads as -1 and renders as an empty cell.
                            int mmsubLanguage = recordSet.GetInt("mmsublanguage", -1);
                            Response.Write((mmsubLanguage < 0 ? string.Empty : Convert.ToString(mmsubLanguage, CultureInfo.CurrentCulture)) + "</TD><TD align='right'>");
                            // Only pass 0 selects ImageFilename, so images are shown only for
                            // languages that have a login entry.
                            if (export2File && loop == 0)
                            {
                                var imageFileName = recordSet.GetString("ImageFilename");
                                if (imageFileName != null)
                                {
                                    Response.Write("<img src='../images/external/" + imageFileName + "' />");
                                }
                            }
                            Response.Write("</TD><TD>");
                            if (export2File)
                            {
                                Response.Write("<B>" + recordSet.GetString("name") + "</B>");
                            }
                            else
                            {
                                Response.Write(recordSet.GetString("name"));
                            }
                            Response.Write("</TD><TD>");

                            Response.Write(export2File ? "<B>Yes</B>" : "No");
                            Response.Write("</TD><TD>");
                            if (loop == 0)
                            {
                                // An entry owned by the current configuration can be edited or
                                // deleted; an inherited one can only be viewed or copied into this
                                // configuration.
                                if (recordSet.GetInt("configid") == ConfigId)
                                {
                                    Response.Write(ImageTools.GetButtonHtml("edit", "edit_language(" + _langId + ");"));
                                    Response.Write("</TD><TD>");
                                    Response.Write(ImageTools.GetButtonHtml("delete", "delete_language(" + _langId + ");"));
                                }
                                else
                                {
                                    Response.Write(ImageTools.GetButtonHtml("view", "edit_language(" + _langId + ");"));
                                    Response.Write("</TD><TD>");
                                    Response.Write(ImageTools.GetButtonHtml("copy", "copy_language(" + _langId + ");"));
                                }
                            }
                            else
                            {
                                Response.Write("</TD><TD>");
                                // new_language leads back to OnLoad with mode New, which creates
                                // an empty entry for the current configuration.
                                Response.Write(ImageTools.GetButtonHtml("add", "new_language(" + _langId + ");"));
                            }
                            Response.Write("</TD></TR>");
                        }
                        recordSet.MoveNext();
                    }
                    // The record set is not inside a using block, so each pass disposes it
                    // explicitly before the next query.
                    recordSet.Dispose();
                }
                Response.Write("</TABLE>");
            }
            else
            {
                bool export2file;
                int mmlangid;
                int mmsublanguage;
                // Name, export flag and CRM ids come from the global language row; the
                // per-configuration fields are read next.
                using (RecordSet recordSet = this.ExecuteQuery("SELECT name, export2file, mmlangid, mmsublanguage FROM portal_language WHERE langid = ?", _langId))
                {
                    var name = recordSet.GetString("name");
                    export2file = recordSet.GetBoolean("export2file");
                    mmlangid = recordSet.GetInt("mmlangid");
                    mmsublanguage = recordSet.GetInt("mmsublanguage", -1);
                    PageTitle = name;
                }
                Response.Write("<FORM id='frmLanguages' name='frmLanguages' method='post' action='LanguagesLogin.aspx'>");
                Response.Write("<TABLE class='u8-designer-table'><TR class='u8-designer-headline'><TD></TD><TD></TD></TR>");
                Response.Write("<TR><TD>CRM Language-ID:</TD><TD><B>" + mmlangid);
                if (mmsublanguage >= 0)
                {
                    Response.Write(" (" + mmsublanguage + ")");
                }
                Response.Write("</B></TD></TR>");

                // The input tag is left open so that one of the branches below can close it,
                // optionally with disabled.
                Response.Write("<TR><TD colspan='2'><input type='checkbox' id='export2file' name='export2file' ");
                if (export2file)
                {
                    Response.Write("checked");
                }
                // Stays read-only unless the most specific entry belongs to the current
                // configuration.
                bool readOnly = true;
                string description;
                int displayorder;
                // With entries for configurations 2 and 5 and a current configuration of 5, the
                // row for 5 comes first and the form is editable. With only a row for 2, the form
                // is read-only.
                using (RecordSet rsTmp = this.ExecuteQuery("SELECT Description, DisplayOrder, configid FROM portal_language_info WHERE langid = ? AND configid IN " + configInClause + " ORDER BY configid DESC", _langId))
                    if (!rsTmp.EOF)
                    {
                        description = rsTmp.GetString("Description", string.Empty);
                        displayorder = rsTmp.GetInt("DisplayOrder", 0);
                        readOnly = rsTmp.GetInt("configid") != ConfigId;
                    }
                    else
                    {
                        Response.Write(">Active</TD></TR>");
                        description = string.Empty;
                        displayorder = 0;
                    }
                // Disabled inputs are not posted, and the Save button below is left out, so a
                // read-only form cannot be submitted from here.
                if (readOnly)
                {
                    Response.Write(" disabled>Active</TD></TR>");
                }
                else
                {
                    Response.Write(">Active&nbsp;<B>(global setting)</B></TD></TR>");
                }
                // The description is HTML-encoded because it is stored text written into an
                // attribute value.
                Response.Write("</TD></TR><TR><TD>Description:</TD><TD><INPUT type='text' style='width:150px' name='description' id='description' value='" + HttpUtility.HtmlEncode(description) + "'");
                if (readOnly)
                {
                    Response.Write(" disabled");
                }
                Response.Write("></TD></TR>");

                Response.Write("<TR><TD>Display Order Nr.:</TD><TD><INPUT type='text' style='width:50px' name='displayorder' id='displayorder' value='" + displayorder + "'");
                if (readOnly)
                {
                    Response.Write(" disabled");
                }
                Response.Write("></TD></TR>");
                if (!readOnly)
                {
                    Response.Write("<TR><TD colspan=2 class='u8-designer-footerline' style='height:20px'>");
                    Response.WriteButton("Save", "submit_clicked()", "btnSubmit");
                    Response.Write("</TD></TR>");
                }
                Response.Write("</TABLE>");
                Response.Write("<input type='hidden' name='PageCount' id='PageCount' value='" + PageCount + "'>");
                // Posts the language id back so that the POST branch of OnLoad knows which entry
                // to save.
                Response.Write("<input type='hidden' name='langid' id='langid' value=" + _langId + ">");
                Response.Write("</FORM>");
            }
        }

        /// <summary>
        /// A negative value selects the list view and any other value is the language shown in the
        /// detail form; set by OnLoad and read by WriteHtml.
        /// </summary>
        private int _langId;
    }
}
