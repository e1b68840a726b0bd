/*
 * Answers name-list requests for designer configuration objects such as searches, wizards,
 * queries, filters, forms, tree views and processes. Each public method delegates to a private
 * writer that runs one SELECT DISTINCT query through the inherited lazy Connection. It streams the
 * names as a flat "data" array of strings. Every query keeps rows whose vertical id is 0 or the
 * session vertical and whose config id lies in the session's configuration hierarchy, and it sorts
 * by the name column. LegacyChannel opens the connection on first use and closes it in PostInvoke
 * after each invoked method, so all reads of one call share a single connection.
 */
namespace update.Configuration.Designer.Channels
{
    using System.Diagnostics.CodeAnalysis;

    using update.Lib;
    using update.Configuration.Data;
    using update.Configuration.Designer.Data;
    using update.Web.Base.Contracts;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    ///   <para>Main data channel.</para>
    /// </summary>
    [Channel]
    public sealed class MainChannel : LegacyChannel
    {
        /// <summary>
        ///   <para>Returns all search and lists with the given table id.</para>
        /// </summary>
        /// <param name="id">
        ///   <para>The requested table id or -1 to get all search and lists.</para>
        /// </param>
        [ChannelMethod]
        public void GetSearchAndListName(IChannelWriter writer, int id)
        {
            // A negative id lists names for every table; a non-negative id restricts the list to
            // that table.
            WriteSearchAndList(writer, id);
        }

        /// <summary>
        ///   <para>Returns all wizards available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetWizard(IChannelWriter writer)
        {
            // Passing -1 always selects the all-tables query branch, so no table filter is
            // applied.
            this.WriteObject(writer, -1, "portal_wizard", "name");
        }

        /// <summary>
        ///   <para>Returns all queries available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetQuery(IChannelWriter writer)
        {
            // Queries and filters share portal_query: queries are the rows with no table id,
            // filters the rows with one.
            WriteQueryNames(writer);
        }

        /// <summary>
        ///   <para>Returns all statistics available.</para>
        /// </summary>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Analyse", Justification = "Method name generated from unit type.")]
        public void GetAnalyse(IChannelWriter writer)
        {
            this.WriteObject(writer, -1, "portal_stat", "name");
        }

        /// <summary>
        ///   <para>Returns all forms available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetForm(IChannelWriter writer)
        {
            WriteForms(writer);
        }

        /// <summary>
        ///   <para>Returns all tree views with the given table id.</para>
        /// </summary>
        /// <param name="id">
        ///   <para>The requested table id or -1 to get all tree views.</para>
        /// </param>
        [ChannelMethod]
        public void GetTreeViewName(IChannelWriter writer, int id)
        {
            this.WriteObject(writer, id, "portal_treeview", "treeviewname");
        }

        /// <summary>
        ///   <para>Returns all table captions with the given table id.</para>
        /// </summary>
        /// <param name="id">
        ///   <para>The requested table id or -1 to get all table captions.</para>
        /// </param>
        [ChannelMethod]
        public void GetTableCaptionName(IChannelWriter writer, int id)
        {
            this.WriteObject(writer, id, "portal_table_caption", "tablecaptionname");
        }

        /// <summary>
        ///   <para>Returns all timelines available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetTimeLineName(IChannelWriter writer)
        {
            this.WriteObject(writer, -1, "portal_timeline", "name");
        }

        /// <summary>
        ///   <para>Returns all field groups with the given table id.</para>
        /// </summary>
        /// <param name="id">
        ///   <para>The requested table id or -1 to get all field groups.</para>
        /// </param>
        [ChannelMethod]
        public void GetFieldGroupName(IChannelWriter writer, int id)
        {
            // Field groups carry their table id on a joined info table, so this cannot go through
            // the single-table WriteObject helper.
            this.WriteFieldGroup(writer, id);
        }

        /// <summary>
        ///   <para>Returns all expands available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetExpandName(IChannelWriter writer, int id)
        {
            // Unlike the other parameterless lists, the caller's id is forwarded, so a
            // non-negative id filters expand names by table.
            this.WriteObject(writer, id, "portal_tableconfig", "expandname");
        }

        /// <summary>
        ///   <para>Returns all header groups available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetHeaderGroupName(IChannelWriter writer, int id)
        {
            this.WriteObject(writer, id, "portal_headergroup", "name");
        }

        /// <summary>
        ///   <para>Returns all filters with the given table id.</para>
        /// </summary>
        /// <param name="id">
        ///   <para>The requested table id or -1 to get all filters.</para>
        /// </param>
        [ChannelMethod]
        public void GetFilterName(IChannelWriter writer, int id)
        {
            this.WriteFilter(writer, id);
        }

        /// <summary>
        ///   <para>Returns all processes available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetProcessName(IChannelWriter writer)
        {
            // Process-related lists pass upper-case table names, which are concatenated into the
            // SQL text exactly as written.
            this.WriteObject(writer, -1, "PORTAL_PROC", "name");
        }

