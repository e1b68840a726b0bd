/*
 * Exposes one column of a result set as a read-only list of business objects, one per row, with
 * the column chosen by alias at construction. Every read goes through the result set's rows at
 * call time, so rows added or removed later are reflected, while the column index stays fixed from
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;

namespace update.Crm.Collections
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
        Justification = "We don't like the suffix 'Collection' on the list view.")]
    public class ResultSetListView : IResultSetListView
    {
        readonly int _columnIndex;
        readonly IResultSet _rs;

        public ResultSetListView(IResultSet rs, string alias)
        {
            if (rs == null)
            {
                throw new ArgumentNullException("rs");
            }
            _rs = rs;
            IResultSetColumn c;
            // An empty or null alias selects the first column; First throws
            // InvalidOperationException when the result set has no columns.
            if (string.IsNullOrEmpty(alias))
            {
                c = _rs.Columns.First();
            }
            else
            {
                c = _rs.Columns.FirstOrDefault(colum => colum.Alias == alias);
            }
            // Reached only when a non-empty alias matches no column.
            if (c == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "The specified alias '{0}' is not part of the result set.",
                        alias));
            }
            _columnIndex = c.ColumnIndex;
            // Rejects a column whose index lookup returns a negative value, e.g. a column that is
            // not found in its own collection.
            if (_columnIndex < 0)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture,
                        "The column with alias '{0}' has an invalid column index.", alias));
            }
        }

        public IResultSet ResultSet
        {
            get { return _rs; }
        }

        #region IBusinessObjectCollection

        /// <summary>
        /// Compares the enumerated objects with == and returns the first match, so an object that
        /// appears in several rows reports its earliest row.
        /// </summary>
        public int IndexOf(IBusinessObject item)
        {
            var i = 0;
            foreach (var bo in this)
            {
                if (bo == item)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        public void Insert(int index, IBusinessObject item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public IBusinessObject this[int index]
        {
            // The row index selects the row, then the fixed column index picks the object within
            // it.
            get { return _rs.Rows[index][_columnIndex]; }
            set { throw new NotSupportedException(); }
        }

        public void Add(IBusinessObject item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(IBusinessObject item)
        {
            foreach (var bo in this)
            {
                if (bo == item)
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyTo(IBusinessObject[] array, int arrayIndex)
        {
            var rows = _rs.Rows;
            // Stops at whichever runs out first, the array or the rows; e.g. an array of length 5
            // with arrayIndex 3 and 4 rows receives rows 0 and 1 in slots 3 and 4.
            for (int i = arrayIndex, j = 0; i < array.Length && j < rows.Count; i++, j++)
            {
                array[i] = rows[j][_columnIndex];
            }
        }

        public int Count
        {
            get { return _rs.Rows.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(IBusinessObject item)
        {
            throw new NotSupportedException();
        }

        #endregion

        public IEnumerator<IBusinessObject> GetEnumerator()
        {
            foreach (var row in _rs.Rows)
            {
                yield return row[_columnIndex];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Repeats the generic enumerator's logic rather than calling it.
            foreach (var row in _rs.Rows)
            {
                yield return row[_columnIndex];
            }
        }
    }
}
