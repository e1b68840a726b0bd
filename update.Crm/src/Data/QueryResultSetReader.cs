/*
 * Reads rows already held in a query result set one at a time, advancing an index; Close sets that
 * index to -1 so later Read calls return false.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data {
    /// <summary>
    /// Used to read rows "cached" in <see cref="IQueryResultSet"/>.
    /// </summary>
    public sealed class QueryResultSetReader: IQueryResultSetReader {
        private readonly IQueryResultSet _rs;
        private IResultSetRow _row;
        private int _rowIndex;

        public QueryResultSetReader([NotNull] IQueryResultSet rs) {
            if (rs == null) {
                throw new ArgumentNullException("rs");
            }
            _rs = rs;
        }

        /// <summary>
        /// Releases nothing; the result set is left untouched.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);
        }

        #region IQueryResultSetReader

        /// <summary>
        /// True while cached rows remain unread or the result set itself reports more rows beyond
        /// those cached.
        /// </summary>
        public bool MoreRowsExist {
            get {
                return _rowIndex < _rs.Rows.Count || _rs.MoreRowsExist;
            }
        }

        public IResultSetColumnCollection Columns {
            get {
                return _rs.Columns;
            }
        }

        public IResultSetRow Row {
            get {
                return _row;
            }
        }

        /// <summary>
        /// With 2 cached rows, the first two calls return them and the third returns false with Row
        /// null; the same happens after Close.
        /// </summary>
        public bool Read() {
            if (_rowIndex < 0 || _rowIndex >= _rs.Rows.Count) {
                _row = null;
                return false;
            }
            _row = _rs.Rows[_rowIndex++];
            return true;
        }

        public void Close() {
            _rowIndex = -1;
            _row = null;
        }
        #endregion
    }
}
