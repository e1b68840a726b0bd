/*
 * Writes a grid view as one element holding three arrays: the result set's record columns, the
 * grid columns, and the rows. Each row carries a uid array aligned with the record columns and a
 * value array. The parts are tied together only by position, so their order has to be kept.
 */
using System.Diagnostics.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Extensions;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    /// <summary>
    /// Serializes a query result grid view as three parallel parts: record columns, grid columns,
    /// then rows.
    /// </summary>
    public static class ResultSetExtensions
    {
        /// <summary>
        /// Uses "resultSet" as the element name.
        /// </summary>
        public static void Feed(this IQueryResultGridView resultSet, IChannelWriter writer)
        {
            resultSet.Feed(writer, "resultSet");
        }

        public static void Feed(this IQueryResultGridView view, IChannelWriter writer, string elementName)
        {
            writer.WriteElementStart(elementName);

            // 1) the query columns including uids
            IResultSetColumnCollection columns = view.ResultSet.Columns;

            writer.WriteArrayStart("recordsPerRow");
            foreach (IResultSetColumn column in columns)
            {
                writer.WriteElementStart("record");
                // ColumnIndex is the position of this record's business object in each row's
                // ResultRow; the uid loop below reads it through this index.
                writer.Write("alias", column.Alias);
                writer.Write("infoAreaId", column.InfoAreaId);
                writer.Write("columnIndex", column.ColumnIndex);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            // 2) the grid view columns
            IResultSetGridViewColumnCollection gridViewColumns = view.Columns;

            writer.WriteArrayStart("columns");
            foreach (IResultSetGridViewColumn gridViewColumn in gridViewColumns)
            {
                writer.WriteElementStart("column");
                writer.Write("alias", gridViewColumn.Alias);
                writer.Write("infoAreaId", gridViewColumn.InfoAreaId);
                // Each grid column names the alias, info area and field that its value comes from.
                writer.Write("fieldId", gridViewColumn.FieldId);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            // 3) the actual rows
            IResultSetGridViewRowCollection rows = view.Rows;

            writer.WriteArrayStart("rows");
            foreach (IResultSetGridViewRow row in rows)
            {
                // Each row is written as an array with two unnamed parts, uids first and then
                // values.
                writer.WriteArrayStart("row");

                writer.WriteArrayStart("uids");
                // One uid slot per result set column, with null for a missing record, so the
                // positions stay aligned with "recordsPerRow".
                foreach (IResultSetColumn column in columns)
                {
                    // Indexed by the column's ColumnIndex rather than the loop position, so
                    // ordering of the column collection and of ResultRow may differ.
                    update.Crm.Contracts.BusinessObjects.IBusinessObject bo = row.ResultRow[column.ColumnIndex];
                    if (bo == null)
                    {
                        writer.WriteNull(null);
                    }
                    else
                    {
                        bo.Uid.Feed(writer);
                    }
                }
                writer.WriteArrayEnd();

                writer.WriteArrayStart("values");
                // Values follow the row's own enumeration order and are written as strings through
                // ToString, which uses the current culture. Nulls stay null.
                foreach (object value in row)
                    writer.Write(value == null ? null : value.ToString());

                writer.WriteArrayEnd();

                writer.WriteArrayEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteElementEnd();
        }
    }
}
