/*
 * Lists, creates, copies, deletes and edits legacy form definitions stored in portal_mask and its
 * child tables portal_mask_tab, portal_mask_row and portal_mask_cell. OnLoad runs first. On a POST
 * it passes the form to LegacyFormTools.Save and stays in edit mode. On a GET it acts on the
 * "mode" query argument, running New, Delete or Copy inside a transaction. The _mode and MaskId
 * values it leaves behind are read later by WriteScripts, which emits lookup tables and the nested
 * tab, row and cell tree of one mask as JSON, and by WriteHtml, which renders either an edit
 * placeholder or the list of forms.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages {

    /// <summary>
    /// Designer page for legacy forms; its state is shared through _mode and MaskId between the
    /// load step and the two writer methods.
    /// </summary>
    public class LegacyForms : DesignerPage {

        /// <summary>
        /// "Edit" after a POST or an edit request, empty after New, Delete or Copy have run,
        /// otherwise whatever the query string carried; WriteScripts echoes it and WriteHtml
        /// branches on it.
        /// </summary>
        private string _mode;

        /// <summary>
        /// Mask addressed by the request: taken from the posted form on POST and from the "id"
        /// query argument otherwise, and re-read in WriteScripts.
        /// </summary>
        protected int MaskId { get; private set; }

        /// <summary>
        /// Performs the requested change first, then sets the page title and, for an editable mask,
        /// the PackageContext.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            string pageTitle;
            int configId;
            // A POST is a save from the edit view, so the same mask is shown again in edit mode
            // after saving.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST") {
                _mode = "Edit";
                MaskId = Request.Form.GetInt32("id");
                LegacyFormTools.Save(Request.Form, VerticalId);
            } else {
                _mode = Request.QueryString.GetString("mode", string.Empty);

                // New creates a mask only when no mask with that name exists in the current config
                // for the current vertical or vertical 0; otherwise no insert runs.
                if (_mode == "New") {
                    var copyFromMaskId = Request.QueryString.GetInt32("copyFrom");
                    var newMaskName = Request.QueryString.GetString("name");

                    using (var tx = BeginTransaction()) {
                        using (var rs = this.ExecuteQuery("SELECT maskid FROM portal_mask WHERE configid = ? AND (verticalid = ? OR verticalid = 0) AND maskname = ?", ConfigId, VerticalId, newMaskName)) {
                            if (rs.EOF) {
                                // A negative copyFrom comes from the "empty Form" option (value
                                // -1) written by WriteHtml and inserts a bare mask row with
                                // masktype 9 and no tabs, rows or cells.
                                if (copyFromMaskId < 0) {
                                    this.ExecuteIdentityInsert("portal_mask", "maskid", "maskname, masktype, verticalid, configid", "VALUES (", " ?,9,?,?)", newMaskName, VerticalId, ConfigId);
                                } else {
                                    // Copies the source mask under the new name into the current
                                    // ConfigId, keeping its verticalid; the tab, row and cell
                                    // copies keep their tabid, rownr and fieldid and only swap in
                                    // the new maskid, so the tree structure stays intact.
                                    var newMaskId = this.ExecuteIdentityInsert("portal_mask", "maskid", "maskname, verticalid, configid, tabcount, masktype, description, textgroupid, textid, hook, textgroupname, width, height", " SELECT ", "?, verticalid, ?, tabcount, masktype, description, textgroupid, textid, hook, textgroupname, width, height FROM portal_mask WHERE maskid = ?", newMaskName, ConfigId, copyFromMaskId);
                                    this.ExecuteStatement("INSERT INTO portal_mask_tab (maskid, tabid, labeltextgroupid, labeltextid, row_count, col_count, attributes, options) SELECT ?,  tabid, labeltextgroupid, labeltextid, row_count, col_count, attributes, options FROM portal_mask_tab WHERE maskid = ?", newMaskId, copyFromMaskId);
                                    this.ExecuteStatement("INSERT INTO portal_mask_row (maskid, tabid, rownr, attributes, maxoccurrence, processid, processoptions) SELECT ?, tabid, rownr, attributes, maxoccurrence, processid, processoptions FROM portal_mask_row WHERE maskid = ?", newMaskId, copyFromMaskId);
                                    this.ExecuteStatement("INSERT INTO portal_mask_cell (maskid, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, ControlName) SELECT ?, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, ControlName FROM portal_mask_cell WHERE maskid = ?", newMaskId, copyFromMaskId);
                                }
                            }
                        }
                        // Commits even when the name already existed and nothing was written.
                        tx.Commit();
                    }
                    // Clearing the mode makes WriteHtml show the list again instead of the editor.
                    _mode = string.Empty;
                } else if (_mode == "Delete") {
                    MaskId = Request.QueryString.GetInt32("id");

                    // Deletes bottom-up, cells then rows then tabs then the mask itself, so no
                    // child rows are left referring to a maskid that no longer exists; all four
                    // run in one transaction.
                    using (var tx = BeginTransaction()) {
                        this.ExecuteStatement("DELETE FROM portal_mask_cell WHERE maskid = ?", MaskId);
                        this.ExecuteStatement("DELETE FROM portal_mask_row WHERE maskid = ?", MaskId);
                        this.ExecuteStatement("DELETE FROM portal_mask_tab WHERE maskid = ?", MaskId);
                        this.ExecuteStatement("DELETE FROM portal_mask WHERE maskid = ?", MaskId);
                        tx.Commit();
                    }
                    _mode = string.Empty;
                } else if (_mode == "Copy") {
                    MaskId = Request.QueryString.GetInt32("id");

                    using (var tx = BeginTransaction()) {
                        // Copy only proceeds when the current config has no mask, for this
                        // vertical or vertical 0, with the same name as the source; if one exists,
                        // nothing is copied.
                        using (var rs = this.ExecuteQuery("SELECT maskid FROM portal_mask WHERE configid = ? AND (verticalid = ? OR verticalid = 0) AND maskname IN (SELECT maskname FROM portal_mask WHERE maskid = ?)", ConfigId, VerticalId, MaskId)) {
                            if (rs.EOF) {
                                // The copy keeps the source name and verticalid and only changes
                                // configid, e.g. a mask from config 3 viewed while ConfigId is 5
                                // becomes a new mask in config 5 with fresh child rows.
                                var newMaskId = this.ExecuteIdentityInsert("portal_mask", "maskid", "maskname, verticalid, configid, tabcount, masktype, description, textgroupid, textid, hook, textgroupname, width, height ", "SELECT ", " maskname, verticalid, ?, tabcount, masktype, description, textgroupid, textid, hook, textgroupname, width, height FROM portal_mask WHERE maskid = ?", ConfigId, MaskId);
                                this.ExecuteStatement("INSERT INTO portal_mask_tab (maskid, tabid, labeltextgroupid, labeltextid, row_count, col_count, attributes, options) SELECT ?, tabid, labeltextgroupid, labeltextid, row_count, col_count, attributes, options FROM portal_mask_tab WHERE maskid = ?", newMaskId, MaskId);
                                this.ExecuteStatement("INSERT INTO portal_mask_row (maskid, tabid, rownr, attributes, maxoccurrence, processid, processoptions) SELECT ?, tabid, rownr, attributes, maxoccurrence, processid, processoptions FROM portal_mask_row WHERE maskid = ?", newMaskId, MaskId);
                                this.ExecuteStatement("INSERT INTO portal_mask_cell (maskid, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, ControlName) SELECT ?, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, ControlName FROM portal_mask_cell WHERE maskid = ?", newMaskId, MaskId);
                            }
                        }
                        tx.Commit();
                    }
                    _mode = string.Empty;
                } else if (_mode == "Edit") {
                    MaskId = Request.QueryString.GetInt32("id");
                }
            }

            // Defaults used when no mask is in edit mode or the mask is not found, so no
            // PackageContext is built.
            pageTitle = string.Empty;
            configId = -1;
            if (_mode == "Edit") {
                using (var rs = this.ExecuteQuery("SELECT maskname, configid FROM portal_mask WHERE maskid = ?", MaskId)) {
                    if (!rs.EOF) {
                        pageTitle = rs.GetString("maskname");
                        PageTitle = string.Format(CultureInfo.CurrentCulture, "Legacy Form '{0}'", pageTitle);
                        configId = rs.GetInt("configid");
                        // A mask from another config still gets its name in the title, but
                        // clearing pageTitle keeps it out of the PackageContext.
                        if (ConfigId != configId) {
                            pageTitle = string.Empty;
                        }
                    } else {
                        PageTitle = "Legacy Form";
                    }
                }
            } else {
                PageTitle = "Legacy Forms";
            }
            // PackageContext is set only for a found mask that belongs to the current ConfigId.
            if (!string.IsNullOrEmpty(pageTitle)) {
                PackageContext = new PackageContext {
                    UnitType = UnitType.LegacyForm,
                    Name = pageTitle,
                    ConfigId = configId
                };
            }
        }

        /// <summary>
        /// Writes one JSON root variable holding the mode, mask types, generic controls, visible
        /// field types, cell attributes, the selected mask definition and a read-only flag.
        /// </summary>
        protected void WriteScripts() {
            // Stays -1 when no mask is found, which makes bReadonly true unless ConfigId is itself
            // -1.
            int lastConfigId = -1;

            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true }) {
                writer.Write("mode", _mode);

                bool hasGenericControls;
                // Each mask type becomes a two-element array of number and name.
                using (var rs = this.ExecuteQuery("SELECT masktype, masktypename FROM portal_mask_type ORDER BY masktype")) {
                    writer.WriteArrayStart("masktype");
                    while (!rs.EOF) {
                        writer.WriteArrayStart("array");
                        writer.Write(rs.GetInt("masktype"));
                        writer.Write(rs.GetString("masktypename"));
                        writer.WriteArrayEnd();
                        rs.MoveNext();
                    }
                    writer.WriteArrayEnd();
                }

                // Rows for the same control name across several configs arrive together, newest
                // configid first, so only the first row per name is written; e.g. "X" in configs 1
                // and 4 yields just the config 4 type.
                var strQuery = "SELECT controlname, type FROM portal_generic_control WHERE configid IN " + GetConfigInClause() + " AND (verticalid = ? OR verticalid = 0) ORDER BY controlname, configid DESC";
                using (var rs = this.ExecuteQuery(strQuery, VerticalId)) {
                    writer.WriteArrayStart("GenericControls");
                    // Remembered so the field type list can drop the special field types when
                    // there are no generic controls to pick from.
                    if (rs.EOF) {
                        hasGenericControls = false;
                    } else {
                        hasGenericControls = true;
                        var controlName = string.Empty;
                        while (!rs.EOF) {
                            string currentControlName = rs.GetString("controlname");
                            if (currentControlName != controlName) {
                                // A missing type is written as "Generic Control".
                                var type = rs.GetString("type", "Generic Control");
                                writer.WriteArrayStart("array");
                                writer.Write(currentControlName);
                                writer.Write(type);
                                writer.WriteArrayEnd();
                                controlName = currentControlName;
                            }
                            rs.MoveNext();
                        }
                    }
                    writer.WriteArrayEnd();
                }

                strQuery = "SELECT fieldtype, typetext, hastext, hasfunc, hasquerystring, hashook, hasattribute, hasname FROM portal_mask_celltype ORDER BY fieldtype";
                using (var rs = this.ExecuteQuery(strQuery)) {
                    writer.WriteArrayStart("fieldtypes");
                    while (!rs.EOF) {
                        int fieldType = rs.GetInt("fieldtype");
                        if (IsFieldTypeVisible(fieldType)) {
                            // A field type is written only if it suits the target application and,
                            // when no generic controls exist, is not one of LegacyFormTools'
                            // special types.
                            if (hasGenericControls || !LegacyFormTools.IsSpecialFieldType(fieldType)) {
                                writer.WriteElementStart("element");
                                writer.Write("fieldType", fieldType);
                                writer.Write("typeText", rs.GetString("typetext"));
                                writer.Write("hasText", rs.GetBoolean("hastext"));
                                writer.Write("hasFunc", rs.GetBoolean("hasfunc"));
                                writer.Write("hasQueryString", rs.GetBoolean("hasquerystring"));
                                writer.Write("hasHook", rs.GetBoolean("hashook"));
                                writer.Write("hasAttribute", rs.GetBoolean("hasattribute"));
                                writer.Write("hasName", rs.GetBoolean("hasname"));
                                writer.WriteElementEnd();
                            }
                        }
                        rs.MoveNext();
                    }
                    writer.WriteArrayEnd();
                }

                using (var rs = this.ExecuteQuery("SELECT attrid, attrname FROM portal_mask_cellattr ORDER BY attrid")) {
                    writer.WriteArrayStart("fieldattr");
                    while (!rs.EOF) {
                        writer.WriteElementStart("array");
                        writer.Write("attrId", rs.GetInt("attrid"));
                        writer.Write("name", rs.GetString("attrname"));
                        writer.WriteElementEnd();
                        rs.MoveNext();
                    }
                    writer.WriteArrayEnd();
                }

                // On a GET the id comes from the query again; after Delete that mask no longer
                // exists, so MaskDef is written as 0.
                if (Request.ServerVariables["REQUEST_METHOD"] != "POST") {
                    MaskId = Request.QueryString.GetInt32("id");
                }

                strQuery = "SELECT maskname, configid, masktype, description, textgroupid, textid, hook, textgroupname, width, height FROM portal_mask WHERE maskid = ?";
                // Builds MaskDef with nested tabs, each holding its rows and, through WriteRowDef
                // and WriteCellDef, their cells.
                using (var rs = this.ExecuteQuery(strQuery, MaskId)) {
                    if (!rs.EOF) {
                        writer.WriteElementStart("MaskDef");
                        writer.Write("maskId", MaskId);
                        writer.Write("maskName", rs.GetString("maskname"));
                        writer.Write("maskType", rs.GetInt("masktype"));
                        writer.Write("description", rs.GetString("description"));
                        WriteString(rs.GetInt("textgroupid", int.MinValue), rs.GetInt("textid", int.MinValue), writer);

                        writer.WriteArrayStart("tabs");
                        // The owning config of the mask decides bReadonly below.
                        lastConfigId = rs.GetInt("configid");
                        // A mask without a text group name falls back to "net_mask_text".
                        var textGroupName = rs.GetString("textgroupname", "net_mask_text");
                        var strHook = rs.GetString("hook", string.Empty);
                        var width = rs.GetString("width");
                        var height = rs.GetString("height");
                        using (var rs1 = this.ExecuteQuery("SELECT tabid, labeltextgroupid, labeltextid, attributes, options FROM portal_mask_tab WHERE maskid = ? ORDER BY tabid", MaskId)) {
                            while (!rs1.EOF) {
                                int tabId = rs1.GetInt("tabid");
                                var itemAttributes = rs1.GetString("attributes", string.Empty);
                                var addInfo = rs1.GetString("options", string.Empty);
                                // Each tab is an element keyed by its tabid, in ascending tabid
                                // order.
                                writer.WriteElementStart(tabId.ToString(CultureInfo.CurrentCulture));
                                writer.Write("tabId", tabId);
                                WriteString(rs1.GetInt("labeltextgroupid", int.MinValue), rs1.GetInt("labeltextid", int.MinValue), writer);
                                writer.WriteArrayStart("rows");
                                WriteRowDef(MaskId, tabId, writer);
                                writer.WriteArrayEnd();
                                writer.Write("null", 0);
                                writer.Write("itemAttributes", itemAttributes);
                                writer.Write("addInfo1", addInfo);
                                writer.WriteElementEnd();
                                rs1.MoveNext();
                            }
                        }
                        writer.WriteArrayEnd();
                        // Single quotes in the hook are backslash-escaped before being written.
                        writer.Write("hook", strHook.Replace("'", "\\'"));
                        writer.Write("groupName", textGroupName);
                        writer.Write("width", width);
                        writer.Write("height", height);

                        writer.WriteElementEnd();
                    } else {
                        // A missing mask is signalled by MaskDef being the number 0 instead of an
                        // object.
                        writer.Write("MaskDef", 0);
                    }
                }
                // True when the mask belongs to another config or no mask was loaded.
                writer.Write("bReadonly", lastConfigId != ConfigId);
            }
        }

        /// <summary>
        /// In edit mode writes only the divMaskDef placeholder; otherwise renders the table of
        /// forms with buttons and a row for creating a new form.
        /// </summary>
        protected void WriteHtml() {
            if (_mode == "Edit") {
                Response.Write("<DIV id='divMaskDef' name='divMaskDef'></DIV>");
            } else {
                var select = string.Empty;
                var list = new List<LegacyForm>();
                // Sorted by name, then highest configid, then specific vertical before vertical 0,
                // so the first row per name is the one kept below; e.g. "A" in config 2 vertical 0
                // and config 2 vertical 7 keeps the vertical 7 row.
                var query = "SELECT maskid, maskname, portal_mask.description, portal_mask.configid, portal_config.name As ConfigName, verticalid FROM portal_mask, portal_config WHERE portal_mask.configid = portal_config.configid AND (verticalid = 0 OR verticalid = ?) AND portal_mask.configid IN " + GetConfigInClause() + " ORDER BY maskname, portal_mask.configid DESC, verticalid DESC";
                using (var rs = this.ExecuteQuery(query, VerticalId)) {
                    var tabName = string.Empty;
                    while (!rs.EOF) {
                        var maskName = rs.GetString("maskname");
                        // Later rows with the same name are skipped, so each name appears once.
                        if (maskName != tabName) {
                            tabName = maskName;
                            list.Add(new LegacyForm {
                                Id = rs.GetIntAsString("maskid"),
                                Name = maskName,
                                ConfigId = rs.GetInt("configid", -1),
                                ConfigName = rs.GetString("ConfigName"),
                                Descriptions = rs.GetString("description", string.Empty)
                            });
                        }
                        rs.MoveNext();
                    }
                }

                Response.Write("<TABLE class='u8-designer-table'><TR class='u8-designer-headline'>");
                Response.Write("<td style='width:150px'><B>Name</B></TD><td style='width:50px'></TD><td style='width:130px'><B>Configuration</B></TD>");
                Response.Write("<td style='width:300px'><B>Description</B></TR>");

                // Groups forms by config, highest ConfigId first; LINQ ordering is stable, so
                // names stay alphabetical inside each config.
                foreach (var item in list.OrderByDescending(lf => lf.ConfigId)) {
                    Response.Write("<TR><TD><B>" + HttpUtility.HtmlEncode(item.Name) + "</B></TD><TD align='center'>");
                    // Forms of the current config get edit and delete buttons; forms of other
                    // configs only get view and copy, matching the read-only flag in WriteScripts.
                    if (item.ConfigId == ConfigId) {
                        Response.Write("<TABLE><TR><TD>" + ImageTools.GetButtonHtml("edit", "editMask(" + item.Id + ");", null) + "</TD><TD>" + ImageTools.GetButtonHtml("delete", "deleteMask(" + item.Id + ");", null) + "</TD></TR></TABLE>");
                    } else {
                        Response.Write("<TABLE><TR><TD>" + ImageTools.GetButtonHtml("view", "editMask(" + item.Id + ");", null) + "</TD><TD>" + ImageTools.GetButtonHtml("copy", "copyMask(" + item.Id + ");", null) + "</TD></TR></TABLE>");
                    }
                    Response.Write("</TD><TD>" + HttpUtility.HtmlEncode(item.ConfigName) + "</TD><TD>" + HttpUtility.HtmlEncode(item.Descriptions) + "</TD></TR>");
                }
                Response.Write("<TR><TD><INPUT type='text' id='newMaskName' name='newMaskName' style='width:150px'></TD><TD align='center'>" + ImageTools.GetButtonHtml("add", "newMask();", null) + "</TD><TD align='right'>copy from:</TD><TD>");
                // The -1 value here is what OnLoad's New branch treats as creating an empty form.
                Response.Write("<SELECT id='selCopyFrom' name='selCopyFrom'><OPTION value='-1'>empty Form</option>");
                // Every listed form can serve as a copy source, including ones from other configs.
                select = string.Join(string.Empty, list.Select(l => "<OPTION value='" + HttpUtility.HtmlAttributeEncode(l.Id) + "'>" + HttpUtility.HtmlEncode(l.Name) + "</OPTION>"));
                Response.Write(select + "</SELECT>");
                Response.Write("</TD></TR>");
                Response.Write("</TABLE>");
            }
        }

        /// <summary>
        /// Writes a "text" array of text group id, text id and default text; when either id is
        /// int.MinValue, which callers pass for a null column, or no text row matches, it writes
        /// -1, -1 and an empty string.
        /// </summary>
        private void WriteString(int textGroupId, int textId, IChannelWriter writer) {
            writer.WriteArrayStart("text");

            if (textGroupId != int.MinValue && textId != int.MinValue) {
                using (var rs = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", textGroupId, textId)) {
                    if (!rs.EOF) {
                        writer.Write(textGroupId);
                        writer.Write(textId);
                        writer.Write(rs.GetString("default_text"));
                    } else {
                        writer.Write(-1);
                        writer.Write(-1);
                        writer.Write(string.Empty);
                    }
                }
            } else {
                writer.Write(-1);
                writer.Write(-1);
                writer.Write(string.Empty);
            }

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes one element per cell of a given mask, tab and row, keyed by fieldid in ascending
        /// order, with empty strings standing in for null text columns.
        /// </summary>
        private void WriteCellDef(int maskId, int tableId, int rowId, JsonWriter writer) {
            var query = "SELECT fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, ControlName FROM portal_mask_cell WHERE maskid = ? AND tabid = ? AND rownr = ? ORDER BY fieldid";
            using (var rs = this.ExecuteQuery(query, maskId, tableId, rowId)) {
                while (!rs.EOF) {
                    writer.WriteElementStart(rs.GetIntAsString("fieldid"));
                    writer.Write("cellId", rs.GetInt("fieldid"));
                    WriteString(rs.GetInt("textgroupid", int.MinValue), rs.GetInt("textid", int.MinValue), writer);
                    writer.Write("func", rs.GetString("func", string.Empty));
                    writer.Write("valueName", rs.GetString("valuename", string.Empty));
                    writer.Write("colspan", rs.GetInt("colspan"));
                    writer.Write("hook", rs.GetString("hook", string.Empty));
                    writer.Write("fieldType", rs.GetInt("fieldtype"));
                    writer.Write("flags", rs.GetInt("flags"));
                    writer.Write("attributes", rs.GetString("attributes", string.Empty));
                    writer.Write("queryString", rs.GetString("querystringarg", string.Empty));
                    writer.Write("itemAttributes", rs.GetString("itemattributes", string.Empty));
                    writer.Write("addInfo1", rs.GetString("addinfo1", string.Empty));
                    writer.Write("addInfo2", rs.GetString("addinfo2", string.Empty));
                    writer.Write("controlName", rs.GetString("ControlName", string.Empty));
                    writer.WriteElementEnd();
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Writes one element per row of a tab, keyed by rownr, each holding its cells; null
        /// processid and processoptions are written as -1.
        /// </summary>
        private void WriteRowDef(int maskId, int tableId, JsonWriter writer) {
            using (var rs = this.ExecuteQuery("SELECT rownr, attributes, processid, processoptions FROM portal_mask_row WHERE maskid = ? AND tabid = ? ORDER BY rownr", maskId, tableId)) {
                while (!rs.EOF) {
                    var rowId = rs.GetInt("rownr");
                    var processId = rs.GetInt("processid", -1);
                    var processOptions = rs.GetInt("processoptions", -1);
                    writer.WriteElementStart(rowId.ToString(CultureInfo.CurrentCulture));
                    writer.Write("rowId", rowId);
                    writer.Write("attributes", rs.GetString("attributes", string.Empty));
                    writer.WriteArrayStart("cells");
                    WriteCellDef(maskId, tableId, rowId, writer);
                    writer.WriteArrayEnd();
                    writer.Write("processId", processId);
                    writer.Write("processOptions", processOptions);
                    writer.WriteElementEnd();
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Tablet targets see only field types 1000 to 1999, all other targets only types below
        /// 1000; e.g. 1005 appears only for tablets and 2000 for neither.
        /// </summary>
        private bool IsFieldTypeVisible(int fieldType) {
            if (Session.TargetApplication == "tablet") {
                return fieldType >= 1000 && fieldType < 2000;
            }
            return fieldType < 1000;
        }

        /// <summary>
        /// One row of the form list; Id is kept as a string because it is concatenated into script
        /// calls and option values.
        /// </summary>
        private class LegacyForm {
            public string Name { get; set; }
            public int ConfigId { get; set; }
            public string ConfigName { get; set; }
            public string Id { get; set; }
            public string Descriptions { get; set; }
        }
    }
}
