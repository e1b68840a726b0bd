using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Data.Views;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Crm.Extensions
{
	public static class QueryResultSetExtensions
	{
		/// <summary>
		/// Gets a string representation of the query result set that is easy to use in eg. console programs.
		/// </summary>
		/// <param name="resultSet"></param>
		/// <param name="maxColumnWidth"></param>
		/// <param name="includeHeaders">Whether column headers-line should be included in the result.</param>
		/// <returns></returns>
		public static string ToPrettyString(this IQueryResultSet resultSet, int maxColumnWidth = 60, bool includeHeaders = true)
		{
			return ((IResultSetGridView) (new QueryResultGridView(resultSet))).ToPrettyString(maxColumnWidth, includeHeaders);
		}

		/// <summary>
		/// Trims the result set so that the first <paramref name="skipRows"/> elements are removed from the start
		/// and elements beyond <paramref name="maxRows"/> are removed from the end.
		/// Sets <see cref="IQueryResultSet.MoreRowsExist"/> as necessary.
		/// Returns the trimmed result. The passed in result is modified.
		/// </summary>
		/// <param name="resultSet"></param>
		/// <param name="skipRows"></param>
		/// <param name="maxRows"></param>
		/// <returns></returns>
		public static IQueryResultSet Trim([NotNull] this IQueryResultSet resultSet, int skipRows, int maxRows)
		{
			// Skipping happens first, so maxRows counts rows after the skipped ones; e.g. 25 rows,
			// skip 5, max 10 leaves rows 6 to 15.
			if (skipRows > 0)
			{
				resultSet.TrimStart(skipRows);
			}
			int rowCount = resultSet.Rows.Count;
			int correctedRowCount = rowCount - maxRows;
			// When the remaining rows fit, MoreRowsExist is left as it was rather than reset to
			// false.
			if (correctedRowCount <= 0)
			{
				return resultSet;
			}
			resultSet.TrimEnd(correctedRowCount);
			// Set only when rows were actually cut, signalling callers that another page exists.
			resultSet.MoreRowsExist = true;
			return resultSet;
		}
	}
}
