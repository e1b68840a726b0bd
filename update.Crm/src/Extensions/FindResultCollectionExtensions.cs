/*
 * Renders lists of business objects as a text table by converting them to a result set with a
 * column-width cap; a null or empty list gives an empty string.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Schema;

namespace update.Crm.Extensions
{
	public static class FindResultCollectionExtensions
	{
		public static string ToPrettyString(this IList<IBusinessObject> bos, int maxColumnWidth = 60)
		{
			if (bos == null || bos.Count <= 0)
				return string.Empty;

			return bos.ToResultSet().ToPrettyString(maxColumnWidth, true);
		}

		/// <summary>
		/// This overload is needed because a list of a concrete business object type can't be
		/// passed as IList&lt;IBusinessObject&gt;.
		/// </summary>
		public static string ToPrettyString<T>(this IList<T> bos, int maxColumnWidth = 60) where T : IBusinessObject
		{
			if (bos == null || bos.Count <= 0)
				return string.Empty;

			return bos.ToResultSet().ToPrettyString(maxColumnWidth, true);
		}
	}
}
