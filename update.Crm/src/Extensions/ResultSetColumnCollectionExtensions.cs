/*
 * Helpers for creating result set columns and finding a column's index by its alias.
 */
using update.Crm.Contracts.Collections;

namespace update.Crm.Extensions{
    public static class ResultSetColumnCollectionExtensions{
	    public static IResultSetColumn CreateColumn(this IResultSetColumnCollection collection, string infoAreaId, string alias, int[] fieldIds) {
			var result = collection.CreateColumn();
		    result.InfoAreaId = infoAreaId;
		    result.Alias = alias;
		    result.FieldIds = fieldIds;
			return result;
	    }

	    /// <summary>
	    /// Uses the info area id as the alias and passes null field ids.
	    /// </summary>
	    public static IResultSetColumn CreateColumn(this IResultSetColumnCollection collection, string infoAreaId) {
		    return collection.CreateColumn(infoAreaId, infoAreaId, null);
	    }

	    /// <summary>
	    /// Returns the ColumnIndex of the first column whose alias matches exactly under ordinal
	    /// comparison. A null collection, a null alias or no match returns -1.
	    /// </summary>
	    public static int ToColumnIndex(this IResultSetColumnCollection collection, string alias) {
		    if (collection == null || alias == null) {
			    return -1;
		    }

		    foreach (var column in collection) {
			    if (string.CompareOrdinal(column.Alias, alias) == 0) {
				    return column.ColumnIndex;
			    }
		    }

		    return -1;
	    }
    }
}
