/*
 * Serves the designer page for expand configurations, showing either a list of all expands or the
 * editor for a single one, chosen by the "mode" query value. OnLoad works out the expand id from
 * the query or from a posted name. It runs Copy, Create or Delete through ExpandDao and then falls
 * back to the list mode "All"; for any other mode it calls LoadEntity, which fills the private
 * fields from the database. WriteScripts then emits those fields as script variables and arrays,
 * and WriteHtml renders either the list or the editor from the same fields. WriteScripts must run
 * before WriteHtml, because only WriteEntityScript sets _alternatives, which decides whether the
 * editor shows its Alternatives row.
 */
using System;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using update.Lib.Web.Json;
using update.Configuration.Designer.Channels;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Keeps all per-request state in private fields that OnLoad and LoadEntity set and that the
    /// Write methods only read.
    /// </summary>
    public class Expand : DesignerPage
    {
        /// <summary>
        /// Stays true in list mode. LoadEntity clears it only when the loaded row's configid and
        /// verticalid both equal the current ConfigId and VerticalId.
        /// </summary>
        protected Boolean IsReadOnly { get; set; }

        /// <summary>
        /// Resolves the id and mode, applies any Copy, Create or Delete action, and then either
        /// loads one entity or prepares the list titles.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A new entity each request carries only the id, last modify time and override flag
            // that the Write methods use.
            _expandEntity = new update.Configuration.Entities.Expand();
            _expandEntity.DefaultMenuName = String.Empty;
            // Compared later against "tablet" and "web" to add application-specific rows to the
            // editor.
            _application = Session.TargetApplication;

            // An empty or missing mode with a valid id falls through to LoadEntity, because only
            // "All" selects the list.
            _mode = Request.QueryString.GetString("mode", string.Empty);
            // Takes the id from "id", then from "expandid", and uses -1 when neither is present.
            _expandEntity.Id = Request.QueryString.GetInt32("id", -1);
            if (_expandEntity.Id < 0)
            {
                _expandEntity.Id = Request.QueryString.GetInt32("expandid", -1);
            }
            // With no id, every mode except Create becomes "All". For example, ?mode=Delete
            // without an id is rewritten here, so the Delete branch below is never reached. As a
            // result, LoadEntity only ever runs with a non-negative id.
            if (_expandEntity.Id < 0 && _mode != "Create")
            {
                _mode = "All";
            }
            // Computed once and appended after "IN" in every configuration-scoped query on this
            // page.
            _configInString = GetConfigInClause();

            // Only allow editing for the current configuration
            IsReadOnly = true;

            // Copies the expand with this id into Session.ConfigurationHierarchy, passing an empty
            // name, and then shows the list.
            if (_mode == "Copy")
            {
                this.CreateDao<ExpandDao>().Copy(
                    Session.ConfigurationHierarchy,
                    _expandEntity.Id,
                    String.Empty,
                    null);

                _mode = "All";
            }
            else if (_mode == "Create")
            {
                // Create takes the new name and table id from the query, with the table id falling
                // back to -1. The new expand is saved under ConfigAndVertical and the list is
                // shown.
                _expandName = Request.QueryString.GetString("newName");
                _tableId = Request.QueryString.GetInt32("tableid", -1);
                this.CreateDao<ExpandDao>().Create(
                    ConfigAndVertical,
                    _expandName,
                    _tableId,
                    null);

                _mode = "All";
            }
            else if (_mode == "Delete")
            {
                // Deletes by id and returns to the list. A negative id can't get here, because of
                // the mode rewrite above.
                this.CreateDao<ExpandDao>().Delete(_expandEntity.Id, null);
                _mode = "All";
            }

            // When no id came in, looks for a posted "expandname" instead, resolving it to an id
            // among the allowed configurations.
            if (_expandEntity.Id < 0)
            {
                _expandEntity.Id = -1;
                _expandName = Request.Form.GetString("expandname", String.Empty);
                if (!String.IsNullOrEmpty(_expandName))
                {
                    // The vertical must be the current one or 0. ORDER BY configid DESC makes the
                    // first row the match from the highest configid, so that configuration's
                    // expand wins when the same name exists in several.
                    RecordSet rs = this.ExecuteQuery("select expandid FROM portal_tableconfig WHERE expandname = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + _configInString + " ORDER BY configid DESC",
                        _expandName,
                        VerticalId);

                    if (!rs.EOF)
                    {
                        _expandEntity.Id = rs.GetInt("expandid");
                    }
                    else
                    {
                        // No match clears the name, so the id stays -1 and no last-modify lookup
                        // follows.
                        _expandName = String.Empty;
                    }
                }
            }

            // Only a positive id gets a last-modify time. Id 0 and -1 leave these values unset.
            if (_expandEntity.Id > 0)
            {
                // The fetched time is written to the page as "lastModifyTime". It is fetched only
                // for positive ids, whatever the mode.
                _expandEntity.LastModifyTime = Channel.GetLastModifyTime(_expandEntity.Id, "Expand");
                _expandEntity.OverrideMissedChanges = false;
            }

            // Any mode other than "All" loads the single entity and sets its title in LoadEntity.
            // The list mode only sets fixed titles.
            if (_mode != "All")
            {
                LoadEntity();
            }
            else
            {
                PageTitle = "Expand Configurations";
                NavigationTitle = "Expand";
            }
        }

        /// <summary>
        /// Writes the global script variables for both views. The entity arrays and flags are
        /// written only outside list mode.
        /// </summary>
        protected void WriteScripts()
        {
            Response.WriteVar("mode", _mode);
            Response.WriteVar("readOnly", IsReadOnly);
            Response.WriteVar("application", _application);
            // Only LoadEntity sets _description, so in list mode this variable is written without
            // ever having been assigned.
            Response.WriteVar("description", _description);
            Response.WriteVar("lastModifyTime", _expandEntity.LastModifyTime);
            Response.WriteVar("overrideMissedChanges", _expandEntity.OverrideMissedChanges);
            if (_mode != "All")
            {
                // Must run before WriteHtml, because this is where _alternatives is set.
                WriteEntityScript();
            }
        }

        /// <summary>
        /// Picks the list or the editor, using the same mode test as WriteScripts.
        /// </summary>
        protected void WriteHtml()
        {
            if (_mode == "All")
            {
                WriteListHtml();
            }
            else
            {
                WriteEntityHtml();
            }
        }

        /// <summary>
        /// Renders the editor as a three-column table of label, editable value and reference link.
        /// The read-only or editable form of each row follows IsReadOnly, or the config and
        /// vertical test.
        /// </summary>
        private void WriteEntityHtml()
        {
            Response.Write("<div class='u8-panel'>");
            Response.Write("<table class='u8-designer-table'>");
            // Each unit reference row shows a select box plus a link when editable, and only the
            // link when read-only. See WriteUnitReferenceHtml.
            WriteUnitReferenceHtml("FG", "Field Group", _fieldGroupName, "fieldgroup");
            WriteUnitReferenceHtml("HG", "Header Group", _headerGroupName, "headergroup");
            WriteUnitReferenceHtml("TC", "Table Caption", _tableCaptionName, "tablecaption");
            WriteUnitReferenceHtml("MENU", "Menu", _currentMenuId, "menutable");

            // Only tablet adds the image and color rows. Other applications get empty hidden
            // inputs with the same ids instead.
            if (_application == "tablet")
            {
                Response.Write("<tr><td class='u8-label'>Image</td><td>");
                if (!IsReadOnly)
                {
                    // Both data attributes are attribute-encoded. _imageFileName is empty whenever
                    // LoadEntity found no matching image.
                    Response.Write(String.Format(CultureInfo.CurrentCulture, "<div id='divImage' data-imagename='{0}' data-imagefilename='{1}'>{2}</div>",
                        HttpUtility.HtmlAttributeEncode(_bottomMenuId), HttpUtility.HtmlAttributeEncode(_imageFileName), HttpUtility.HtmlEncode(_bottomMenuId)));
                }
                else
                {
                    Response.Write(HttpUtility.HtmlEncode(_bottomMenuId));
                }
                Response.Write("</td></tr><tr><td class='u8-label'>Color</td><td>");
                if (!IsReadOnly)
                {
                    Response.Write("<input type='text' style='width:300px' id='viewmanagerobject' name='viewmanagerobject' value='" + HttpUtility.HtmlAttributeEncode(_viewManagerObject) + "'>");
                }
                else
                {
                    Response.Write(HttpUtility.HtmlEncode(_viewManagerObject));
                }
                Response.Write("</td></tr>");
            }
            else
            {
                Response.Write("<input type='hidden' id='bottommenu' name='bottommenu' value=''>" +
                    "<input type='hidden' id='viewmanagerobject' name='viewmanagerobject' value=''>");
            }
            Response.Write("<tr><td class='u8-label'>Info Area Default Action</td><td>");
            // Same condition as the editable case of IsReadOnly: the select appears only for an
            // entity of the current config and vertical.
            if (_actConfigId == ConfigId && _actVerticalId == VerticalId)
            {
                Response.Write("<select id='selDA' style='width:300px'>");
                Response.Write("<option value=''");
                // An empty stored default action preselects the "use default action" option.
                if (String.IsNullOrEmpty(_defaultAction))
                {
                    Response.Write(" selected");
                }
                Response.Write(">&lt;use default action&gt;</option>");
                // DISTINCT works on the label and description pair, so one label can come back
                // once per different description.
                RecordSet rs = this.ExecuteQuery("select DISTINCT label, description FROM portal_menuitem, portal_menuaction WHERE leftframe = 0 AND portal_menuitem.configid IN " + _configInString + " AND (verticalid = 0 OR verticalid = ?) AND portal_menuitem.menuid = portal_menuaction.menuid AND NOT portal_menuaction.refid IS NULL ORDER BY portal_menuitem.label",
                        VerticalId);
                // Keeps only the first row per label. For example, rows ("Open","A") and
                // ("Open","B") give a single "Open" option titled "A", because rows arrive ordered
                // by label.
                HashSet<String> definedLabels = new HashSet<String>();
                while (!rs.EOF)
                {
                    String actionName = rs.GetString("label");
                    if (!definedLabels.Contains(actionName))
                    {
                        Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(actionName) + "'");
                        if (_defaultAction == actionName)
                        {
                            Response.Write(" selected");
                        }
                        Response.Write(" title='" + HttpUtility.HtmlAttributeEncode(rs.GetString("description")) + "'>" + HttpUtility.HtmlEncode(actionName) + "</option>");
                        definedLabels.Add(actionName);
                    }
                    rs.MoveNext();
                }
                Response.Write("</select>");
            }
            else
            {
                // Read-only view shows the stored action name, HTML-encoded.
                Response.Write(HttpUtility.HtmlEncode(_defaultAction));
            }
            Response.Write("</td><td></td></tr>");

            // Appears only for web, and only when the expand name equals the og value of its own
            // table, which LoadEntity stores as _infoAreaName.
            if (_application == "web" && _expandName == _infoAreaName)
            {
                WriteUnitReferenceHtml("MENU", "Info Area Default Menu", _infoAreaDefaultMenu, "infoareadefaultmenu");
            }

            // Empty containers identified by id. Their data is written only as script variables
            // and arrays by WriteEntityScript.
            Response.Write("<tr><td class='u8-label'>Description</td><td><div id='description'></div></td><td></td></tr>");


            Response.Write("<tr><td class='u8-designer-hr' colspan='3'></td></tr>");

            Response.Write("<tr>" +
                "<td class='u8-label'>View Parent Relations</td>" +
                "<td colspan='2'><div id='divParent' name='divParent'></td>" +
                "</tr>");

            Response.Write("<tr><td class='u8-designer-hr' colspan='3'></td></tr>");

            Response.Write("<tr>" +
                "<td class='u8-label'>Breadcrumb-Parent</td>" +
                "<td colspan='2'><div id='divBreadCrumb' ></td>" +
                "</tr>");

            // True only when WriteEntityScript found more than one expand name for this table.
            if (_alternatives)
            {
                Response.Write("<tr><td class='u8-designer-hr' colspan='3'></td></tr>");
                Response.Write("<tr>" +
                   "<td class='u8-label'>Alternatives</td>" +
                   "<td colspan='2'><div id='alternatives'></div></td>" +
                   "</tr>");
            }

            Response.Write("</table></div>");
            Response.Write(@"<div class='u8-panel u8-margin-topx2'>
			<h3>Recent Changes</h3>
			<div id='unitHistory'></div>
		</div>");
        }

        /// <summary>
        /// Renders the create form (name plus info area dropdown) followed by one row per distinct
        /// expand name in the allowed configurations.
        /// </summary>
        private void WriteListHtml()
        {
            Response.Write("<fieldset class='u8-panel'><legend><h3>All Expand Pages</h3></legend>");
            // The dropdown lists tables of the current or base vertical that are not deleted
            // (Deleted 0 or NULL) and have an info area value. The braced placeholders are passed
            // through Sql.VerticalSql with the vertical id before the query runs.
            RecordSet rs = this.ExecuteQuery(
              update.Configuration.Data.Sql.VerticalSql(VerticalId,
              "select tableid, tablename, {InfoAreaId} as InfoAreaId FROM portal_table WHERE " +
              "(verticalid = ? OR verticalid = 0) AND (Deleted = 0 OR Deleted IS NULL) " +
              "AND NOT {InfoAreaId} IS NULL " +
              "ORDER BY {InfoAreaId}, tablename"), VerticalId);
            Response.Write("<p><span class='u8-label'>Name</span><input type='text' id='newName' name='newName'><span class='u8-label' style='margin-left: 5px;'>Infoarea</span>");
            Response.Write("<select id='infoAreaList' name='infoAreaList' style='width: 140px;'>");
            Response.Write("<option value=''>Select Infoarea</option>");
            while (!rs.EOF)
            {
                // The option value is the raw table id, and the visible text is "tablename
                // (InfoAreaId)", HTML-encoded.
                Response.Write("<option value=" + Convert.ToString(rs.GetInt("tableid"), CultureInfo.CurrentCulture) + ">" + HttpUtility.HtmlEncode(rs.GetString("tablename")) + " (" + HttpUtility.HtmlEncode(rs.GetString("InfoAreaId")) + ")</option>");
                rs.MoveNext();
            }
            Response.Write("</select>");
            Response.Write("<span style='margin-left: 5px'>");
            // The New button's script call is create_expand, which takes no arguments.
            Response.WriteButton("New", "create_expand ();", "btnNew");
            Response.Write("</span></p>");

            Response.Write("<table class='u8-designer-table alternate' style='width: 100%; table-layout: fixed;'>");
            Response.Write("<colgroup><col width='20%' /><col width='42px' /><col width='20%' /><col width='20%' /><col /></colgroup>");

            // Ordering by expandname and then configid DESC puts the row from the highest configid
            // first for each name. The loop below depends on this order.
            String sql = update.Configuration.Data.Sql.VerticalSql(VerticalId,
                "select PORTAL_TABLECONFIG.expandname, PORTAL_TABLECONFIG.tableid, PORTAL_TABLE.{InfoAreaId} as og, portal_table.tablename, " +
                "portal_tableconfig.configid, portal_tableconfig.expandid, portal_tableconfig.description, portal_config.name As ConfigName, " +
                "portal_tableconfig.verticalid FROM PORTAL_TABLECONFIG, PORTAL_TABLE, PORTAL_CONFIG WHERE " +
                "PORTAL_TABLECONFIG.configid = PORTAL_CONFIG.configid AND " +
                "(PORTAL_TABLECONFIG.verticalid = ? OR PORTAL_TABLECONFIG.verticalid = 0) AND PORTAL_TABLECONFIG.tableid = PORTAL_TABLE.tableid " +
                "AND PORTAL_TABLECONFIG.configid IN " + _configInString + " ORDER BY expandname, PORTAL_TABLECONFIG.configid DESC");
            rs = this.ExecuteQuery(sql,
                VerticalId);
            Response.Write("<tr class='u8-designer-headline'><th><div class='u8-ellipsis' title='Name'>Name</div></th><th></th><th><div class='u8-ellipsis' title='Infoarea'>Infoarea</div></th><th><div class='u8-ellipsis' title='Configuration'>Configuration</div></th><th><div class='u8-ellipsis' title='Description'>Description</div></th></tr>");
            // Only the first row of each expandname is rendered. For example, "A" in configs 5 and
            // 2 shows only the config 5 row, with its buttons and description.
            String prev = String.Empty;
            while (!rs.EOF)
            {
                String expandname = rs.GetString("expandname");
                if (expandname != prev)
                {
                    _tableId = rs.GetInt("tableid");
                    Response.Write("<tr>");
                    Response.Write("<td><div class='u8-ellipsis' title='" + HttpUtility.HtmlAttributeEncode(expandname) + "'>" + HttpUtility.HtmlEncode(expandname) + "</div></td>");
                    // configid and expandid fall back to -1 when the column is null.
                    Int32 confid = rs.GetInt("configid", -1);
                    Int32 vert = rs.GetInt("verticalid");
                    Int32 expandId = rs.GetInt("expandid", -1);

                    //display edit buttons
                    Response.Write("<td align='center'>");
                    // Rows from another vertical, such as verticalid 0 while the current one
                    // differs, get only a view button. Rows of the current config get edit and
                    // delete. Rows of another config in this vertical get view and copy.
                    if (vert != VerticalId)
                    {
                        Response.Write(ImageTools.GetButtonHtml("view", "show_expand(" + Convert.ToString(expandId, CultureInfo.CurrentCulture) + ");") + 
                            "</td>");
                    }
                    else if (confid == ConfigId)
                    {
                        Response.Write(ImageTools.GetButtonHtml("edit", "show_expand(" + Convert.ToString(expandId, CultureInfo.CurrentCulture) + ");") +
                            ImageTools.GetButtonHtml("delete", "delete_expand(" + Convert.ToString(expandId, CultureInfo.CurrentCulture) +
                                    ", " + JsonConvert.ToQuotedString(rs.GetString("og")) + ");"));
                    }
                    else
                    {
                        Response.Write(ImageTools.GetButtonHtml("view", "show_expand(" + Convert.ToString(expandId, CultureInfo.CurrentCulture) + ");") + 
                            ImageTools.GetButtonHtml("copy", "copy_expand(" + Convert.ToString(expandId, CultureInfo.CurrentCulture) + ");"));
                    }
                    Response.Write("</td>");

                    //display own table, database and infoArea
                    String table = HttpUtility.HtmlEncode(rs.GetString("tablename")) + "&nbsp;(" + HttpUtility.HtmlEncode(rs.GetString("og")) + ")";
                    Response.Write("<td><div class='u8-ellipsis' title='" + table + "'>" + table + "</div></td>");

                    //display configuration with verticalid
                    String configuration = string.Empty;
                    // Marks rows from another vertical with "BASE/" before the configuration name.
                    // For example, config "Std" from vertical 0 shows as "BASE/Std".
                    if (vert != VerticalId)
                    {
                        configuration = "BASE/";
                    }
                    configuration += rs.GetString("ConfigName");
                    Response.Write("<td><div class='u8-ellipsis' title='" + HttpUtility.HtmlAttributeEncode(configuration) + "'>" + HttpUtility.HtmlEncode(configuration) + "</div></td>");

                    //display description
                    Response.Write("<td><div class='u8-ellipsis' title='" + HttpUtility.HtmlAttributeEncode(rs.GetString("description")) + "'>" + HttpUtility.HtmlEncode(rs.GetString("description")) + "</div></td>");

                    Response.Write("</tr>\r\n");
                    prev = expandname;
                }
                rs.MoveNext();
            }
            Response.Write("</table></fieldset>");
        }

        /// <summary>
        /// Reads the portal_tableconfig row for _expandEntity.Id into the fields, resolves the
        /// tablet image and the breadcrumb literal, then reads the table name and og for the title.
        /// </summary>
        private void LoadEntity()
        {
            RecordSet rs = this.ExecuteQuery(
                "select expandname, tableid, default_menu, configid, fieldgroupname, headergroupname, tablecaptionname, " +
                "attrlistname, defaultmenuaction, BreadCrumbTableId, BreadCrumbLinkId, BreadCrumbTableCaptionName, " +
                "BreadCrumbRelationName, BottomContextMenu, ViewManagerObject, infoareadefaultmenu, verticalid, " +
                "description" +
                "  FROM portal_tableconfig WHERE expandid = ?", _expandEntity.Id);
            _tableId = rs.GetInt("tableid");
            _actConfigId = rs.GetInt("configid");
            _actVerticalId = rs.GetInt("verticalid");
            // Null text columns default to empty strings so the Write methods can encode them
            // directly.
            _currentMenuId = rs.GetString("default_menu", String.Empty);

            // Only allow editing for the current configuration
            IsReadOnly = _actConfigId != ConfigId || _actVerticalId != VerticalId;

            _expandName = rs.GetString("expandname");
            _fieldGroupName = rs.GetString("fieldgroupname", String.Empty);
            _tableCaptionName = rs.GetString("tablecaptionname", String.Empty);
            _headerGroupName = rs.GetString("headergroupname", String.Empty);
            _defaultAction = rs.GetString("defaultmenuaction", String.Empty);
            // The menu id and the view manager object are trimmed before use, and the menu id is
            // also used as an image name for tablet.
            _bottomMenuId = rs.GetString("BottomContextMenu", String.Empty).Trim();
            _viewManagerObject = rs.GetString("ViewManagerObject", String.Empty).Trim();
            _description = rs.GetString("description", String.Empty);
            // For tablet, resolves the image file by name among the allowed configs, with the
            // highest configid first. With no matching image, both name and file are cleared, so
            // the editor shows nothing.
            if (_application == "tablet")
            {
                if (!String.IsNullOrEmpty(_bottomMenuId))
                {
                    RecordSet rs2 = this.ExecuteQuery("SELECT filename FROM PORTAL_IMAGES WHERE name = ? AND configid IN " +
                        _configInString + " ORDER BY configid DESC", _bottomMenuId);
                    if (!rs2.EOF)
                    {
                        _imageFileName = rs2.GetString("filename");
                    }
                    else
                    {
                        _bottomMenuId = String.Empty;
                        _imageFileName = String.Empty;
                    }
                }
                else
                {
                    _imageFileName = String.Empty;
                }
            }

            // Init parent relation
            if (rs.GetIntAsString("BreadCrumbTableId") == null)
            {
                // Without a breadcrumb table, the script gets a placeholder array with -1 ids and
                // empty names.
                _breadCrumbs = "[-1,-1,'','']";
            }
            else
            {
                // Builds a script array literal [tableid, linkid, "caption", "relation"]. For
                // example, table 12 and link 0 give [12, 0, "Cap", "Rel"] with the names quoted by
                // JsonConvert.
                _breadCrumbs = "[" + Convert.ToString(rs.GetInt("BreadCrumbTableId", -1), CultureInfo.CurrentCulture);
                _breadCrumbs += ", " + rs.GetIntAsString("BreadCrumbLinkId", -1);
                _breadCrumbs += ", " + JsonConvert.ToQuotedString(rs.GetString("BreadCrumbTableCaptionName"));
                _breadCrumbs += ", " + JsonConvert.ToQuotedString(rs.GetString("BreadCrumbRelationName")) + "]";
            }
            _infoAreaDefaultMenu = rs.GetString("infoareadefaultmenu", String.Empty);

            // Reuses rs for the table's name and og value. The table may belong to the current
            // vertical or to vertical 0.
            rs = this.ExecuteQuery(
                Sql.VerticalSql(VerticalId,
                    "select tablename, {InfoAreaId} AS og FROM portal_table WHERE " +
                    "tableid = ? AND (verticalid = ? OR verticalid = 0)"), _tableId, VerticalId);
            _infoAreaName = rs.GetString("og");
            // For example, expand "X" on table "Table1" with og "AB" from another vertical gives
            // "ExpandView Configuration 'X' (Base/AB - Table1)".
            String title = "ExpandView Configuration '" + _expandName + "'";
            if (_actVerticalId != VerticalId)
            {
                title += " (Base/" + _infoAreaName + " - " + rs.GetString("tablename") + ")";
            }
            else
            {
                title += " (" + _infoAreaName + " - " + rs.GetString("tablename") + ")";
            }
            PageTitle = title;

            // Set data for pagepackages
            PackageContext = new PackageContext()
            {
                UnitType = Contracts.UnitType.Expand,
                Name = _expandName,
                ConfigId = _actConfigId
            };
        }

        /// <summary>
        /// Writes the entity's script data: scalar variables, the breadcrumb literal, and indexed
        /// entries for parenttables, alltables, deftables and expanddefs. Each entry is assigned
        /// into an array that this code does not declare.
        /// </summary>
        private void WriteEntityScript()
        {
            Response.WriteVar("mode_readonly", IsReadOnly);
            Response.WriteVar("tableid", _tableId);
            Response.WriteVar("expandId", _expandEntity.Id);
            Response.WriteVar("expandName", _expandName);

            Response.Write("var aBreadCrumbParent = " + _breadCrumbs + ";\n");
            WriteParentTablesScript();
            WriteAllTablesScript();
            WriteDefTablesScript();

            // Collects every distinct expand name defined for the same table in the allowed
            // configurations, including this expand's own name.
            RecordSet rs = this.ExecuteQuery("select DISTINCT expandname FROM portal_tableconfig WHERE tableid = ? AND configid IN " + _configInString + " ORDER BY expandname",
                _tableId);
            int i = 0;
            while (!rs.EOF)
            {
                Response.Write("expanddefs[" + Convert.ToString(i, CultureInfo.CurrentCulture) + "]=" + JsonConvert.ToQuotedString(rs.GetString("expandname")) + ";\r\n");
                i += 1;
                rs.MoveNext();
            }
            // More than one name, such as "A" and "B" for one table, turns on alternatives and
            // writes the condition and field arrays. A single name writes neither.
            if (rs.RecordCount > 1)
            {
                _alternatives = true;
                WriteConditionsScript();
                WriteFieldsScript();
            }
            else
            {
                _alternatives = false;
            }
        }

        /// <summary>
        /// Writes fields[i] = [fieldid, "fieldname", "type", verticalfieldid] for the expand's
        /// table in the current or base vertical. Fields without a {FieldId} value are left out.
        /// </summary>
        private void WriteFieldsScript()
        {
            RecordSet rs = this.ExecuteQuery(
                Sql.VerticalSql(VerticalId,
                    "select fieldid, fieldname, {FieldId} as verticalfieldid , type FROM portal_field WHERE tableid = ? AND (verticalid = ? OR verticalid = 0) AND NOT {FieldId} IS NULL ORDER BY {FieldId}"),
                _tableId, VerticalId);
            int i = 0;
            while (!rs.EOF)
            {
                Response.Write("fields[" + JsonConvert.ToString(i) + "]=[" +
                    JsonConvert.ToString(rs.GetInt("fieldid")) + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("fieldname", String.Empty)) + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("type")) + ", " + rs.GetIntAsString("verticalfieldid") + "];\r\n");
                i += 1;
                rs.MoveNext();
            }
        }

        /// <summary>
        /// Writes alternatives[i] in nr order as [nr, fieldid, "fieldvalue", "compare",
        /// "alternatename", catvalid].
        /// </summary>
        private void WriteConditionsScript()
        {
            RecordSet rs = this.ExecuteQuery("select nr, fieldid, fieldvalue, compare, alternatename, catvalid FROM portal_tableconfig_cond WHERE expandid = ? ORDER BY nr",
                _expandEntity.Id);
            int i = 0;
            while (!rs.EOF)
            {
                // A null catvalid becomes -1. Null fieldvalue and alternatename become the string
                // "0", so a row with only nr 1 and fieldid 7 gives [1, 7, "0", "...", "0", -1].
                int validationId = rs.GetInt("catvalid", -1);

                Response.Write("alternatives[" + Convert.ToString(i, CultureInfo.CurrentCulture) + "]=[" +
                    rs.GetIntAsString("nr") + ", " +
                    rs.GetIntAsString("fieldid") + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("fieldvalue", "0")) + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("compare")) + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("alternatename", "0")) + ", " +
                    Convert.ToString(validationId) +
                    "];\r\n");

                i += 1;
                rs.MoveNext();
            }
        }

        /// <summary>
        /// Writes deftables[i] = [parenttableid, relationname, tablecaptionname, linkid] for this
        /// expand's parent relations in nr order.
        /// </summary>
        private void WriteDefTablesScript()
        {
            RecordSet rs = this.ExecuteQuery("select portal_parenttable.parenttableid, relationname, tablecaptionname,linkid FROM PORTAL_PARENTTABLE WHERE expandid = ? ORDER BY nr",
                _expandEntity.Id);
            int i = 0;
            while (!rs.EOF)
            {
                // A null linkid is written as -1.
                Int32 _linkId = rs.GetInt("linkid", -1);

                Response.Write("deftables[" + Convert.ToString(i) + "]=[" + Convert.ToString(rs.GetInt("parenttableid"), CultureInfo.CurrentCulture) + ", ");
                Response.Write(Json.ToString(rs.GetString("relationname")) + ",");
                Response.Write(Json.ToString(rs.GetString("tablecaptionname")) + ",");

                Response.Write(JsonConvert.ToString(_linkId));

                Response.Write("];\r\n");
                rs.MoveNext();
                i++;
            }
        }

        /// <summary>
        /// Writes alltables[i] = [tableid, "tablename (og)", active] for every table with an info
        /// area, deleted ones included. A null deleted value counts as 0, so it is written as true.
        /// </summary>
        private void WriteAllTablesScript()
        {
            RecordSet rs = this.ExecuteQuery(
                Sql.VerticalSql(VerticalId,
                    "select tableid, {InfoAreaId} as og, tablename, deleted FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND NOT {InfoAreaId} IS NULL" +
                    " ORDER BY {InfoAreaId}"), VerticalId);
            int i = 0;
            while (!rs.EOF)
            {
                Response.Write("alltables[" + JsonConvert.ToString(i) + "] = [" + rs.GetIntAsString("tableid") + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("tablename") + " (" + rs.GetString("og") + ")") + ",");
                Response.Write(rs.GetInt("deleted", 0) == 0 ? "true" : "false");

                Response.Write("];\r\n");
                rs.MoveNext();
                i += 1;
            }
        }

        /// <summary>
        /// Lists the tables related to this one in the current vertical, once each, for the
        /// parent-relations editor. A table's relation to itself is kept only when its linkid is
        /// nonzero.
        /// </summary>
        private void WriteParentTablesScript()
        {
            string sql = Sql.VerticalSql(VerticalId,
                @"SELECT DISTINCT PORTAL_RELATIONS.tableid, {InfoAreaId} as og, tablename
													FROM PORTAL_RELATIONS, PORTAL_TABLE
													WHERE (relatedtableid= ? AND PORTAL_RELATIONS.verticalid=?)
														AND (PORTAL_RELATIONS.tableid <> PORTAL_RELATIONS.relatedtableid OR PORTAL_RELATIONS.linkid <> 0)
														AND PORTAL_RELATIONS.tableid = PORTAL_TABLE.tableid
														AND (PORTAL_RELATIONS.verticalid = ? OR PORTAL_RELATIONS.verticalid = 0)
														AND portal_relations.relationtype IN (1,2)
													ORDER BY {InfoAreaId}");

            // Parameters bind in order: relatedtableid gets _tableId, and both verticalid
            // placeholders get VerticalId.
            RecordSet rs = this.ExecuteQuery(sql, _tableId, VerticalId, VerticalId);
            int i = 0;
            while (!rs.EOF)
            {
                Response.Write("parenttables[" + Convert.ToString(i, CultureInfo.CurrentCulture) + "] = [" +
                    rs.GetIntAsString("tableid") + ", " +
                    JsonConvert.ToQuotedString(rs.GetString("tablename") + " (" + rs.GetString("og") + ")") + "];\r\n");
                rs.MoveNext();
                i += 1;
            }
        }

        /// <summary>
        /// Writes one row for a unit reference. When editable, the row has a select box for the
        /// table's units of this type and then a link. When read-only, it shows only the link,
        /// followed by an empty cell.
        /// </summary>
        private void WriteUnitReferenceHtml(String unitType, String label, String currentLabel, String name)
        {
            Response.Write("<tr><td class='u8-label'>" + label + "</td><td>");
            if (IsReadOnly)
            {
                WriteLinkHtml(currentLabel, unitType);
                Response.Write("</td><td>");
            }
            else
            {
                // The last argument is true for every unit type except "MENU".
                WriteInfoareaSelectBox(name, unitType, _tableId, currentLabel, unitType != "MENU");
                Response.Write("</td><td>");
                WriteLinkHtml(currentLabel, unitType);
            }
            Response.Write("</td><tr>");
        }

        /// <summary>
        /// Set by Create from the query and by LoadEntity from the row. WriteListHtml overwrites it
        /// for each listed expand.
        /// </summary>
        private int _tableId;
        private String _mode;
        private string _currentMenuId;
        /// <summary>
        /// Configuration list text appended after "IN" in the queries above.
        /// </summary>
        private string _configInString;
        private String _expandName;
        private String _application;
        private String _infoAreaName;
        private string _bottomMenuId;
        private string _viewManagerObject;
        private string _fieldGroupName;
        private string _headerGroupName;
        private string _tableCaptionName;
        private string _defaultAction;
        /// <summary>
        /// Script array literal written as aBreadCrumbParent, built in LoadEntity.
        /// </summary>
        private string _breadCrumbs;
        private string _infoAreaDefaultMenu;
        private string _imageFileName;
        /// <summary>
        /// Vertical of the loaded expand. Together with _actConfigId, it decides read-only mode and
        /// the "Base/" title prefix.
        /// </summary>
        private Int32 _actVerticalId;
        private String _description;
        private update.Configuration.Entities.Expand _expandEntity;
        private Boolean _alternatives;
        /// <summary>
        /// Stays -1 until LoadEntity runs, so before that the default action select is shown only
        /// if ConfigId is itself -1.
        /// </summary>
        private Int32 _actConfigId = -1;
    }
}
