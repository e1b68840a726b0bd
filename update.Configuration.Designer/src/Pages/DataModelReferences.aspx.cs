/*
 * Builds the data, as script variables, for a page that lists where data-model tables and fields
 * are referenced by units. OnLoad reads the mode and ids from the query string on a GET.
 * WriteScripts then runs up to three queries and writes each result as nested JSON arrays. "Table"
 * mode shows the references to one table and, optionally, to all of its fields. "Field" mode shows
 * the references to one field. Any other mode lists references to deleted tables and deleted
 * fields. Both usage lists are grouped as they are streamed, using the row order of the queries.
 */
using System;

using System.Data;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    using System;

    /// <summary>
    /// All queries are limited to the current ConfigId, and to the current VerticalId or vertical
    /// 0.
    /// </summary>
    public class DataModelReferences
      : DesignerPage
    {
        private string _mode;
        private int _tableId;
        private int _fieldId;
        private string _allFields;
        private string _fieldsOfDeletedTables;

        /// <summary>
        /// ( Page_Load )
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // On a POST none of the fields are set, so _mode stays null and WriteScripts takes the
            // deleted-items branches.
            if (this.Request.ServerVariables["REQUEST_METHOD"] != "POST")
            {
                // The -1 ids and empty strings set just below are the values written out when a
                // mode does not use them.
                this._mode = this.Request.QueryString.GetString("Mode", string.Empty);

                this._tableId = -1;
                this._fieldId = -1;
                this._allFields = string.Empty;
                this._fieldsOfDeletedTables = string.Empty;

                if (_mode == "Table" || _mode == "Field")
                {
                    this._tableId = this.Request.QueryString.GetInt32("tableid");

                    // "Field" mode needs a field id, while "Table" mode only needs the "fields"
                    // switch. "all" there also turns on the field-usage list.
                    if (_mode == "Field")
                        this._fieldId = this.Request.QueryString.GetInt32("fieldid");
                    else if (_mode == "Table")
                        this._allFields = this.Request.QueryString.GetString("fields");
                }
                else
                    this._fieldsOfDeletedTables = this.Request.QueryString.GetString("fieldsofdeletedtables");
            }
        }

        /// <summary>
        /// write response from DataModelReferences.aspx
        /// </summary>
        protected void WriteScripts()
        {
            // EmitRootAsVar makes the writer emit the root as a script variable, so the page's
            // script can read sMode, aTableUsages and the rest directly.
            using (var writer = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                RecordSet recordSet = null;
                var sql = string.Empty;

                writer.Write("sMode", this._mode);
                writer.Write("nTableId", this._tableId);
                writer.Write("nFieldId", this._fieldId);
                writer.Write("sAllFields", this._allFields);
                writer.Write("sFieldsOfDeletedTables", this._fieldsOfDeletedTables);

                //
                // TableUsages
                //
                var suppressTableUsages = false;
                // This query keeps a single table, so every row has the same tableid even though
                // it is not ordered by it.
                if (this._mode == "Table")
                {
                    sql = "SELECT portal_tableusage.tableid, UnitType, Role, Name, SubName, Id, og, tablename, Deleted FROM portal_tableusage, portal_table WHERE portal_tableusage.configid = ? AND (portal_tableusage.verticalid = ? OR portal_tableusage.verticalid = 0) AND portal_table.tableid = portal_tableusage.tableid AND portal_tableusage.tableid = ? ORDER BY UnitType, Name, SubName, Role";
                    recordSet = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId, this._tableId });
                }
                else if (this._mode == "Field")
                {
                    // In field mode no table-usage query runs and recordSet stays null. The flag
                    // keeps the using block below from touching it.
                    suppressTableUsages = true;
                }
                else
                {
                    // Ordered by tableid first, so all references to one deleted table arrive next
                    // to each other. The grouping loop below relies on that.
                    sql = "SELECT portal_tableusage.tableid, UnitType, Role, Name, SubName, Id, og, tablename, Deleted FROM portal_tableusage, portal_table WHERE portal_tableusage.configid = ? AND (portal_tableusage.verticalid = ? OR portal_tableusage.verticalid = 0) AND portal_table.tableid = portal_tableusage.tableid AND portal_table.deleted <> 0 ORDER BY portal_tableusage.tableid, UnitType, Name, SubName, Role";
                    recordSet = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId });
                }

                var tableid = 0;

                // A suppressed list is written as the number 0 instead of an array, so the client
                // has to handle both shapes.
                if (suppressTableUsages)
                    writer.Write("aTableUsages", 0);
                else
                    using (recordSet)
                    {
                        writer.WriteArrayStart("aTableUsages");


                        // -1 means no table group is open yet. Real table ids are taken to be at
                        // least 0.
                        tableid = -1;
                        while (!recordSet.EOF)
                        {
                            var newTableId = recordSet.GetInt("tableid");
                            // Starts a new table group when the id changes. For rows with tableid
                            // 5, 5, 7, the loop writes two elements: table 5 with two refs and
                            // table 7 with one.
                            if (newTableId != tableid)
                            {
                                // Before the next group opens, the previous group's refs array and
                                // table element are closed. This is skipped for the very first
                                // row.
                                if (tableid != -1)
                                {
                                    writer.WriteArrayEnd(); // refs
                                    writer.WriteElementEnd(); // element
                                }
                                writer.WriteElementStart("element");
                                writer.Write("tableid", newTableId);
                                writer.Write("og", recordSet.GetString("og"));
                                writer.Write("tablename", recordSet.GetString("tablename"));
                                writer.Write("deleted", recordSet.GetInt("Deleted", 0));
                                writer.WriteArrayStart("refs");
                                tableid = newTableId;
                            }

                            // Each row becomes one reference inside the current table's refs
                            // array.
                            writer.WriteElementStart("element");
                            writer.Write("unittype", recordSet.GetString("UnitType"));
                            writer.Write("role", recordSet.GetString("Role"));
                            writer.Write("name", recordSet.GetString("Name"));
                            writer.Write("subname", recordSet.GetString("SubName"));
                            writer.Write("id", recordSet.GetInt("id"));
                            writer.WriteElementEnd();
                            recordSet.MoveNext();
                        }
                        // Closes the last open group. With no rows nothing was opened, so only the
                        // outer array is closed.
                        if (tableid > -1)
                        {
                            writer.WriteArrayEnd(); // refs
                            writer.WriteElementEnd(); // element
                        }
                        writer.WriteArrayEnd();

                    }


                //
                // FieldUsages
                //
                var suppressFieldUsages = false;
                if (this._mode == "Table")
                {
                    // Field usages are listed in table mode only when the caller asked for "all".
                    // Otherwise the list is written as 0.
                    if (this._allFields == "all")
                    {
                        sql = "SELECT portal_fieldusage.tableid, portal_fieldusage.fieldid, portal_field.UniqueFieldId, UnitType, Role, Name, SubName, Id, og, tablename, portal_field.fieldname, portal_field.Deleted FROM portal_fieldusage, portal_table, portal_field WHERE portal_fieldusage.configid = ? AND (portal_fieldusage.verticalid = ? OR portal_fieldusage.verticalid = 0) AND portal_table.tableid = portal_fieldusage.tableid AND portal_table.tableid = portal_field.tableid AND portal_fieldusage.fieldid = portal_field.fieldid AND portal_table.tableid = ? ORDER BY portal_fieldusage.tableid, portal_field.uniquefieldid, UnitType, Name, SubName, Role";
                        recordSet = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId, _tableId });
                    }
                    else
                        suppressFieldUsages = true;
                }
                else if (this._mode == "Field")
                {
                    sql = "SELECT portal_fieldusage.tableid, portal_fieldusage.fieldid, portal_field.UniqueFieldId, UnitType, Role, Name, SubName, Id, og, tablename, portal_field.fieldname, portal_field.Deleted FROM portal_fieldusage, portal_table, portal_field WHERE portal_fieldusage.configid = ? AND (portal_fieldusage.verticalid = ? OR portal_fieldusage.verticalid = 0) AND portal_table.tableid = portal_fieldusage.tableid AND portal_table.tableid = portal_field.tableid AND portal_fieldusage.fieldid = portal_field.fieldid AND portal_table.tableid = ? AND portal_fieldusage.fieldid = ? ORDER BY portal_fieldusage.tableid, portal_field.uniquefieldid, UnitType, Name, SubName, Role";
                    recordSet = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId, this._tableId, this._fieldId });
                }
                else
                {
                    // Lists references to deleted fields, ordered by tableid and then
                    // uniquefieldid, so that the rows for each table and each field arrive
                    // together.
                    sql = "SELECT portal_fieldusage.tableid, portal_fieldusage.fieldid, portal_field.UniqueFieldId, UnitType, Role, Name, SubName, Id, og, tablename, portal_field.fieldname, portal_field.Deleted FROM portal_fieldusage, portal_table, portal_field WHERE portal_fieldusage.configid = ? AND (portal_fieldusage.verticalid = ? OR portal_fieldusage.verticalid = 0) AND portal_table.tableid = portal_fieldusage.tableid AND portal_table.tableid = portal_field.tableid AND portal_fieldusage.fieldid = portal_field.fieldid AND portal_field.deleted <> 0";

                    // Unless fieldsofdeletedtables is "yes", fields of deleted tables are left
                    // out, since a deleted field is then reported only when its table still
                    // exists.
                    if (this._fieldsOfDeletedTables != "yes")
                        sql += " AND (portal_table.deleted = 0 OR portal_table.deleted IS NULL)";

                    sql += " ORDER BY portal_fieldusage.tableid, portal_field.uniquefieldid, UnitType, Name, SubName, Role";
                    recordSet = this.ExecuteQuery(sql, new object[] { ConfigId, VerticalId });
                }


                // -999 means no field group is open, just as -1 does for tables. The two sentinels
                // are tested independently.
                int fieldid = -999;
                tableid = -1;

                if (suppressFieldUsages)
                    writer.Write("aFieldUsages", 0);
                else
                    using (recordSet)
                    {
                        writer.WriteArrayStart("aFieldUsages");
                        while (!recordSet.EOF)
                        {
                            var newTableId = recordSet.GetInt("tableid");
                            var newFieldId = recordSet.GetInt("fieldid");

                            // A table change closes four levels in order: refs, field element,
                            // fields array, table element. Writing them in any other order would
                            // leave the JSON nested wrongly.
                            if (newTableId != tableid)
                            {
                                if (tableid != -1)
                                {
                                    writer.WriteArrayEnd(); // refs
                                    writer.WriteElementEnd(); // element
                                    writer.WriteArrayEnd(); // fields
                                    writer.WriteElementEnd(); // element
                                }
                                writer.WriteElementStart("element");
                                writer.Write("tableid", newTableId);
                                writer.Write("og", recordSet.GetString("og"));
                                writer.Write("tablename", recordSet.GetString("tablename"));
                                writer.WriteArrayStart("fields");
                                tableid = newTableId;
                                // Resetting the field sentinel makes the first row of a new table
                                // always open a new field group, even if its fieldid equals the
                                // previous table's last one.
                                fieldid = -999;
                            }

                            // Within one table, a new fieldid closes the previous field's refs and
                            // element, then opens the next field.
                            if (fieldid != newFieldId)
                            {
                                if (fieldid != -999)
                                {
                                    writer.WriteArrayEnd(); // refs
                                    writer.WriteElementEnd(); // element
                                }
                                writer.WriteElementStart("element");
                                writer.Write("fieldid", recordSet.GetInt("fieldid"));
                                writer.Write("uniquefieldid", recordSet.GetInt("uniquefieldid"));
                                writer.Write("name", recordSet.GetString("fieldname"));
                                writer.Write("deleted", recordSet.GetInt("Deleted", 0));
                                writer.WriteArrayStart("refs");
                                fieldid = newFieldId;
                            }

                            writer.WriteElementStart("element");
                            writer.Write("unittype", recordSet.GetString("UnitType"));
                            writer.Write("role", recordSet.GetString("Role"));
                            writer.Write("name", recordSet.GetString("Name"));
                            writer.Write("subname", recordSet.GetString("SubName"));
                            writer.Write("id", recordSet.GetInt("id"));
                            writer.WriteElementEnd();
                            recordSet.MoveNext();
                        }
                        // Closes the last field and the last table group. This runs only if at
                        // least one row was read.
                        if (tableid > -1)
                        {
                            writer.WriteArrayEnd(); // refs
                            writer.WriteElementEnd(); // element
                            writer.WriteArrayEnd(); // fields
                            writer.WriteElementEnd(); // element
                        }
                        writer.WriteArrayEnd();
                    }

                //
                // InfoAreas
                //
                sql = "SELECT tableid, og, tablename, Deleted FROM portal_table WHERE (verticalid = ? OR verticalid = 0) ORDER BY og, tableid";
                // The info areas are every table of the current vertical or vertical 0, deleted
                // ones included, with the deleted flag defaulting to 0.
                using (recordSet = this.ExecuteQuery(sql, new object[] { VerticalId }))
                {
                    writer.WriteArrayStart("aInfoAreas");
                    while (!recordSet.EOF)
                    {
                        writer.WriteElementStart("element");
                        writer.Write("tableid", recordSet.GetInt("tableid"));
                        writer.Write("og", recordSet.GetString("og"));
                        writer.Write("name", recordSet.GetString("tablename"));
                        writer.Write("deleted", recordSet.GetInt("Deleted", 0));
                        writer.WriteElementEnd();
                        recordSet.MoveNext();
                    }
                    writer.WriteArrayEnd();
                }
            }
        }
    }
}
