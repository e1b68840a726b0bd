/*
 * Streams the tables and fields of a named query to a channel writer, and reads the filters for a
 * table. GetQueryFields runs its SQL in sequence. It first resolves the query id, then buffers the
 * query's info areas into QueryInfoArea objects, then runs one field query per buffered info area.
 * Meanwhile it writes a nested "data" / "table" / "fields" / "field" array structure. The single
 * queryRs variable is reused, so each ExecuteQuery replaces the previous result set.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using Filter = update.Configuration.Entities.Filter;

namespace update.Configuration.Designer.Channels {
    [Channel]
    [DemandAccess(typeof(Query))]
    public class QueriesChannel : LegacyChannel {
        /// <summary>
        /// Holds one row of the info-area query (info number, table id, the column selected as og,
        /// table name), so the rows outlive the result set.
        /// </summary>
        private class QueryInfoArea {
            public int InfoNr { get; set; }
            public int TableId { get; set; }
            public string InfoAreaId { get; set; }
            public string TableName { get; set; }
        }

        [ChannelMethod]
        public void GetQueryFields(IChannelWriter writer, string queryName) {
            var verticalId = Session.VerticalId;

            var configInClause = Sql.InClause((IConfigIdHierarchy)Session.ConfigurationHierarchy);
            // Ordering by configid DESC, then verticalid DESC, makes the first row the match with
            // the highest config id, preferring the session vertical over vertical 0. Example:
            // rows (3,0) and (3,7) with session vertical 7 yield the (3,7) query id.
            var queryRs = this.ExecuteQuery("SELECT queryid FROM portal_query WHERE " +
                                         "\tname = ? " +
                                         "AND (verticalid = 0 OR verticalid = ?) " +
                                         "AND configid IN " + configInClause + " " +
                                         "ORDER BY configid DESC, verticalid DESC", queryName, verticalId);
            // An unknown query name writes nothing at all, not even an empty "data" array.
            if (queryRs.EOF) {
                return;
            }
            var queryId = queryRs.GetInt("queryid");

            queryRs = this.ExecuteQuery(Sql.VerticalSql(verticalId,
                "SELECT infonr, portal_table.tableid, portal_table.tablename, " +
                "portal_table.{InfoAreaId} AS og FROM portal_query_infoarea, portal_table " +
                "WHERE queryid = ? AND portal_query_infoarea.tableid = portal_table.tableid " +
                "ORDER BY infonr"), queryId);

            // Store infoareas in a list to free the DB connection
            var totalTables = 0;
            var infoAreaIds = new List<QueryInfoArea>();
            while (!queryRs.EOF) {
                infoAreaIds.Add(new QueryInfoArea {
                    InfoNr = queryRs.GetInt("infonr"),
                    TableId = queryRs.GetInt("tableid"),
                    InfoAreaId = queryRs.GetString("og"),
                    TableName = queryRs.GetString("tablename")
                });

                queryRs.MoveNext();
                totalTables++;
            }

            writer.WriteArrayStart("data");
            // Each table array holds the table id, info area id and table name, then a nested
            // fields array. The same table can appear more than once under different infonr
            // values, and the field query's infonr filter keeps those entries apart.
            foreach (var queryInfoArea in infoAreaIds) {

                writer.WriteArrayStart("table");
                writer.Write(queryInfoArea.TableId);
                writer.Write(queryInfoArea.InfoAreaId);
                writer.Write(queryInfoArea.TableName);
                writer.WriteArrayStart("fields");

                queryRs = this.ExecuteQuery(Sql.VerticalSql(verticalId,
                    "SELECT portal_query_fields.fieldid, portal_field.fieldname, portal_field.type, " +
                    "portal_field.deleted, portal_field.{FieldId} AS uniquefieldid " +
                    "FROM portal_query_fields, portal_field " +
                    "WHERE " +
                    "(portal_field.verticalid = ? OR portal_field.verticalid = 0) " +
                    "AND portal_query_fields.fieldid = portal_field.fieldid " +
                    "AND portal_field.tableid = ? AND portal_query_fields.queryid = ? AND infonr = ? " +
                    "ORDER BY fieldnr"), verticalId, queryInfoArea.TableId, queryId, queryInfoArea.InfoNr);

                while (!queryRs.EOF) {
                    writer.WriteArrayStart("field");
                    writer.Write(queryRs.GetInt("fieldid"));
                    var fieldName = queryRs.GetString("fieldname");
                    // Deleted fields are still listed; they are only marked by the suffix on their
                    // name.
                    if (queryRs.GetInt("Deleted") != 0) {
                        fieldName += " (deleted field)";
                    }
                    writer.Write(fieldName);
                    writer.Write(queryRs.GetString("type"));
                    writer.Write(queryRs.GetInt("uniquefieldid"));
                    // Closes the field array; the two ends below close "fields" and then "table",
                    // matching the starts in reverse order.
                    writer.WriteArrayEnd();

                    queryRs.MoveNext();
                }
                writer.WriteArrayEnd();

                writer.WriteArrayEnd();
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        internal IEnumerable<Filter> ReadFilters(int tableId) {
            using (var connection = Database.OpenConnection()) {
                // ToArray enumerates the filters while the connection is still open, so the caller
                // never iterates the result after the using block has disposed the connection.
                return CreateDao<FilterDao>(connection).FindByTableId(Session.ConfigurationHierarchy, tableId).ToArray();
            }
        }
    }
}
