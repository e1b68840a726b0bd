/*
 * Resolves an info area id to its numeric table id with one scalar query over portal_table,
 * matching rows of the given vertical or of vertical 0; -1 stands for no row found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Data;

namespace update.Configuration.Lib
{
    internal static class DataModelTools
    {
        public static int InfoAreaIdToTableId(IDatabaseConnection con, IVerticalId vertical, string infoAreaId)
        {
            var value = con.ExecuteQueryScalar(
                Sql.VerticalSql(vertical.VerticalId, "SELECT tableid FROM portal_table WHERE  (verticalid = ? OR verticalid = 0) AND {InfoAreaId} = ?"),
                vertical.VerticalId, infoAreaId);
            if (value == null)
                return -1;
            return Convert.ToInt32(value, CultureInfo.CurrentCulture);
        }
    }
}
