/*
 * Lists, adds, copies and deletes document groups for the current configuration and vertical, and
 * renders them as an HTML table. OnLoad reads the action mode, group id and name from the query
 * string. WriteHtml must run after OnLoad: it first applies the requested action in a transaction,
 * then lists the visible groups under one header row per table, writing each row through
 * WriteDocGroup. Last, it writes a form for adding a new group. The fields are shared state
 * between these steps, and the record set field is reused for several queries in turn.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using update.Configuration.Data;
    using update.Configuration.Designer.Data;
    using update.Configuration.Designer.Lib;

    /// <summary>
    /// Designer page whose fields carry the query-string values from OnLoad into WriteHtml.
    /// </summary>
    public class DocumentGroups : DesignerPage
    {
        /// <summary>
        /// Source group of a Copy and target group of a Delete.
        /// </summary>
        private int _docGroupId;
        /// <summary>
        /// Table id of the previous list row, so that a header row is written only when the table
        /// changes.
        /// </summary>
        private int _lastTableId;
        /// <summary>
        /// Identity of the group created by Copy; the copied child rows are re-keyed to it.
        /// </summary>
        private int _newDocGroupId;
        /// <summary>
        /// In Add, the table id from the query string; while listing, the table of the current row.
        /// </summary>
        private int _tableId;
        /// <summary>
        /// Shared record set: it holds the grouped list, then each table-header lookup, then the
        /// info-area options, and each query replaces the last.
        /// </summary>
        private RecordSet _rs;
        /// <summary>
        /// Computed once in OnLoad and appended as the config filter of the grouped list query.
        /// </summary>
        private string _configInString;
        private string _docGroupName;
        /// <summary>
        /// "Add", "Copy" or "Delete" runs that action; any other value, including none, only
        /// renders.
        /// </summary>
        private string _modus;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this._configInString = this.GetConfigInClause();

            this._modus = this.Request.QueryString.GetString("modus");
            this._docGroupId = this.Request.QueryString.GetInt32("id");
            this._docGroupName = this.Request.QueryString.GetString("name");
        }

        /// <summary>
        /// Looks a group up by name in one given config, limited to vertical 0 or the current
        /// vertical, and writes one table row from the first match. If nothing matches, nothing is
        /// written.
        /// </summary>
        public void WriteDocGroup(string groupName, int docConfigId)
        {
            var rs = this.ExecuteQuery(
                "SELECT docgroupid, portal_docs_group.name, " +
                "portal_docs_group.description, portal_config.name AS ConfigName FROM portal_docs_group, portal_config " +
                "WHERE portal_docs_group.configid = portal_config.configid " +
                "AND portal_docs_group.configid = ? AND portal_docs_group.name = ? " +
                "AND (portal_docs_group.verticalid = 0 OR portal_docs_group.verticalid = ?)",
                docConfigId,
                groupName,
                this.VerticalId);

            if (!rs.EOF)
            {
                var id = rs.GetInt("docgroupid");
                var name = rs.GetString("name");
                this.Response.Write("<tr><td><b>" + HttpUtility.HtmlEncode(name ?? string.Empty) + "</b></td><td><table><tr><td align=center>");
                // Groups owned by the current config get edit and delete buttons with the config
                // name in bold. Groups that come from another config are read-only, with view and
                // copy buttons.
                if (docConfigId == this.ConfigId)
                {
                    this.Response.Write(ImageTools.GetButtonHtml("edit", "goto_docgroup (" + Convert.ToString(id, CultureInfo.CurrentCulture) + ")", null));
                    this.Response.Write("</td><td>" + ImageTools.GetButtonHtml("delete", "delete_docgroup(" + Convert.ToString(id) + ")", null));
                    this.Response.Write("</td></tr></table></td><td><b>" + HttpUtility.HtmlEncode(rs.GetString("ConfigName") ?? string.Empty) + "</b></td>");
                }
                else
                {
                    this.Response.Write(ImageTools.GetButtonHtml("view", "goto_docgroup (" + Convert.ToString(id) + ")", null));
                    // The name sits inside a single-quoted JavaScript literal in the click
                    // handler, so it is JavaScript-encoded there and HTML-encoded only where it is
                    // shown as text.
                    this.Response.Write("</td><td>" + ImageTools.GetButtonHtml("copy", "add_docgroup(" + Convert.ToString(id) + ", '" + HttpUtility.JavaScriptStringEncode(name ?? string.Empty) + "');", null));
                    this.Response.Write("</td></tr></table></td><td>" + HttpUtility.HtmlEncode(rs.GetString("ConfigName") ?? string.Empty) + "</td>");
                }
                this.Response.Write("<td>" + HttpUtility.HtmlEncode(rs.GetString("description") ?? string.Empty) + "</td></tr>");
            }
        }

        /// <summary>
        /// True when a group with this name exists in the current config, in vertical 0 or the
        /// current vertical. Add and Copy use it to avoid creating duplicates.
        /// </summary>
        public bool ExistsGroup(string groupName)
        {
            var rs = this.ExecuteQuery(
                "SELECT docgroupid FROM portal_docs_group WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid = ? ",
                groupName,
                this.VerticalId,
                this.ConfigId);
            return !rs.EOF;
        }

        protected void WriteHtml()
        {
            List<DocGroups> list;
            if (this._modus == "Add")
            {
                using (var transaction = this.BeginTransaction())
                {
                    // Name and table id are read again here; the table id is read only for Add.
                    this._docGroupName = this.Request.QueryString.GetString("name");
                    this._tableId = this.Request.QueryString.GetInt32("tableid");
                    // An empty name or an existing name skips the insert, and the transaction
                    // still commits with no change.
                    if (!string.IsNullOrEmpty(this._docGroupName) && !this.ExistsGroup(this._docGroupName))
                    {
                        var q1 = "VALUES (";
                        // The insert statement is passed in two pieces, here a VALUES list for
                        // config, vertical, name and table id.
                        this.ExecuteIdentityInsert(
                            "portal_docs_group",
                            "docgroupid",
                            "configid, verticalid, name, tableid",
                            q1,
                            "?,?,?,?)",
                            this.ConfigId,
                            this.VerticalId,
                            this._docGroupName,
                            this._tableId);
                    }

                    transaction.Commit();
                }
            }
            else if (this._modus == "Copy")
            {
                using (var transaction = this.BeginTransaction())
                {
                    // Copy gives the new group the name from the query string and uses the
                    // query-string id as the source; if that name already exists, nothing is
                    // copied.
                    if (!this.ExistsGroup(this._docGroupName))
                    {
                        var q1 = "SELECT ";
                        // INSERT … SELECT takes the table id and description from the source
                        // group, while config, vertical and name come from this page. The identity
                        // it returns is used to key the child rows.
                        this._newDocGroupId = this.ExecuteIdentityInsert(
                            "portal_docs_group",
                            "docgroupid",
                            "configid, verticalid, name, tableid, description",
                            q1,
                            "?,?,?,tableid,description FROM portal_docs_group WHERE docgroupid = ?",
                            this.ConfigId,
                            this.VerticalId,
                            this._docGroupName,
                            this._docGroupId);

                        // The documents, their fields and their formats are copied with the new
                        // group id, keeping their nr values, all before the single commit.
                        this.ExecuteStatement(
                            "INSERT INTO portal_docs (docgroupid, nr, formatname, textgroupid,textid) " +
                            "SELECT ?, nr, formatname, textgroupid, textid FROM portal_docs WHERE docgroupid = ?",
                            this._newDocGroupId,
                            this._docGroupId);
                        this.ExecuteStatement(
                            "INSERT INTO portal_docs_fields (docgroupid, docnr, nr, fieldid) " +
                            "SELECT ?, docnr, nr, fieldid FROM portal_docs_fields WHERE docgroupid = ?",
                            this._newDocGroupId,
                            this._docGroupId);
                        this.ExecuteStatement(
                            "INSERT INTO portal_docs_formats (docgroupid, nr, langid, mmformatname) " +
                            "SELECT ?, nr, langid, mmformatname FROM portal_docs_formats WHERE docgroupid = ?",
                            this._newDocGroupId,
                            this._docGroupId);
                    }

                    transaction.Commit();
                }
            }
            else if (this._modus == "Delete")
            {
                this._docGroupId = this.Request.QueryString.GetInt32("id");
                using (var transaction = this.BeginTransaction())
                {
                    // Delete goes ahead only when the group belongs to the current config and to
                    // vertical 0 or the current vertical, so a group seen from another config
                    // cannot be removed here.
                    var ownerRs = this.ExecuteQuery(
                        "SELECT docgroupid FROM portal_docs_group WHERE docgroupid = ? AND configid = ? AND (verticalid = 0 OR verticalid = ?)",
                        this._docGroupId,
                        this.ConfigId,
                        this.VerticalId);
                    if (!ownerRs.EOF)
                    {
                        // Child rows are removed first (formats, fields, documents) and the group
                        // row last.
                        this.ExecuteStatement("DELETE FROM portal_docs_formats WHERE docgroupid = ?", this._docGroupId);
                        this.ExecuteStatement("DELETE FROM portal_docs_fields WHERE docgroupid = ?", this._docGroupId);
                        this.ExecuteStatement("DELETE FROM portal_docs WHERE docgroupid = ?", this._docGroupId);
                        this.ExecuteStatement("DELETE FROM portal_docs_group WHERE docgroupid = ?", this._docGroupId);
                    }

                    transaction.Commit();
                }
            }

            /* Build group list */
            this._rs = this.ExecuteQuery(
                "SELECT tableid, name, MAX(configid) AS configid FROM portal_docs_group " +
                "WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + this._configInString + " GROUP BY tableid, name ORDER by tableid, name",
                this.VerticalId);
            // The grouped query keeps one row per table and name, carrying the highest config id;
            // for example, a name defined in configs 1 and 3 becomes one row with config 3, which
            // WriteDocGroup then loads.
            list = new List<DocGroups>();
            // With no groups, no table is written at all, but the add form below still is.
            if (!this._rs.EOF)
            {
                // The rows are copied into a list first because the loop below reassigns the
                // shared record set for header lookups.
                while (!this._rs.EOF)
                {
                    list.Add(
                        new DocGroups 
                        {
                            TableId = this._rs.GetInt("tableid"), 
                            Name = this._rs.GetString("name"), 
                            ConfigId = this._rs.GetInt("configid") 
                        });
                    this._rs.MoveNext();
                }

                this.Response.Write("<table class='u8-designer-table' width=600>");
                this.Response.Write("<col width=100><col width=50><col width=150><col width=300>");
                this.Response.Write("<tr class='u8-designer-headline'><td><b>Doc-Group</b></td><td></td><td><b>Configuration</b></td><td><b>Description</b></td></tr>");
                this.Response.Write("<tr class='u8-designer-hr'><td colspan='4'></td></tr>");

                // Any real table id differs from -1, so the first row always gets a header.
                this._lastTableId = -1;
                foreach (var t in list)
                {
                    this._tableId = t.TableId;

                    // Rows come sorted by table id, so each table gets exactly one header.
                    if (this._tableId != this._lastTableId)
                    {
                        this.Response.Write("<tr class='u8-designer-headline'><td colspan=4>");

                        // The header shows the table name and og, or "unknown tableid N" when the
                        // table row is missing.
                        this._rs = this.ExecuteQuery("SELECT og, tablename FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND tableid = ?", this.VerticalId, this._tableId);
                        if (!this._rs.EOF)
                        {
                            this.Response.Write("&nbsp;<b>" + HttpUtility.HtmlEncode(this._rs.GetString("tablename") ?? string.Empty) + " (" + HttpUtility.HtmlEncode(this._rs.GetString("og") ?? string.Empty) + ")</b>");
                        }
                        else
                        {
                            this.Response.Write("unknown tableid " + Convert.ToString(this._tableId));
                        }

                        this.Response.Write("</td></tr>");

                        this._lastTableId = this._tableId;
                    }

                    // One further query runs for each listed group.
                    this.WriteDocGroup(t.Name, t.ConfigId);
                }

                this.Response.Write("<tr class='u8-designer-hr'><td colspan='4'></td></tr>");
                this.Response.Write("</table>");
            }

            // Add form: a name box, an info-area select filled from non-deleted tables sorted by
            // og, and a button that calls new_docgroup().
            this.Response.Write("<table class='u8-designer-headline' width=600><tr><td>&nbsp;<b>Name:</b></td>");
            this.Response.Write("<td><input type='text' name='docgroupname' id='docgroupname'></td><td>&nbsp;<b>InfoArea:</b></td>");
            this.Response.Write("<td><select id='infoarea' name='infoarea'>"); 
            this._rs = this.ExecuteQuery("SELECT tablename, og, tableid FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND (Deleted Is Null OR Deleted <> 1) ORDER BY og", this.VerticalId);
            while (!this._rs.EOF)
            {
                this.Response.Write("<option value=" + this._rs.GetIntAsString("tableid") + ">" + HttpUtility.HtmlEncode(this._rs.GetString("tablename") ?? string.Empty) + " (" + HttpUtility.HtmlEncode(this._rs.GetString("og") ?? string.Empty) + ")</option>");
                this._rs.MoveNext();
            }

            this.Response.Write("</select></td><td>");

            this.Response.WriteButton("Add", "new_docgroup();", "btnAdd");
            this.Response.Write("</td></tr></table>");
        }
        #region Nested type: DocGroups
        /// <summary>
        /// One row of the grouped list: table, name and the highest config id that defines it.
        /// </summary>
        private class DocGroups
        {
            public int TableId { get; set; }
            public string Name { get; set; }
            public int ConfigId { get; set; }
        }
        #endregion
    }
}
