/*
 * Edits one web configuration parameter, looked up by name across the configs visible to the
 * current one. On a POST, OnLoad saves the form first; on any request it then loads the matching
 * rows, with the most specific config first. Save forks the parameter into the current config when
 * it exists only in another one, and rebuilds its option list. WriteScript serializes the first
 * row, plus StartPage templates and options, into a JSON variable for client script. WriteButtons
 * writes the owning config name and the buttons. Both of these read the current row loaded in
 * OnLoad, and WriteButtons depends on WriteScript having run first to clear the editable flag.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Dao;
    using update.Configuration.Data;
    using update.Configuration.Designer.Data;
    using update.Configuration.Entities;
    using update.Web.Base.Channels.FeedWriters;

    /// <summary>
    /// Page whose record set from OnLoad feeds both WriteScript and WriteButtons.
    /// </summary>
    public class WebConfigParameter : DesignerPage
    {
        /// <summary>
        /// denotes whether we are allowed to change something
        /// </summary>
        private bool _editable;

        /// <summary>
        /// Its first row, with the highest config id and then the highest vertical id, is the
        /// effective definition that the later methods read.
        /// </summary>
        private RecordSet _rs;

        /// <summary>
        /// just saved or loaded anew?
        /// </summary>
        private bool _wasSaved;

        /// <summary>
        /// Set in WriteScript from the hasoptions column, and false when no row exists.
        /// </summary>
        protected bool HasOptions { get; private set; }

        protected string Mode { get; private set; }

        protected string Name { get; private set; }

        /// <summary>
        /// Set in WriteScript; -1 when no row exists or the column is empty.
        /// </summary>
        protected int WebConfigId { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Saving before the query below means the reloaded row already shows the values just
            // submitted.
            if (this.Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                this.Mode = this.Request.Form.GetString("mode");
                this.Name = this.Request.Form.GetString("name");
                this.Save();
                this._wasSaved = true;
            }
            else
            {
                this.Name = this.Request.QueryString.GetString("name");
                // Mode defaults to empty on GET; "Popup" skips the package context and adds a
                // Close button.
                this.Mode = this.Request.QueryString.GetString("mode", string.Empty);
                this._wasSaved = false;
            }

            var configInString = this.GetConfigInClause();
            // Sorting by configid DESC, then verticalid DESC, puts a row from config 5 before one
            // from config 2, and a vertical-specific row before the vertical 0 row.
            var query = "SELECT webconfigid, textgroupid, textid, portal_webconfig.webconfigtypeid, portal_webconfig.tableid, portal_webconfig.fieldid, " +
                        "portal_webconfig_type.name As TypeName, hasoptions, configid, optionsfrom, fieldlen, processid " +
                        "FROM portal_webconfig, portal_webconfig_type " +
                        "WHERE portal_webconfig.webconfigtypeid = portal_webconfig_type.webconfigtypeid " +
                        "AND portal_webconfig.name = ? AND (verticalid = 0 OR verticalid = ?) AND configid IN " + configInString +
                        " ORDER BY portal_webconfig.configid DESC, portal_webconfig.verticalid DESC";
            this._rs = this.ExecuteQuery(query, this.Name, this.VerticalId);
            // Always true after loading; only WriteScript clears it, when no row is found.
            this._editable = true;
            this.PageTitle = "Web Configuration Parameter '" + this.Name + "'";

            // Popups get no package context; otherwise it records the parameter name and the
            // config id of the first row.
            if (this.Mode != "Popup" && this._editable)
            {
                this.PackageContext = new PackageContext
                {
                    UnitType = Contracts.UnitType.WebConfigParameter,
                    Name = this.Name,
                    ConfigId = this._rs.GetInt("configid")
                };
            }

        }

        /// <summary>
        /// Builds the parameter entity from the form, forks it into the current config when needed,
        /// attaches the submitted options and passes everything to the DAO's Update.
        /// </summary>
        private void Save()
        {
            // paramtext holds "textgroupid;textid"; for example, "12;7" gives text group 12 and
            // text 7.
            var paramtext = this.Request.Form.GetString("paramtext", string.Empty)
                .Split(new[] { ';' });
            var textGroupId = Convert.ToInt32(paramtext[0], CultureInfo.CurrentCulture);
            var textId = Convert.ToInt32(paramtext[1], CultureInfo.CurrentCulture);
            var optionsFrom = this.Request.Form.GetString("optionsfrom", null);
            var webConfigId = this.Request.Form.GetInt32("webconfigid");

            // new fields for tree parameter capturing database, table and field the treeparameter refers to
            var fieldLength = this.Request.Form.GetInt32("fieldlen", -1);
            var tableId = this.Request.Form.GetInt32("tableid", -1);
            var fieldId = this.Request.Form.GetInt32("fieldid", -1);
            var parameterName = this.Request.Form.GetString("name", null);

            // Values below -1 become int.MinValue, while -1 (the default when a field is missing)
            // and non-negative values pass through; for example, -5 becomes int.MinValue and 3
            // stays 3.
            fieldLength = fieldLength < -1 ? int.MinValue : fieldLength;
            tableId = tableId < -1 ? int.MinValue : tableId;
            fieldId = fieldId < -1 ? int.MinValue : fieldId;

            var processId =  this.Request.Form.GetInt32("processid", -1);

            var dao = this.CreateDao<WebConfigParameterDao>();

            // A null result means the parameter is not yet defined in the current config and
            // vertical, only inherited.
            var inRepoParam = dao.ReadByName(
                new ConfigAndVerticalId { ConfigId = this.ConfigId, VerticalId = this.VerticalId },
                parameterName);

            var param = new Entities.WebConfigParameter {
                Id = webConfigId,
                ConfigId = this.ConfigId,
                VerticalId = this.VerticalId,
                Name = parameterName,
                TextGroupId = textGroupId,
                TextId = textId,
                OptionsFrom = optionsFrom,
                FieldLength = fieldLength,
                TableId = tableId,
                FieldId = fieldId,
                ProcessId = processId };

            // Copy creates the current config's own copy from the submitted id, and its new id
            // replaces the old one in both the entity and the option rows below.
            if (inRepoParam == null)
            {
                var forkedId = dao.Copy(this.ConfigId, webConfigId);
                param.Id = forkedId;
                webConfigId = forkedId;
            }

            // Options come from the form only when no optionsfrom source is given; otherwise, or
            // when optionids is empty, Options is not assigned here.
            if (optionsFrom == null) 
            {
                var optionIds = this.Request.Form.GetString("optionids");
                if (!string.IsNullOrEmpty(optionIds)) 
                {
                    // Each id in "a;b" names the form fields text_<id> (a text group id and text
                    // id pair) and optval_<id>. Options are renumbered 1..n in the order
                    // submitted, so "4;9" gives options 1 and 2.
                    var optionIdArr = optionIds.Split(new[] { ';' });
                    param.Options = EntityCollection.Create<WebConfigOption>();
                    for (int i = 0; i < optionIdArr.Length; i++) 
                    {
                        var id = optionIdArr[i];
                        var textArr = this.Request.Form.GetArray("text_" + id);
                        // The parameter's own text ids were already copied into param, so reusing
                        // these locals affects only the option.
                        textGroupId = Convert.ToInt32(textArr[0], CultureInfo.CurrentCulture);
                        textId = Convert.ToInt32(textArr[1], CultureInfo.CurrentCulture);
                        param.Options.Add(
                            new WebConfigOption 
                            {
                                WebConfigParameterId = webConfigId,
                                WebConfigOptionId = i + 1, 
                                Value = this.Request.Form.GetString("optval_" + id), 
                                TextGroupId = textGroupId, 
                                TextId = textId
                            });
                    }
                }
            }

            dao.Update(param);
        }

        /// <summary>
        /// writes a javascript snippet to the page that is loaded afterwards by ajax. contains a var definition with the json-encoded content
        /// </summary>
        protected void WriteScript()
        {
            var configInString = this.GetConfigInClause();
            // Emits the root as a variable definition that the page's script reads.
            var writer = new JsonWriter(this.Response.Output) { EmitRootAsVar = true };
            using (writer)
            {
                // When no row was found, the page becomes read-only and gets an empty definition
                // with no templates or options, but the trailing flags are still written.
                if (this._rs.EOF)
                {
                    this._editable = false;
                    this.HasOptions = false;
                    this.WebConfigId = -1;

                    writer.WriteArrayStart("definition");
                    writer.WriteArrayEnd();
                }
                else
                {
                    // Missing columns fall back to -1.
                    var textGroupId = this._rs.GetInt("textgroupid", -1);
                    var textId = this._rs.GetInt("textid", -1);
                    this.WebConfigId = this._rs.GetInt("webconfigid", -1);
                    var typeName = this._rs.GetString("TypeName");
                    this.HasOptions = this._rs.GetBoolean("hasoptions", false);
                    var fieldLen = this._rs.GetInt("fieldlen", -1);
                    var optionsFrom = this._rs.GetString("optionsfrom");
                    var processId = this._rs.GetInt("processid", -1);
                    
                    // new fields for tree parameter
                    var tableId = this._rs.GetInt("tableid", -1);
                    var fieldId = this._rs.GetInt("fieldid", -1);

                    var text = this.GetDefaultValue(textGroupId, textId).Replace("'", "'");
                    var webConfigTypeId = this._rs.GetInt("webconfigtypeid");

                    // Definition layout: [id, [textgroupid, textid, text], typeid, typename,
                    // [hasSource, source], fieldlen, tableid, fieldid, processid].
                    writer.WriteArrayStart("definition");
                    writer.Write(this.WebConfigId);

                    // text
                    writer.WriteArrayStart("text");
                    writer.Write(textGroupId);
                    writer.Write(textId);
                    writer.Write(text);
                    writer.WriteArrayEnd();

                    writer.Write(webConfigTypeId);
                    writer.Write(typeName);

                    // options
                    writer.WriteArrayStart("options");
                    // The pair is false plus an empty string when there is no options source, or
                    // true plus the source name.
                    if (optionsFrom == null) 
                    {
                        writer.Write(false);
                        writer.Write(string.Empty);
                    }
                    else
                    {
                        writer.Write(true);
                        writer.Write(optionsFrom);
                    }
                    writer.WriteArrayEnd();

                    // A negative field length is sent as an empty string, so the -1 default
                    // appears blank.
                    writer.Write(fieldLen < 0 ? string.Empty : Convert.ToString(fieldLen, CultureInfo.CurrentCulture));
                    writer.Write(tableId);
                    writer.Write(fieldId);
                    writer.Write(processId);
                    writer.WriteArrayEnd(); // finish configuration array

                    // Only StartPage gets menu-item templates: labelled items with a non-null
                    // action refid and a non-zero leftframe. Within each label, rows sort by
                    // configid DESC and then verticalid DESC, and only the first row is kept,
                    // because current tracks the last label written. For example, "Home" in
                    // configs 4 and 1 yields the config 4 row.
                    if (this.Name == "StartPage")
                    {
                        var templateQuery = "SELECT label, default_text, " +
                                                    "portal_textfromid.textgroupid, portal_textfromid.nr FROM portal_menuitem, portal_textfromid, portal_menuaction " +
                                                    "WHERE NOT portal_menuitem.label IS NULL AND portal_menuitem.menuid = portal_menuaction.menuid " +
                                                    "AND portal_menuitem.textgroupid = portal_textfromid.textgroupid " +
                                                    "AND portal_menuitem.textid = portal_textfromid.nr " +
                                                    "AND portal_menuitem.configid IN " + configInString +
                                                    " AND (portal_menuitem.verticalid = ? OR portal_menuitem.verticalid = 0) " +
                                                    "AND NOT portal_menuaction.refid IS NULL AND (leftframe <> 0) AND configid IN " + configInString + " ORDER BY label, configid DESC, verticalid DESC";

                        using (var rs = this.ExecuteQuery(templateQuery, this.VerticalId))
                        {
                            var current = string.Empty;
                            writer.WriteArrayStart("parameterTemplates");
                            while (!rs.EOF)
                            {
                                var label = rs.GetString("label");
                                if (current != label && !string.IsNullOrEmpty(label))
                                {
                                    current = label;
                                    // Line breaks are removed from the default text before it is
                                    // written.
                                    var defaultText = rs.GetString("default_text", string.Empty).Replace("\r\n", string.Empty);
                                    writer.WriteElementStart("element");
                                    writer.Write("label", label);
                                    writer.Write("text", defaultText);
                                    writer.Write("textgroupid", rs.GetInt("textgroupid"));
                                    writer.Write("nr", rs.GetInt("nr"));
                                    writer.WriteElementEnd();
                                }

                                rs.MoveNext();
                            }

                            writer.WriteArrayEnd();
                        }
                    }
                    else
                    {
                        // Every other parameter gets a null parameterTemplates entry.
                        writer.Write("parameterTemplates", (string)null);
                    }

                    // Options are read in nr order, and each is written as [value, [textgroupid,
                    // textid, text]], with single quotes in the value backslash-escaped.
                    if (this.HasOptions)
                    {
                        var query = "SELECT textgroupid, textid, textvalue FROM portal_webconfig_option WHERE webconfigid = ? ORDER BY nr";
                        using (var rs = this.ExecuteQuery(query, this.WebConfigId))
                        {
                            writer.WriteArrayStart("options");
                            while (!rs.EOF)
                            {
                                textGroupId = rs.GetInt("textgroupid", -1);
                                textId = rs.GetInt("textid", -1);
                                var val = rs.GetString("textvalue", string.Empty).Replace("'", "\\'");
                                var defaultText = this.GetDefaultValue(textGroupId, textId).Replace("'", "'");

                                writer.WriteArrayStart("array");
                                writer.Write(val);

                                writer.WriteArrayStart("text");
                                writer.Write(textGroupId);
                                writer.Write(textId);
                                writer.Write(defaultText);
                                writer.WriteArrayEnd();

                                writer.WriteArrayEnd();
                                rs.MoveNext();
                            }

                            writer.WriteArrayEnd();
                        }

                        // Offers as copy sources the distinct, sorted names of other visible
                        // parameters that have at least one option row.
                        query = "SELECT DISTINCT name FROM portal_webconfig WHERE webconfigid IN (SELECT webconfigid FROM portal_webconfig_option) AND (verticalid = ? OR verticalid = 0) AND configid IN " + configInString + " AND name <> ? ORDER BY name";
                        using (var rs = this.ExecuteQuery(query, this.VerticalId, this.Name))
                        {
                            writer.WriteArrayStart("copyoptionsfrom");
                            while (!rs.EOF)
                            {
                                writer.Write(rs.GetString("name"));
                                rs.MoveNext();
                            }

                            writer.WriteArrayEnd();
                        }
                    }
                }

                // These flags are written whether or not a row was found.
                writer.Write("UWD_TABLE_HEADLINE", TableHeadline);
                writer.Write("editable", this._editable);
                writer.Write("hasoptions", this.HasOptions);
                writer.Write("wasSaved", this._wasSaved);
            }
        }

        /// <summary>
        /// Returns an empty string when either id is negative (as with the -1 defaults) or no text
        /// row exists; otherwise it returns that text's default_text.
        /// </summary>
        private string GetDefaultValue(int textGroupId, int textId)
        {
            if ((textGroupId < 0) | (textId < 0))
            {
                return string.Empty;
            }

            using (var rs = this.ExecuteQuery(
                "SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?",
                textGroupId,
                textId))
            {
                return rs.EOF ? string.Empty : rs.GetString("default_text", string.Empty);
            }
        }

        /// <summary>
        /// Shows the name of the config that owns the current row (id -1 when the column is empty),
        /// then Save, plus Close in popups, when editable, and only Close otherwise. Because the
        /// editable flag stays true until WriteScript clears it, this must run after WriteScript
        /// for a missing parameter to show only Close.
        /// </summary>
        protected void WriteButtons()
        {
            var dao = this.CreateDao<ConfigurationInfoDao>();
            var info = dao.ReadById(this._rs.GetInt("configid", -1));
            this.Response.Write("<span style='color: #777; text-overflow: ellipsis;'>" + info.Name + "</span></td><td>");
            if (this._editable)
            {
                this.Response.WriteButton("Save", "save();", "btnSave");
                if (this.Mode == "Popup")
                {
                    this.Response.Write("</td><td>");
                    this.Response.WriteButton("Close", "ConfigPopupClose({ cancel: true });", "btnClose");
                }
            }
            else
            {
                this.Response.WriteButton("Close", "ConfigPopupClose({ cancel: true });", "btnClose");
            }
        }
    }
}
