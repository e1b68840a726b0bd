/*
 * Helpers for reading query results held in a DataTable. Column names go through
 * Database.ColumnNameMapper before lookup. GetFirstIdForName builds on that lookup and on IsEmpty
 * to stream id and name pairs from a result table, and AsEnumerable lets a row collection be used
 * with LINQ.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using update.Configuration.Entities;

namespace @update.Configuration.Data {
	internal static class DataTableExtensions {
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static int ToColumnIndex(this DataTable dataTable, string columnName) {
			// DataColumnCollection.IndexOf returns -1 when the mapped name is not a column, so
			// callers get -1 instead of an exception.
			return dataTable.Columns.IndexOf(Database.ColumnNameMapper(columnName));
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static bool IsEmpty(this DataTable dataTable) {
			return dataTable == null || !(dataTable.Rows.Count > 0);
		}

		/// <summary>
		/// Lazily yields one IdAndName per run of adjacent rows that share a name, keeping the
		/// first row's id. Only neighbours are compared, so rows (1,A),(2,A),(3,B),(4,A) give 1 A,
		/// 3 B, 4 A. With a prefix column, a non-null prefix turns the name into prefix.name before
		/// the comparison.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static IEnumerable<IdAndName> GetFirstIdForName(this DataTable dataTable, string idColumnName, string nameColumnName, string prefixColumnName = null) {
			if(dataTable.IsEmpty())
				yield break;

			int idColumnIndex = dataTable.ToColumnIndex(idColumnName);
			int nameColumnIndex = dataTable.ToColumnIndex(nameColumnName);
			// -1 means no prefix; a prefix column name that maps to no column also gives -1, and
			// the prefix is then ignored.
			int prefixColumnIndex = prefixColumnName == null ? -1 : dataTable.ToColumnIndex(prefixColumnName);
			string lastName = string.Empty;

			foreach(DataRow row in dataTable.Rows) {
				string name = row.GetString(nameColumnIndex);
				if(prefixColumnIndex >= 0)
				{
					string prefix = row.GetString(prefixColumnIndex);
					name = prefix != null ? prefix + "." + name : name;
				}
				if(name == lastName)
					continue;
				yield return new IdAndName { Id = row.GetInt32(idColumnIndex), Name = name };
				lastName = name;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static IEnumerable<DataRow> AsEnumerable(this DataRowCollection rows) {
			foreach(DataRow row in rows)
				yield return row;
		}
	}
}