        /// <summary>
        ///   <para>Returns all process steps available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetProcessStepName(IChannelWriter writer)
        {
            this.WriteObject(writer, -1, "PORTAL_PROC_STEP", "name");
        }

        /// <summary>
        ///   <para>Returns all wizard asks available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetProcessAskName(IChannelWriter writer)
        {
            this.WriteObject(writer, -1, "PORTAL_WIZARDASK", "wizardaskname");
        }

        /// <summary>
        ///   <para>Returns all wizard continues available.</para>
        /// </summary>
        [ChannelMethod]
        public void GetProcessContinueName(IChannelWriter writer)
        {
            this.WriteObject(writer, -1, "PORTAL_WIZCONT", "name");
        }

        /// <summary>
        /// Generic name lister: tableName and columnName are inserted into the SQL text, while the
        /// vertical and table ids are bound to the "?" placeholders in the order given. For
        /// example, GetTreeViewName(writer, 12) selects distinct treeviewname values from
        /// portal_treeview for the session vertical or vertical 0, the hierarchy's config ids, and
        /// tableid 12.
        /// </summary>
        private void WriteObject(IChannelWriter writer, int tableId, string tableName, string columnName)
        {
            RecordSet recordSet;

            // The IN list is built once from the session's configuration hierarchy and reused in
            // whichever query branch runs.
            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            // A table id of 0 still counts as a filter; only negative ids skip the tableid
            // condition and its second bound parameter.
            if (tableId >= 0)
            {
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT " + columnName + " FROM " + tableName + " WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND tableid = ? ORDER BY " + columnName, Session.VerticalId, tableId);
            }
            else
            {
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT " + columnName + " FROM " + tableName + " WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + inClause + " ORDER BY " + columnName, Session.VerticalId);
            }

            // Names are written as bare strings in query order; an empty result still yields an
            // empty "data" array.
            writer.WriteArrayStart("data");

            // The record set is read forward only, with each row advanced by MoveNext until EOF.
            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString(columnName));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }

        private void WriteSearchAndList(IChannelWriter writer, int tableId)
        {
            RecordSet recordSet;

            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            if (tableId >= 0)
            {
                // The argument order must follow the placeholders: vertical id first, then table
                // id.
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_searchandlist WHERE(verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND tableid = ? ORDER BY name", Session.VerticalId, tableId);
            }
            else
            {
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_searchandlist WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " ORDER BY name", Session.VerticalId);
            }

            writer.WriteArrayStart("data");

            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString("name"));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }

        private void WriteFieldGroup(IChannelWriter writer, int tableId)
        {
            RecordSet recordSet;

            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            if (tableId >= 0)
            {
                // With a table id, groups are matched through portal_fieldgroup_info on groupid,
                // and DISTINCT collapses a group that appears in several info rows to one name.
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_fieldgroup, portal_fieldgroup_info WHERE portal_fieldgroup.groupid = portal_fieldgroup_info.groupid AND (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND tableid = ? ORDER BY name", Session.VerticalId, tableId);
            }
            else
            {
                // Without a table id, the info table is not joined, so groups with no info rows
                // are listed too.
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_fieldgroup WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " ORDER BY name", Session.VerticalId);
            }

            writer.WriteArrayStart("data");

            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString("name"));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }

        private void WriteQueryNames(IChannelWriter writer)
        {
            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            // Only rows whose tableid is NULL count as queries here; the single placeholder takes
            // the session vertical.
            RecordSet recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_query WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND tableid IS NULL ORDER BY name", Session.VerticalId);

            writer.WriteArrayStart("data");

            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString("name"));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }

        private void WriteFilter(IChannelWriter writer, int tableId)
        {
            RecordSet recordSet;

            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            if (tableId >= 0)
            {
                // With a table id, only rows for that table are listed; otherwise any row whose
                // tableid is not NULL is listed.
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_query WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND tableid = ? ORDER BY name", Session.VerticalId, tableId);
            }
            else
            {
                recordSet = this.Connection.ExecuteQueryStatement("SELECT DISTINCT name FROM portal_query WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + inClause + " AND NOT tableid IS NULL ORDER BY name", Session.VerticalId);
            }

            writer.WriteArrayStart("data");

            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString("name"));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }

        private void WriteForms(IChannelWriter writer)
        {
            string inClause = Sql.InClause(Session.ConfigurationHierarchy);

            // Mask names and form names are merged by UNION, which also removes a name found in
            // both tables, and the final ORDER BY sorts the combined list. The vertical id is
            // passed twice because each half of the union has its own placeholder.
            RecordSet recordSet = this.Connection.ExecuteQueryStatement(
                "SELECT DISTINCT maskname as name FROM portal_mask " +
                " WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + inClause +
                "UNION " +
                " SELECT DISTINCT form_name as name FROM portal_form" +
                " WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + inClause +
                " ORDER BY name",
                Session.VerticalId, Session.VerticalId);

            writer.WriteArrayStart("data");

            while (!recordSet.EOF)
            {
                writer.Write(recordSet.GetString("name"));
                recordSet.MoveNext();
            }

            writer.WriteArrayEnd();
        }
    }
}
