/*
 * Turns a query result set into a list of tagged business objects, one per row, each wrapping the
 * value of the "Root" column.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Linq;
using update.Lib.Contracts.Services;

#endregion

namespace update.Crm.WebServices.OData
{
	public class ODataQueryProvider : QueryProvider
    {
        public ODataQueryProvider(IServiceLocator session) : base(session)
		{
		}

		protected override object BuildBusinessObjects(IQueryResultSet resultSet)
		{
			// If no column has the alias "Root", FirstOrDefault returns null and this throws
			// NullReferenceException.
			var valueIndex = resultSet.Columns.Where(c => c.Alias == "Root").FirstOrDefault().ColumnIndex;

			var list = new List<TaggedBusinessObject<BusinessObjectTag>>();

			foreach (var row in resultSet.Rows)
			{
				// The tag keeps the row and the result set, so that
				// ODataValueProvider.GetLinkedValue can later read other aliased columns of the
				// same row.
				var taggedBusinessObject = new TaggedBusinessObject<BusinessObjectTag>(row[valueIndex]) { Tag = new BusinessObjectTag { Row = row, ResultSet = resultSet } };

				list.Add(taggedBusinessObject);
			}

			return list;
		}
    }
}
