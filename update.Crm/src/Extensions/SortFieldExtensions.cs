/*
 * Sort-order builders for a sort field collection. The OrderBy variants clear the collection and
 * start over with one field, while the ThenBy variants append a further key. Each returns the same
 * collection for chaining.
 */
using update.Crm.Contracts.Data;

namespace update.Crm.Extensions
{
    public static class SortFieldExtensions
    {
        #region OrderBy

        /// <summary>
        /// Clearing first makes OrderBy set the primary key. For example, calling OrderBy(5) then
        /// ThenBy(7) sorts by field 5 and then 7, but calling OrderBy(7) afterwards leaves only
        /// field 7.
        /// </summary>
        public static ISortFieldCollection OrderBy(this ISortFieldCollection sortFields, int fieldId, SortOrder sortOrder)
        {
            sortFields.Clear();
            sortFields.Add(fieldId, sortOrder);
            return sortFields;
        }

        public static ISortFieldCollection OrderBy(this ISortFieldCollection sortFields, int fieldId)
        {
            sortFields.Clear();
            sortFields.Add(fieldId, SortOrder.Ascending);
            return sortFields;
        }

        public static ISortFieldCollection OrderDescendingBy(this ISortFieldCollection sortFields, int fieldId)
        {
            sortFields.Clear();
            sortFields.Add(fieldId, SortOrder.Descending);
            return sortFields;
        }

        #endregion

        #region ThenBy

        /// <summary>
        /// Appends without clearing, so each call adds a lower-priority key after the existing
        /// ones.
        /// </summary>
        public static ISortFieldCollection ThenBy(this ISortFieldCollection sortFields, int fieldId, SortOrder sortOrder)
        {
            sortFields.Add(fieldId, sortOrder);
            return sortFields;
        }

        public static ISortFieldCollection ThenBy(this ISortFieldCollection sortFields, int fieldId)
        {
            sortFields.Add(fieldId, SortOrder.Ascending);
            return sortFields;
        }

        public static ISortFieldCollection ThenDescendingBy(this ISortFieldCollection sortFields, int fieldId)
        {
            sortFields.Add(fieldId, SortOrder.Descending);
            return sortFields;
        }

        #endregion

    }
}
