/*
 * Extension methods that build a query's sort order on an IQuerySortFieldCollection in a chainable
 * style. The OrderBy and OrderDescendingBy variants clear the collection and set one primary sort
 * field. The ThenBy variants only append, so a chain that should replace any earlier sorting
 * starts with an OrderBy variant. All methods except Insert return the same collection they were
 * given.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Crm.Data;

namespace update.Crm.Extensions
{
    public static class QuerySortFieldsExtensions
    {
        public static IQuerySortFieldCollection Add(this IQuerySortFieldCollection sortFields,
            IEnumerable<IQuerySortField> sortFieldsToAdd)
        {
            // A null sequence counts as empty and leaves the collection unchanged, rather than
            // throwing.
            if (sortFieldsToAdd == null)
                return sortFields;
            foreach (IQuerySortField sortField in sortFieldsToAdd)
                sortFields.Add(sortField);
            return sortFields;
        }

        public static void Insert(this IQuerySortFieldCollection fields, Int32 index, String alias, IEnumerable<IQuerySortField> sortFieldsToInsert)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");
            if (sortFieldsToInsert == null)
                throw new ArgumentNullException("sortFieldsToInsert");
            // The index is incremented after each insert so the fields keep their input order; for
            // example, index 1 with fields A and B puts A at 1 and B at 2, both ahead of the
            // element that was at 1.
            foreach (IQuerySortField field in sortFieldsToInsert)
                fields.Insert(index++, field);
        }

        public static IQuerySortFieldCollection OrderBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId)
        {
            // Clearing first makes this field the only and primary sort key, dropping any earlier
            // sort fields.
            sortFields.Clear();
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = SortOrder.Ascending });
            return sortFields;
        }

        public static IQuerySortFieldCollection OrderBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId, SortOrder sortOrder)
        {
            sortFields.Clear();
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = sortOrder });
            return sortFields;
        }

        public static IQuerySortFieldCollection OrderDescendingBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId)
        {
            sortFields.Clear();
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = SortOrder.Descending });
            return sortFields;
        }

        public static IQuerySortFieldCollection ThenBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId)
        {
            // Appends without clearing, so this field ranks after every sort field already in the
            // collection.
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = SortOrder.Ascending });
            return sortFields;
        }

        public static IQuerySortFieldCollection ThenBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId, SortOrder sortOrder)
        {
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = sortOrder });
            return sortFields;
        }

        public static IQuerySortFieldCollection ThenDescendingBy(this IQuerySortFieldCollection sortFields, String alias,
            Int32 fieldId)
        {
            sortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = SortOrder.Descending });
            return sortFields;
        }
    }
}
