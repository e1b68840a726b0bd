/*
 * Sorts a result set's rows in place by an ordered list of sort fields. Sort creates a
 * RowComparer, which resolves each field's alias to a column index and schema once. Rows are then
 * inserted into a SortedList keyed by the row and written back in that list's order. A pair of
 * rows is compared field by field, by date, time, double, integer or culture-aware string
 * depending on the field's data type. Remaining ties are broken by comparing Uids column by
 * column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib;

namespace update.Crm.Collections
{
    public class ResultSetSorter
    {
        /// <summary>
        /// The order of the entries is their priority: the first field decides, and later fields
        /// only break its ties.
        /// </summary>
        private readonly ResultSetSortFieldCollection<IResultSetSortField> _sortFields = 
            new ResultSetSortFieldCollection<IResultSetSortField>();

        public IResultSetSortFieldCollection<IResultSetSortField> SortFields
        {
            get { return _sortFields; }
        }

        public void Sort(IResultSet resultSet)
        {
            // Leaves the set unchanged when there are no fields or fewer than two rows. This also
            // skips building the comparer, whose constructor needs a business object to reach the
            // session.
            if (SortFields == null || SortFields.Count <= 0) return;
            if (resultSet == null || resultSet.Rows.Count <= 1) return;

            // The row is both key and value, so Values returns the rows in ascending comparer
            // order.
            SortedList<IResultSetRow, IResultSetRow> sortedList = 
                new SortedList<IResultSetRow, IResultSetRow>(new RowComparer(this, resultSet));

            foreach (IResultSetRow row in resultSet.Rows)
            {
                // Add throws ArgumentException when the comparer returns 0 against a row already
                // in the list. The catch skips that row, so it is left out of the rows written
                // back.
                try
                {
                    // Hinweis: SortedList ist nicht stable - bitte sicher stellen dass der Comparer nie '0' (ohne Gleichheit) zurück liefert!
                    // Hinweis: Array.Sort<T, TValue> (via IndexedComparer) ist außerdem nicht stable, Enumerable.OrderBy schon.
                    sortedList.Add(row, row);
                }
                catch (ArgumentException) 
                {
                }
            }
            // Rows are cleared only after every row has been ordered. An unknown alias therefore
            // throws earlier, in the comparer's constructor, and leaves the set untouched.
            resultSet.Rows.Clear();
            foreach (IResultSetRow row in sortedList.Values)
                resultSet.Rows.Add(row);
        }

        /// <summary>
        /// Holds, for one sort field, its column index and field schema, resolved once so pairwise
        /// comparisons need no lookups.
        /// </summary>
        private class SortFieldWithColumnIndex
        {
            public IResultSetSortField SortField { get; set; }
            public int ColumnIndex { get; set; }
            public IFieldSchema FieldSchema { get; set; }
        }

        private class RowComparer : IComparer<IResultSetRow>
        {
            /// <summary>
            /// Resolves every sort field up front. An alias missing from the columns throws
            /// InvalidOperationException before any row is touched.
            /// </summary>
            public RowComparer(ResultSetSorter sorter, IResultSet resultSet)
            {
                _sorter = sorter;
                _resultSet = resultSet;

                // The session comes from the first business object, so the result set must hold at
                // least one; FirstOrDefault on an empty set gives null here.
                ICrmBaseSession session = resultSet.BusinessObjects.Values.FirstOrDefault().Session;
                int i = 0;
                _sortFields = new SortFieldWithColumnIndex[sorter.SortFields.Count];
                foreach (IResultSetSortField sortField in sorter.SortFields)
                {
                    int columnIndex = resultSet.Columns.ToColumnIndex(sortField.Alias);
                    if (columnIndex < 0)
                    {
                        throw new InvalidOperationException(string.Format(
                            CultureInfo.InvariantCulture,
                            "Failed to sort result set for column with alias '{0}'! A field with that alias does not exist in the result set.",
                            sortField.Alias));
                    }

                    IResultSetColumn column = resultSet.Columns[columnIndex];

                    // The schema is looked up by the column's info area and the field id, so the
                    // field id must exist in that column's info area. The schema's data type
                    // chooses the comparison.
                    IFieldSchema fieldSchema = session.DatabaseSchema[column.InfoAreaId][sortField.FieldId];
                    _sortFields[i++] = new SortFieldWithColumnIndex
                                           {
                                               SortField = sortField,
                                               ColumnIndex = columnIndex,
                                               FieldSchema = fieldSchema
                                           };
                }
            }

            private readonly IResultSet _resultSet;

            private readonly ResultSetSorter _sorter;
            /// <summary>
            /// A snapshot of the sorter's fields at construction. Fields added later are not used
            /// for ordering, although Compare still checks the live collection for emptiness.
            /// </summary>
            private readonly SortFieldWithColumnIndex[] _sortFields;

            /// <summary>
            /// Note: In case both values to compare are null, CompareNull returns <c>0</c>.
            /// </summary>
            /// <param name="value1">The value1.</param>
            /// <param name="value2">The value2.</param>
            /// <returns>An <see cref="Int32" /> value indicating whether one of the values or both of them are <code>null</code>.
            /// <list type="table">
            ///     <item>
            ///         <term>-1</term>
            ///         <description><paramref name="value1"/> is null but <paramref name="value2"/> is not.</description>
            ///     </item>
            ///     <item>
            ///         <term>0</term>
            ///         <description>Both <paramref name="value1"/> and <paramref name="value2"/> are null.</description>
            ///     </item>
            ///     <item>
            ///         <term>+1</term>
            ///         <description><paramref name="value2"/> is null but <paramref name="value1"/> is not.</description>
            ///     </item>
            ///     <item>
            ///         <term>2</term>
            ///         <description>Neither <paramref name="value1"/> nor <paramref name="value2"/> is null.</description>
            ///     </item>
            /// </list>
            /// </returns>
            private static int CompareNull(object value1, object value2)
            {
                if (value1 == null && value2 == null) return 0;
                if (value1 == null) return -1;
                if (value2 != null) return 2;
                return +1;
            }

            public int Compare(IResultSetRow x, IResultSetRow y)
            {
                int compareResult = CompareNull(x, y);
                // A value below 2 means the null check decided: a null row sorts before a non-null
                // row, and two nulls are equal.
                if (compareResult < 2) return compareResult;

                var sorter = this._sorter;
                IResultSetSortFieldCollection<IResultSetSortField> sortFields = sorter.SortFields;
                if (sortFields == null || sortFields.Count <= 0) return 0;

                // Cells are addressed by column index, so both rows must have the same layout.
                if (x.Count != y.Count)
                {
                    throw new ArgumentException(string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to compare result set rows! Row layout mismatch ({0} vs {1} business objects)",
                        x.Count, y.Count));
                }

                // The first field with a nonzero result decides. Descending flips the sign: a
                // result of -1 on a descending field becomes +1, so x goes after y.
                foreach (SortFieldWithColumnIndex sortField in this._sortFields)
                {
                    IBusinessObject bo1 = x[sortField.ColumnIndex];
                    IBusinessObject bo2 = y[sortField.ColumnIndex];

                    compareResult = Compare(sortField, bo1, bo2);
                    if (compareResult != 0)
                    {
                        return (sortField.SortField.SortOrder != SortOrder.Descending)
                                   ? compareResult
                                   : -compareResult;
                    }
                }

                // Hinweis: Wird nur der Vollständigkeit halber benutzt.
                foreach (IResultSetColumn column in this._resultSet.Columns)
                {
                    // Tie-break over every column: a null cell sorts before a non-null one,
                    // otherwise Uids decide. This gives 0 only for rows with the same Uid or null
                    // in every column.
                    compareResult = CompareNull(x[column.ColumnIndex], y[column.ColumnIndex]);
                    if (compareResult < 2) return compareResult;

                    compareResult = x[column.ColumnIndex].Uid.CompareTo(y[column.ColumnIndex].Uid);
                    if (compareResult != 0) return compareResult;
                }

                // Reached only when all sort fields and all column Uids match, which makes
                // SortedList.Add reject the row.
                return 0;
            }

            /// <summary>
            /// Null business objects sort first. Otherwise the field value is read and compared
            /// according to the schema's data type.
            /// </summary>
            private static int Compare(SortFieldWithColumnIndex sortField, IBusinessObject bo1, IBusinessObject bo2)
            {
                int compareResult = CompareNull(bo1, bo2);
                if (compareResult < 2) return compareResult;


                // Both objects must belong to the same base info area for the field id to mean the
                // same field in each.
                Assumes.IsTrue(bo1.Uid.InfoAreaId.ToBaseInfoAreaId() == bo2.Uid.InfoAreaId.ToBaseInfoAreaId());

                int fieldId = sortField.SortField.FieldId;
                switch (sortField.FieldSchema.DataType)
                {
                    // An empty date on either side makes the pair equal for this field, so the
                    // next sort field or the Uid tie-break decides.
                    case FieldDataType.Date:
                        {
                            DateTime date1, date2;
                            try
                            {
                                date1 = bo1.GetDate(fieldId);
                                date2 = bo2.GetDate(fieldId);
                                compareResult = DateTime.Compare(date1, date2);
                            }
                            catch (ArgumentOutOfRangeException) // occurrs if date1 or date2 is empty
                            {
                                compareResult = 0;
                            }
                        }
                        break;
                    case FieldDataType.Time:
                        {
                            TimeSpan time1 = bo1.GetTime(fieldId), time2 = bo2.GetTime(fieldId);
                            compareResult = TimeSpan.Compare(time1, time2);
                        }
                        break;
                    // Comparing with < and > gives 0 when either value is NaN, because both tests
                    // are false.
                    case FieldDataType.Double:
                        {
                            double double1 = bo1.GetDouble(fieldId), double2 = bo2.GetDouble(fieldId);
                            if (double1 < double2)
                                compareResult = -1;
                            else if (double1 > double2)
                                compareResult = +1;
                            else
                                compareResult = 0;
                        }
                        break;
                    case FieldDataType.Long:
                    // ValueRef fields are ordered numerically, as Long fields are.
                    case FieldDataType.ValueRef:
                        {
                            long long1 = bo1.GetInt64(fieldId, 0), long2 = bo2.GetInt64(fieldId, 0);
                            if (long1 < long2)
                                compareResult = -1;
                            else if (long1 > long2)
                                compareResult = +1;
                            else
                                compareResult = 0;
                        }
                        break;
                    default:
                        // All other types are compared as text using the current culture and
                        // ignoring case. So "apple" and "Apple" are equal here and the next field
                        // decides.
                        compareResult = string.Compare(bo1.Get(fieldId), bo2.Get(fieldId),
                                                       StringComparison.CurrentCultureIgnoreCase);
                        break;
                }
                return compareResult;
            }
        }
    }
}
