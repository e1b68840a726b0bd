/*
 * Projects a result set into a grid of field values. Each grid column names a record slot by alias
 * together with a field id, and each grid row wraps one result-set row and reads that field from
 * the slot's business object. The column collection copies the result set's alias-to-index and
 * alias-to-info-area maps when it is first created, and the row collection wraps the result set's
 * rows when it is first created, so both reflect the result set as it was at first access. A cell
 * read returns null for an empty slot and the hiding mask for a masked field of the column's info
 * area.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using FieldId = System.Int32;


namespace update.Crm.Collections
{
    public class ResultSetGridView : IResultSetGridView
    {
        readonly IResultSet _rs;
        GridViewColumnCollection _columns;
        GridViewRowCollection _rows;

        public ResultSetGridView([NotNull] IResultSet rs)
        {
            _rs = rs;
        }

        public IResultSet ResultSet
        {
            get { return _rs; }
        }

        public IResultSetGridViewColumnCollection Columns
        {
            // Created on first access, which fixes the alias maps to the result set's columns at
            // that moment.
            get { return _columns ?? (_columns = new GridViewColumnCollection(this)); }
        }

        public IResultSetGridViewRowCollection Rows
        {
            // Built on first access; rows added to the result set afterwards do not appear.
            get { return _rows ?? (_rows = new GridViewRowCollection(this)); }
        }

        class GridViewColumn : IResultSetGridViewColumn
        {
            IDictionary<string, string> _attributes;

            public string Alias { get; set; }

            public string InfoAreaId { get; set; }

            public FieldId FieldId { get; set; }

            /// <summary>
            /// Position of the source record within each result-set row, resolved from the alias
            /// when the column is created.
            /// </summary>
            public int RecordColumnIndex { get; set; }

            public bool HasAttributes
            {
                // Checks the field rather than the property, so asking does not allocate an empty
                // dictionary.
                get { return _attributes != null && _attributes.Count > 0; }
            }

            public IDictionary<string, string> Attributes
            {
                get { return _attributes ?? (_attributes = new Dictionary<string, string>()); }
            }
        }

        class GridViewColumnCollection : IResultSetGridViewColumnCollection
        {
            readonly ResultSetGridView _view;
            readonly Dictionary<string, string> _aliasToInfoAreaId = new Dictionary<string, string>();
            readonly Dictionary<string, int> _aliasToRecordIndex = new Dictionary<string, int>();

            readonly List<IResultSetGridViewColumn> _columns = new List<IResultSetGridViewColumn>();

            public GridViewColumnCollection(ResultSetGridView view)
            {
                _view = view;
                // If two result-set columns share an alias, the later one overwrites the earlier
                // one in both maps.
                foreach (var c in _view._rs.Columns)
                {
                    _aliasToRecordIndex[c.Alias] = c.ColumnIndex;
                    _aliasToInfoAreaId[c.Alias] = c.InfoAreaId;
                }
            }

            public int Count
            {
                get { return _columns.Count; }
            }

            public IResultSetGridViewColumn this[int index]
            {
                get { return _columns[index]; }
            }

            public IEnumerator<IResultSetGridViewColumn> GetEnumerator()
            {
                return _columns.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _columns.GetEnumerator();
            }

            /// <summary>
            /// The alias must have been present in the result set when this collection was created;
            /// otherwise the dictionary lookup in CreateColumn throws KeyNotFoundException. One
            /// alias can back several grid columns, e.g. Add("Root", 1) and Add("Root", 2) give two
            /// grid columns over the same record slot.
            /// </summary>
            public IResultSetGridViewColumn Add(string alias, FieldId fieldId)
            {
                return Add(CreateColumn(alias, fieldId));
            }

            /// <summary>
            /// Works like Add but places the column at index and shifts later grid columns right;
            /// cell positions in every row shift with it, because rows read the column list live.
            /// </summary>
            public IResultSetGridViewColumn Insert(int index, string alias, FieldId fieldId)
            {
                return Insert(index, CreateColumn(alias, fieldId));
            }

            public void Clear()
            {
                _columns.Clear();
            }

            IResultSetGridViewColumn Add(IResultSetGridViewColumn column)
            {
                _columns.Add(column);
                return column;
            }

            IResultSetGridViewColumn Insert(int index, IResultSetGridViewColumn column)
            {
                _columns.Insert(index, column);
                return column;
            }

            IResultSetGridViewColumn CreateColumn(string alias, FieldId fieldId)
            {
                return new GridViewColumn
                {
                    Alias = alias,
                    FieldId = fieldId,
                    RecordColumnIndex = AliasToRecordIndex(alias),
                    InfoAreaId = AliasToInfoAreaId(alias)
                };
            }

            int AliasToRecordIndex(string alias)
            {
                return _aliasToRecordIndex[alias];
            }

            string AliasToInfoAreaId(string alias)
            {
                return _aliasToInfoAreaId[alias];
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
            Justification = "We don't like to suffix the row with 'Collection'!")]
        class GridViewRow : IResultSetGridViewRow
        {
            readonly IResultSetRow _row;
            readonly ResultSetGridView _view;

            public GridViewRow(ResultSetGridView view, IResultSetRow row)
            {
                _view = view;
                _row = row;
            }

            public IResultSetRow ResultRow
            {
                get { return _row; }
            }

            /// <summary>
            /// Width follows the view's current grid columns, not the number of records in the row.
            /// </summary>
            public int Count
            {
                get { return _view.Columns.Count; }
            }

            public object this[int index]
            {
                get
                {
                    // Reads the column list on each call, so grid columns added after the row was
                    // built are still reflected.
                    var column = _view.Columns[index];
                    var ri = column.RecordColumnIndex;
                    var bo = ResultRow[ri];
                    if (bo == null)
                    {
                        return null;
                    }
                    // A field listed under the column's info area yields the hiding mask instead
                    // of its value; this check comes after the null test, so an empty slot still
                    // yields null.
                    if (InfoAreaFieldsHidingHelper.MaskedFields.ContainsKey(column.InfoAreaId) &&
                        InfoAreaFieldsHidingHelper.MaskedFields[column.InfoAreaId].Contains(column.FieldId))
                    {
                        return InfoAreaFieldsHidingHelper.HidingMask;
                    }
                    return bo.Get(column.FieldId);
                }
            }

            public IEnumerator<object> GetEnumerator()
            {
                // Starts at -1 so that the first column always fetches its record.
                var lastRecordIndex = -1;
                IBusinessObject bo = null;
                foreach (var column in _view.Columns)
                {
                    var ri = column.RecordColumnIndex;
                    // Reuses the last fetched record while consecutive columns point at the same
                    // slot; e.g. record indices 0, 0, 1, 0 cause three lookups, because returning
                    // to slot 0 fetches it again.
                    if (lastRecordIndex != ri)
                    {
                        lastRecordIndex = ri;
                        bo = ResultRow[ri];
                    }
                    if (bo == null)
                    {
                        yield return null;
                    }
                    else if (InfoAreaFieldsHidingHelper.MaskedFields.ContainsKey(column.InfoAreaId) &&
                        InfoAreaFieldsHidingHelper.MaskedFields[column.InfoAreaId].Contains(column.FieldId))
                    {
                        yield return InfoAreaFieldsHidingHelper.HidingMask;
                    }
                    else
                    {
                        yield return bo.Get(column.FieldId);
                    }
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        class GridViewRowCollection : IResultSetGridViewRowCollection
        {
            readonly ResultSetGridView _view;
            readonly List<IResultSetGridViewRow> _rows = new List<IResultSetGridViewRow>();

            public GridViewRowCollection(ResultSetGridView view)
            {
                _view = view;
                BuildRows();
            }

            public int Count
            {
                get { return _rows.Count; }
            }

            public IResultSetGridViewRow this[int index]
            {
                get { return _rows[index]; }
            }

            public IEnumerator<IResultSetGridViewRow> GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            void BuildRows()
            {
                // Clearing first leaves the list with exactly one wrapper per result-set row, in
                // the same order.
                _rows.Clear();
                foreach (var row in _view._rs.Rows)
                {
                    _rows.Add(new GridViewRow(_view, row));
                }
            }
        }
    }
}
