/*
 * Gives the columns of several entity readers consecutive indexes, finds readers by alias and
 * columns by SQL name, builds a row filter and writes the comma-separated SQL column list.
 * BuildColumnMappings must run first, because the index lookups, the filter builder and
 * SqlOutputColumns all read the ColumnMapping lists and KeyColumn it sets. Both walk readers and
 * columns in the same order, so the indexes line up with the positions in the emitted column list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using update.Configuration.Data;
using update.Lib;

namespace update.Configuration.Entities
{
	static class EntityReaderExtensions
	{
		public static IList<EntityReaderInfo> BuildColumnMappings(this IList<EntityReaderInfo> readerInfos)
		{
			// One counter spans all readers: if the first has 3 columns and the second 2, the
			// second gets indexes 3 and 4.
			int columnIndex = 0;
			foreach (var readerInfo in readerInfos)
			{
				var columnMapping = new List<EntityReaderColumnMapping>();
				foreach (var column in readerInfo.TableSchema.Columns)
				{
					// If several columns are identity columns, the last one becomes KeyColumn.
					if (column.SqlIdentity)
					{
						readerInfo.KeyColumn= columnIndex;
					}
					columnMapping.Add(new EntityReaderColumnMapping
					{
						Column = column,
						ColumnIndex = columnIndex++
					});
				}

				readerInfo.Reader.ColumnMapping = columnMapping;
			}

			return readerInfos;
		}

		/// <summary>
		/// Returns -1 when the alias matches no reader or the column is absent.
		/// </summary>
		public static int ToColumnIndex(this IList<EntityReaderInfo> readerInfos, string alias, string sqlColumnName)
		{
			var readerInfo = readerInfos.At(alias);
			if (readerInfo != null)
				return ToColumnIndex(readerInfo, sqlColumnName);

			return -1;
		}

		public static EntityReaderInfo At(this IList<EntityReaderInfo> readerInfos, string alias)
		{
			foreach (var c in readerInfos)
			{
				if (c.Alias == alias)
					return c;
			}

			return null;
		}

		/// <summary>
		/// Stores the filter on the info and returns it, so calls can be chained.
		/// </summary>
		public static EntityReaderInfo Where(this EntityReaderInfo readerInfos, Func<DataRow, DataRow, bool> filter)
		{
			readerInfos.Filter = filter;
			return readerInfos;
		}

		public static int ToColumnIndex(this EntityReaderInfo readerInfo, string sqlColumnName)
		{
			var columnMapping = readerInfo.Reader.ColumnMapping.FirstOrDefault(c => c.Column.SqlName == sqlColumnName);
			if (columnMapping != null)
				return columnMapping.ColumnIndex;

			return -1;
		}

		/// <summary>
		/// Only the first reader gets the filter; it becomes null when that reader has no such
		/// column.
		/// </summary>
		public static IList<EntityReaderInfo> TryBuildVerticalFilter(this IList<EntityReaderInfo> readerInfos, string sqlNameColumn)
		{
			var readerInfo = readerInfos.FirstOrDefault();
			if (readerInfo != null)
				readerInfo.Filter = TryBuildVerticalFilter(readerInfo, sqlNameColumn);
			return readerInfos;
		}

		public static Func<DataRow, DataRow, bool> TryBuildVerticalFilter(this EntityReaderInfo readerInfo, string sqlNameColumn = "name")
		{
			if (readerInfo.Reader.ColumnMapping == null)
				return null;

			var columnMapping = readerInfo.Reader.ColumnMapping.FirstOrDefault(c => c.Column.SqlName == sqlNameColumn);
			if (columnMapping == null)
				return null;

			var columnIndexName = columnMapping.ColumnIndex;
			var columnIndexKey  = readerInfo.KeyColumn;
			// KeyColumn must already be set from an identity column by BuildColumnMappings.
			Assumes.IsTrue(columnIndexKey >= 0);

			// A row is kept if it is the first row, has the same key as the previous row, or has a
			// different name; a new key with an unchanged name is rejected.
			return (row, previousRow) => (previousRow == null) ||
				object.Equals(previousRow[columnIndexKey], row[columnIndexKey]) ||
				!object.Equals(previousRow[columnIndexName], row[columnIndexName]);
		}

		public static string SqlOutputColumns(this IList<EntityReaderInfo> readerInfos, Func<EntityReaderInfo, EntityReaderColumnMapping, string> aliasBuilder = null)
		{
			// With two readers, columns come out as alias."name"; with one reader, as "name".
			var needAlias = readerInfos.Count > 1;
			if (aliasBuilder == null)
				aliasBuilder = (r, c) => needAlias ? r.Alias : null;

			var sb = new StringBuilder();
			foreach (var readerInfo in readerInfos)
			{
				foreach (var columnMapping in readerInfo.Reader.ColumnMapping)
				{
					// A comma goes before every column except the first.
					if (sb.Length > 0)
						sb.Append(",");
					var alias = aliasBuilder(readerInfo, columnMapping);
					if (alias != null)
					{
						sb.Append(alias);
						sb.Append(".");
					}

					var sqlName = columnMapping.Column.SqlName;

					if (Database.IsOracle)
					{
						// On Oracle only the columns named "view" and "user" are quoted, "user" in
						// upper case as it is stored; every other provider quotes all names.
						sb.AppendFormat(sqlName == "view" ? "\"{0}\"" : sqlName == "user" ? "\"USER\"" : "{0}", sqlName);
					}
					else
					{
						sb.AppendFormat("\"{0}\"", sqlName);
					}
				}
			}

			return sb.ToString();
		}
	}
}
