/*
 * Lists and edits generic controls stored in PORTAL_GENERIC_CONTROL. OnLoad first runs any action
 * named by the "mode" query value: Copy, Delete, New or Save. It then loads either the single
 * control given by "id" or the list of controls across the configuration hierarchy, and keeps the
 * open record set in _rs. WriteScripts writes that list as JSON when no single control is
 * selected. WriteHtml renders the edit form for one control, reading from the same _rs.
 */
using System;
using System.Web;

using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Contracts;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class LegacyFormControls
        : DesignerPage
    {
        #region fields

        private string _mode;

        private string _lastControlName;
        private string _currentControlName;
        private string _newTypeName;
        private string _newGenericName;
        private string _currentClassName;
        private string _currentTypeName;

        private string _unitName;

        private int _id;

        /// <summary>
        /// Opened in OnLoad and read by WriteScripts or WriteHtml. It holds either one control row
        /// or the whole list, depending on _id.
        /// </summary>
        private RecordSet _rs;

        /// <summary>
        /// Set from the row that was read: the selected control's config, or the first listed row's
        /// config.
        /// </summary>
        private int _configId = -1;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Computed before any action runs. The list query below inserts it directly into the
            // SQL text.
            var configInClause = this.GetConfigInClause();

            this._mode = this.Request.QueryString.GetString("mode", "");
            this._id = this.Request.QueryString.GetInt32("id", 0);

            string sql;

            // Copy, Delete and New reset _id to 0 afterwards, so the page goes back to the list.
            // Save keeps _id, so the edited control is shown again.
            if (_mode == "Copy")
            {
                using (var transaction = BeginTransaction())
                {
                    sql =
                        "SELECT * FROM PORTAL_GENERIC_CONTROL WHERE verticalid = ? AND configid = ? AND controlname IN (SELECT controlname FROM PORTAL_GENERIC_CONTROL WHERE genericcontrolid = ?)";

                    // The copy only happens if the current config and vertical have no control yet
                    // with the source control's name. Copying twice therefore adds only one row.
                    using (var rs = this.ExecuteQuery(sql, new object[] { VerticalId, ConfigId, _id }))
                    {
                        if (rs.EOF)
                        {
                            // Inserts through a SELECT of the source row: vertical, name, class
                            // and type come from that row, and the first parameter fills in the
                            // current ConfigId.
                            this.ExecuteIdentityInsert("PORTAL_GENERIC_CONTROL ",
                                "genericcontrolid", 
                                "configid, verticalid, controlname, classname, type ", // columns
                                "SELECT ", // prefix
                                " ?, verticalid, controlname, classname, type FROM PORTAL_GENERIC_CONTROL WHERE genericcontrolid = ?", // suffix
                                new object[] { ConfigId, _id });
                        }
                    }

                    transaction.Commit();
                }

                // The copied row's new id is not kept, so the list is shown instead of the copy.
                _id = 0;
            }
            else if (_mode == "Delete")
            {
                using (var transaction = BeginTransaction())
                {
                    sql = "DELETE FROM PORTAL_GENERIC_CONTROL WHERE genericcontrolid = ?";
                    // Deletes by id alone, without checking that the control belongs to the
                    // current config.
                    this.ExecuteStatement(sql, new object[] { _id });
                    transaction.Commit();
                }

                _id = 0;
            }
            else if (_mode == "New")
            {
                _newTypeName = this.Request.QueryString.GetString("type");
                _newGenericName = this.Request.QueryString.GetString("name");

                using (var transaction = BeginTransaction())
                {
                    sql =
                        "SELECT * FROM PORTAL_GENERIC_CONTROL WHERE configid = ? AND verticalid = ? AND controlname = ?";      
                    // A new control is added only if its name is not yet used in the current
                    // config and vertical. A duplicate name does nothing and the list is shown.
                    using (var rs = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId, _newGenericName }))
                    {
                        if (rs.EOF)
                        {                      
                            // The name is inserted twice, so a new control starts with a class
                            // name equal to its control name.
                            this.ExecuteIdentityInsert("PORTAL_GENERIC_CONTROL",
                                "genericcontrolid", 
                                "configid, verticalid, controlname, classname, type ", // columns
                                " VALUES (", // prefix
                                "?,?,?,?,?)", // suffix
                                new object[] { ConfigId, VerticalId, _newGenericName, _newGenericName, _newTypeName }
                            );
                        }                        
                    }

                    transaction.Commit();
                }

                _id = 0;
            }
            else if (_mode == "Save")
            {
                // Both values are read as strings, defaulting to "0", and passed as query
                // parameters as they are.
                var className = this.Request.QueryString.GetString("updClassname", "0");
                var verticalId = this.Request.QueryString.GetString("updVertical", "0");

                using (var transaction = BeginTransaction())
                {
                    sql = "UPDATE PORTAL_GENERIC_CONTROL SET verticalid = ?, classname= ? WHERE genericcontrolid=?";
                    this.ExecuteStatement(sql, new object[] { verticalId, className, _id });
                    transaction.Commit();
                }
            }

            this._unitName = string.Empty;

            // Any positive id selects the single-control view. Zero or below shows the list.
            if (_id > 0)
            {
                this._rs = this.ExecuteQuery("SELECT * FROM PORTAL_GENERIC_CONTROL WHERE genericcontrolid = ?", new object[] { _id });
                if (!this._rs.EOF)
                {
                    _unitName = this._rs.GetString("controlname");
                    PageTitle = "Generic Control '" + _unitName + "'";
                    _configId = this._rs.GetInt("configid");
                    // A control from another config is still shown, but with no unit name, so no
                    // package context is created for it.
                    if (ConfigId != _configId)
                        _unitName = string.Empty;
                }
            }
            else
            {
                // Joins to PORTAL_CONFIG for the config's name. Ordering by controlname and then
                // configid DESC puts rows with the same name together, highest configid first.
                sql =
                    "SELECT a.genericcontrolid, a.configid, a.verticalid, a.controlname, a.classname, a.type, b.name AS ConfigName " +
                    "FROM PORTAL_GENERIC_CONTROL a, PORTAL_CONFIG b " +
                    "WHERE a.configid = b.configid AND (a.verticalid = 0 OR a.verticalid=?) " +
                    "AND a.configid IN " + configInClause +
                    "ORDER BY a.controlname, a.configid DESC";

                this._rs = this.ExecuteQuery(sql, new object[] { VerticalId });
                // Only the first row's config is kept. The list view never sets a unit name, so
                // this value is not used for the package context.
                if (!this._rs.EOF)
                    this._configId = this._rs.GetInt("configid");

                PageTitle = "Generic Controls";
            }

            // Only a control selected by id that belongs to the current config gets a package
            // context.
            if (!string.IsNullOrEmpty(_unitName))
            {
                this.PackageContext = new PackageContext { UnitType = UnitType.LegacyForm, Name = _unitName, ConfigId = this._configId };
            }
        }

        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.Write("expandId", _id);

                // The list is written only when no single control is selected. Otherwise expandId
                // is the only value written.
                if (_id <= 0)
                {
                    _lastControlName = string.Empty;

                    writer.WriteArrayStart("aGenericControls");

                    // Reads _rs from its current position to the end, so it consumes the record
                    // set opened in OnLoad.
                    while (!_rs.EOF)
                    {
                        _currentControlName = _rs.GetString("controlname") ?? "0";
                        _currentClassName = _rs.GetString("classname", "&nbsp;");
                        _currentTypeName = _rs.GetString("type", "Generic Control");

                        // Only the first row of each control name is written. For rows ("A",
                        // config 12) and ("A", config 3), only the config 12 row appears.
                        if (_currentControlName != _lastControlName)
                        {
                            var id = _rs.GetInt("genericcontrolid");
                            writer.WriteElementStart("element");

                            writer.Write("controlId", id);
                            writer.Write("configId", _rs.GetInt("configid"));
                            writer.Write("configName", _rs.GetString("ConfigName"));
                            writer.Write("verticalId", _rs.GetInt("verticalid"));
                            writer.Write("controlName", _currentControlName);
                            writer.Write("className", _currentClassName);
                            writer.Write("typeName", _currentTypeName);

                            // A control owned by the current config gets edit and delete buttons.
                            // A control from another config gets view and copy buttons instead.
                            if (_rs.GetInt("configid") == ConfigId)
                            {
                                writer.Write("view", ImageTools.GetButtonHtml("edit", "editGeneric(" + id + ");"));
                                writer.Write("action", ImageTools.GetButtonHtml("delete", "deleteGeneric(" + id + ");"));
                            }
                            else
                            {
                                writer.Write("view", ImageTools.GetButtonHtml("view", "editGeneric(" + id + ");"));
                                writer.Write("action", ImageTools.GetButtonHtml("copy", "copyGeneric(" + id + ");"));

                            }

                            writer.WriteElementEnd();

                            _lastControlName = _rs.GetString("controlname");
                        }

                        _rs.MoveNext();
                    }

                    writer.WriteArrayEnd();
                }
            }
        }

        protected void WriteHtml()
        {
            // Only an id of exactly 0 skips the form. After a Save, the form is rendered from the
            // single row loaded in OnLoad.
            if (_id == 0)
                return;

            Response.Write("<table class='u8-designer-table'><tr><td style='width: 100px'>Name</td><td style='width: 140px'>");
            Response.Write("<b>" + HttpUtility.HtmlEncode(_rs.GetString("controlname", "0")) + "</b></td></tr>");

            var typeName = _rs.GetString("type", "Generic Control");
            Response.Write("<TR><TD>Type</TD><TD>" + HttpUtility.HtmlEncode(typeName) + "</TD></TR>");

            Response.Write("<tr><td>Class</td><td>");
            var className = _rs.GetString("classname", string.Empty);
            
            // The class name can only be edited when the control belongs to the current config.
            // Otherwise it is shown as encoded text.
            if (ConfigId == _rs.GetInt("configid"))
            {
                Response.Write("<input type='text' id='classname' name='classname' value='" + HttpUtility.HtmlEncode(className) + "'>");
            }
            else
            {
                Response.Write(HttpUtility.HtmlEncode(className));
            }

            Response.Write("</td></tr><tr><td>Base</td><td>");
            Response.Write("<input type='checkbox' id='iscore' name='iscore'");

            // The Base box is checked when the control's stored vertical differs from the current
            // one, for example a control stored with vertical 0.
            if (_rs.GetInt("verticalid") != VerticalId)
                Response.Write(" checked");

            Response.Write(" /></td></tr><tr class='u8-designer-footerline'>");

            Response.Write("<td height='30px' colspan='2' align='right'><table><tr><td>");

            if (ConfigId == _rs.GetInt("configid"))
            {
                Response.WriteButton("Save", "saveclicked();", "btnSave");
            }

            Response.Write("</td><td><d:Button Text='Back' OnClick='history.go(-1);' Width='70' Name='btnBack' runat='server' />");
            Response.Write("</td></tr></table></td></tr></table>");
        }
    }
}
