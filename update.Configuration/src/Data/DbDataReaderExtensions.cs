/*
 * Reads a column by name from a DbDataReader, resolving the ordinal on each call and turning
 * database NULL into null for strings and 0 for integers.
 */
using System.Data.Common;
using System.Text;

namespace @update.Configuration.Data {
	internal static class DbDataReaderExtensions {
		public static string GetString(this DbDataReader reader, string column) {
			int i = reader.GetOrdinal(column);
			return reader.IsDBNull(i) ? null : reader.GetString(i);
		}

		public static int GetInt32(this DbDataReader reader, string column) {
			int i = reader.GetOrdinal(column);
			return reader.IsDBNull(i) ? 0 : reader.GetInt32(i);
		}
		public static bool IsDBNull(this DbDataReader reader, string column) {
			int i = reader.GetOrdinal(column);
			return reader.IsDBNull(i);
		}
	}
}
