/*
 * Holds a table of business objects in which each column is a named record slot and each row is an
 * array of record ids, one per column. The ids are resolved through a single dictionary keyed by
 * id that the whole set shares. Rows store only ids; the objects live in that dictionary, so row
 * indexers and enumerators look them up on every access. Adding a row from objects first registers
 * each object in the dictionary and then checks the ids against it, which is why registration must
 * come before the id-based Add. Columns and rows are created on first access, and a column's
 * position comes from its list order rather than a stored number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Lib.Collections;
using FieldId = System.Int32;

namespace update.Crm.Collections
{
    public class ResultSet : IResultSet
    {
        /// <summary>
        /// Shared store for every row, keyed by Uid, so two rows that name the same record resolve
        /// to one object.
        /// </summary>
        readonly Dictionary<RecordUid, IBusinessObject> _businessObjects = new Dictionary<RecordUid, IBusinessObject>();
        ResultSetColumnsCollection _columns;
        ResultSetRowCollection _rows;

        public IBusinessObjectDictionary BusinessObjects
        {
            // A new wrapper is built on each call, but every wrapper views this same dictionary,
            // so an Add through IBusinessObjectDictionary lands in the result set.
            get { return new BusinessObjectsDictionary(_businessObjects); }
        }

        public IResultSetColumnCollection Columns
        {
            get { return _columns ?? (_columns = new ResultSetColumnsCollection()); }
        }

        public IResultSetRowCollection Rows
        {
            get { return _rows ?? (_rows = new ResultSetRowCollection(this)); }
        }

        /// <summary>
        /// Builds a one-column set: the column is aliased "Root" and takes its field ids from the
        /// first object, and each object becomes its own one-element row. With an empty sequence
        /// the column has null FieldIds and there are no rows.
        /// </summary>
        public static ResultSet Create(IEnumerable<IBusinessObject> bos)
        {
            if (bos == null)
            {
                throw new ArgumentNullException("bos");
            }
            var rs = new ResultSet();
            // The sequence is enumerated here for the field ids and again in the loop below for
            // the rows.
            var first = bos.FirstOrDefault();
            var column = rs.Columns.CreateColumn();
            column.Alias = "Root";
            column.FieldIds = first != null ? first.FieldIds.ToArray() : null;
            // The column must be added before any row, because Rows.Add checks that each row has
            // exactly Columns.Count ids.
            rs.Columns.Add(column);
            foreach (var bo in bos)
            {
                rs.Rows.Add(new[] {bo});
            }
            return rs;
        }

        class BusinessObjectsDictionary : ReadOnlyDictionary<RecordUid, IBusinessObject>, IBusinessObjectDictionary
        {
            readonly IDictionary<RecordUid, IBusinessObject> _underlying;

            public BusinessObjectsDictionary(IDictionary<RecordUid, IBusinessObject> underlying) : base(underlying)
            {
                _underlying = underlying;
            }

            /// <summary>
            /// Keyed by the object's own Uid; with the Dictionary that ResultSet passes in, a Uid
            /// already present throws ArgumentException instead of replacing the entry.
            /// </summary>
            void IBusinessObjectDictionary.Add(IBusinessObject bo)
            {
                _underlying.Add(bo.Uid, bo);
            }
        }

        class ResultSetColumn : IResultSetColumn
        {
            readonly ResultSetColumnsCollection _parent;

            public ResultSetColumn(ResultSetColumnsCollection parent)
            {
                _parent = parent;
            }

            public string Alias { get; set; }

            /// <summary>
            /// Computed on each read from the column's current position in its parent list, so it
            /// shifts when an earlier column is removed and is -1 until the column has been added.
            /// </summary>
            public int ColumnIndex
            {
                get { return _parent.IndexOf(this); }
            }

            public FieldId[] FieldIds { get; set; }

            public string InfoAreaId { get; set; }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} as {1}", InfoAreaId, Alias);
            }
        }

        class ResultSetColumnsCollection : IResultSetColumnCollection
        {
            readonly List<IResultSetColumn> _columns = new List<IResultSetColumn>();

            public IEnumerator<IResultSetColumn> GetEnumerator()
            {
                return _columns.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _columns.GetEnumerator();
            }

            public int Count
            {
                get { return _columns.Count; }
            }

            public void Add(IResultSetColumn item)
            {
                _columns.Add(item);
            }

            public void Clear()
            {
                _columns.Clear();
            }

            public bool Contains(IResultSetColumn item)
            {
                return _columns.Contains(item);
            }

            public void CopyTo(IResultSetColumn[] array, int arrayIndex)
            {
                _columns.CopyTo(array, arrayIndex);
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(IResultSetColumn item)
            {
                return _columns.Remove(item);
            }

            public IResultSetColumn this[int index]
            {
                get { return _columns[index]; }
                set { _columns[index] = value; }
            }
            
            /// <summary>
            /// Only binds the new column to this collection; it is not part of the collection until
            /// it is passed to Add, as Create does.
            /// </summary>
            public IResultSetColumn CreateColumn()
            {
                return new ResultSetColumn(this);
            }

            public int IndexOf(IResultSetColumn column)
            {
                return _columns.IndexOf(column);
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
            Justification = "We don't to suffic the row with 'Collection'!")]
        class ResultSetRow : IResultSetRow
        {
            readonly IResultSet _rs;

            public ResultSetRow(IResultSet rs)
            {
                _rs = rs;
            }

            /// <summary>
            /// One id per result-set column, in column order; element i is the record shown in
            /// column i.
            /// </summary>
            public RecordUid[] Uids { get; set; }

            public int Count
            {
                get { return Uids.Length; }
            }

            public IBusinessObject this[int index]
            {
                // Looks the id up in the result set's dictionary on every call.
                get { return _rs.BusinessObjects[Uids[index]]; }
            }

            public IEnumerator<IBusinessObject> GetEnumerator()
            {
                // Unlike the indexer, resolves each id through TryGetValue and yields the lookup's
                // out value, one per column in order.
                foreach (var uid in Uids)
                {
                    IBusinessObject bo;
                    _rs.BusinessObjects.TryGetValue(uid, out bo);
                    yield return bo;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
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
                // Walks the enumerator, so it tests the resolved objects rather than the ids.
                return this.Any(bo => bo == item);
            }

            public void CopyTo(IBusinessObject[] array, int arrayIndex)
            {
                // Writes one element per column starting at arrayIndex, so the array needs Count
                // free slots from there; e.g. 3 columns at arrayIndex 2 fill slots 2, 3 and 4.
                foreach (var bo in this)
                {
                    array[arrayIndex++] = bo;
                }
            }

            public bool Remove(IBusinessObject item)
            {
                throw new NotSupportedException();
            }

            public bool IsReadOnly
            {
                get { return true; }
            }

            public override string ToString()
            {
                var sb = new System.Text.StringBuilder();
                foreach (var bo in this)
                {
                    // The separator goes before every entry but the first, giving e.g. "A, null,
                    // C" for three columns where the middle one has no object.
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    if (bo == null)
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        sb.Append(bo);
                    }
                }
                return sb.ToString();
            }
        }

        class ResultSetRowCollection : IResultSetRowCollection
        {
            readonly ResultSet _rs;
            readonly List<IResultSetRow> _rows = new List<IResultSetRow>();

            public ResultSetRowCollection(ResultSet rs)
            {
                _rs = rs;
            }

            public int Count
            {
                get { return _rows.Count; }
            }

            public IResultSetRow this[int index]
            {
                get { return _rows[index]; }
            }

            public IEnumerator<IResultSetRow> GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            /// <summary>
            /// The number of ids must equal the column count exactly; e.g. with two columns, a call
            /// with three ids throws. Every id must already be registered in the result set's
            /// dictionary, so callers holding objects rather than ids should use the collection
            /// overload, which registers them first. A null array skips both checks and is stored
            /// as it is.
            /// </summary>
            public IResultSetRow Add(params RecordUid[] uids)
            {
                if (uids != null)
                {
                    if (_rs.Columns.Count != uids.Length)
                    {
                        throw new InvalidOperationException(
                            string.Format(CultureInfo.CurrentCulture,
                                "This result set contains {0} record(s) per row. You specified {1}!", _rs.Columns.Count,
                                uids.Length));
                    }
                    foreach (var uid in uids)
                    {
                        IBusinessObject bo;
                        if (!_rs.BusinessObjects.TryGetValue(uid, out bo))
                        {
                            throw new InvalidOperationException(
                                "No business object was found for the record id specified in the call to 'Add'.");
                        }
                    }
                }
                // The row stores the caller's array itself, so later changes to that array change
                // the row.
                var row = new ResultSetRow(_rs) {Uids = uids};
                _rows.Add(row);
                return row;
            }

            /// <summary>
            /// Registers each non-null object under its Uid, collects the ids in the collection's
            /// enumeration order, then hands them to the id overload for the column-count and
            /// lookup checks.
            /// </summary>
            public IResultSetRow Add(ICollection<IBusinessObject> bos)
            {
                if (bos == null)
                {
                    throw new ArgumentNullException("bos");
                }
                var index = 0;
                var uids = new RecordUid[bos.Count];
                foreach (var bo in bos)
                {
                    if (bo == null)
                    {
                        // A null object keeps its position as RecordUid.Invalid, so the ids that
                        // follow still line up with their columns.
                        uids[index++] = RecordUid.Invalid;
                        continue;
                    }
                    var uid = bo.Uid;
                    // Uses indexer assignment rather than Add, so adding an object whose Uid is
                    // already present replaces the earlier entry instead of throwing.
                    _rs._businessObjects[uid] = bo;
                    uids[index++] = uid;
                }
                return Add(uids);
            }

            public void Add(IResultSetRow item)
            {
                // Reads the given row as a collection of its resolved objects, registers them in
                // this set and wraps them in a new row; the passed row object is not the one
                // stored. The cast throws InvalidCastException for a row that is not an
                // ICollection<IBusinessObject>.
                Add((ICollection<IBusinessObject>)item);
            }

            public void Clear()
            {
                _rows.Clear();
            }

            public bool Contains(IResultSetRow item)
            {
                return _rows.Contains(item);
            }

            public void CopyTo(IResultSetRow[] array, int arrayIndex)
            {
                _rows.CopyTo(array, arrayIndex);
            }

            public bool Remove(IResultSetRow item)
            {
                return _rows.Remove(item);
            }

            public void RemoveAt(int index)
            {
                _rows.RemoveAt(index);
            }

            public bool IsReadOnly
            {
                get { return false; }
            }
        }
    }
}
