/*
 * Adapts a read cursor to the result-set reader interface by turning each cursor row into one
 * business object per visible query node. Read pulls the next cursor row into a reused buffer.
 * BuildRow then maps each info area result to a business object, gives volatile records temporary
 * negative ids, and raises per-info-area Read events that can abort the query. The objects are
 * wrapped in a read-only row exposed through Row until the next Read. After the cursor reports its
 * last row, the reader stays at the end and Row is null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Collections;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data {
    /// <summary>
    /// This class return rows read by a read cursor.
    /// </summary>
    internal sealed class CursorResultSetReader: IResultSetReader {
        /// <summary>
        /// Buffer filled by every cursor Read and reused across rows, so BuildRow must finish with
        /// its contents before the next Read.
        /// </summary>
        private readonly CursorMDResultRow _cursorRow = new CursorMDResultRow();
        private readonly IReadCursorMDReader _cursor;
        private readonly IServiceLocator _services;
        private readonly IQueryStatement _statement;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "eof")]
        private bool _eof;
        private ResultSetRow _row;
        /// <summary>
        /// Used to create volatile uids for volatile records.
        /// </summary>
        private long _nextVolatileRecordId = -1;

        public CursorResultSetReader(IServiceLocator services, IQueryStatement statement, IReadCursorMDReader cursor) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            if (statement == null) {
                throw new ArgumentNullException("statement");
            }
            if (cursor == null) {
                throw new ArgumentNullException("cursor");
            }

            _services = services;
            _statement = statement;
            _cursor = cursor;
            // Columns are derived from the statement once, independently of any row the cursor
            // returns.
            Columns = QueryResultSet.BuildColumns(statement);
        }

        public IResultSetColumnCollection Columns {
            get;
            set;
        }

        /// <summary>
        /// How to decode ids in fields with catalogs.
        /// </summary>
        public CatalogValueEncoding CatalogValueEncoding {
            get;
            set;
        }

        public IDictionary<string, object> Properties {
            get;
            set;
        }

        public IResultSetRow Row {
            get {
                return _row;
            }
        }

        /// <summary>
        /// After the end is reached this returns false without touching the cursor again; otherwise
        /// each successful cursor read becomes a new Row.
        /// </summary>
        public bool Read() {
            if (_eof) {
                return false;
            }
            if (!_cursor.Read(_cursorRow)) {
                _eof = true;
                _row = null;
                return false;
            }
            BuildRow();
            return true;
        }

        public void Close() {
            _cursor.Close();
        }

        /// <summary>
        /// Close only closes the cursor, while Dispose disposes it.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);
            if (_cursor != null) {
                _cursor.Dispose();
            }
        }

        /// <summary>
        /// Cursor info area results line up by position with all nodes of the query tree, but only
        /// visible nodes get a slot, so index falls behind n when hidden nodes are skipped. For
        /// example, nodes [visible, hidden, visible] give a two-slot array filled from results 0
        /// and 2.
        /// </summary>
        private void BuildRow() {
            // only include visible nodes
            IQueryNode[] nodes = _statement.Root.AllNodes().ToArray();
            int count = nodes.Length;
            IBusinessObject[] bos = new IBusinessObject[nodes.Count(n => n.Visible)];
            int index = 0;
            for (int n = 0; n < count; n++) {
                ReadCursorMDInfoAreaResult infoAreaResult = _cursorRow.InfoAreaResults[n];
                IReadCursorMDInfoAreaSettings infoAreaResultSettings = infoAreaResult.InfoAreaSettings;
                IQueryNode node = nodes[n];
                if (!node.Visible) {
                    continue;
                }

                // An invalid uid means either a volatile record, which gets the next negative
                // temporary id, or no record at all.
                RecordUid uid = RecordUid.From(node.InfoAreaId, RecordId.FromInt64(infoAreaResult.RecordId));
                if (!uid.IsValid) {
                    if ((infoAreaResultSettings.Flags & CrmCursorFlags.Query_Volatile) != 0) {
                        uid.RecordId = RecordId.FromInt64(_nextVolatileRecordId--);
                    }
                    else {
                        uid = RecordUid.Invalid;
                    }
                }

                IBusinessObject bo = null;
                // Only a valid uid produces a business object; other slots stay null, and Uids
                // reports them as RecordUid.Invalid.
                if (uid.IsValid) {
                    bo = new BusinessObject(_services, uid.InfoAreaId) {
                        Uid = uid,
                        CatalogValueEncoding = CatalogValueEncoding
                    };

                    // FieldIds and Values are parallel: the value at position f belongs to the
                    // field id at f.
                    for (int f = 0; f < infoAreaResultSettings.FieldIds.Length; f++) {
                        bo.Set(infoAreaResultSettings.FieldIds[f], infoAreaResult.Values[f]);
                    }
                }
                
                bos[index++] = bo;
            }

            // Dispatch read events for all bos.
            IEventHub eventHub = _services.Get<IEventHub>();
            string currentInfoAreaId = null;
            IEvent<ReadEventArgs> handler = null;
            ReadEventArgs args = null;
            foreach (IBusinessObject bo in bos) {
                if (bo == null) {
                    continue;
                }
                if (String.CompareOrdinal(bo.InfoArea.InfoAreaId, currentInfoAreaId) != 0) {
                    currentInfoAreaId = bo.InfoArea.InfoAreaId;
                    string key = String.Format(CultureInfo.InvariantCulture, "/InfoAreas/{0}/Read", currentInfoAreaId);
                    handler = eventHub.TryGetEvent<ReadEventArgs>(key);
                }
                if (handler == null) {
                    continue;
                }
                // One args instance is created lazily, only once a handler exists, and reused; its
                // object and control flow are reset before each raise.
                if (args == null) {
                    args = new ReadEventArgs(_services) {
                        Properties = Properties
                    };
                }
                args.BusinessObject = bo;
                args.ControlFlow = EventControlFlow.Continue;
                handler.Raise(this, args);
                // Abort stops the whole query, and any value other than Continue or Abort is
                // rejected; either exception leaves _row as it was, because it is assigned only
                // after all events.
                switch (args.ControlFlow) {
                    case EventControlFlow.Continue:
                        break;
                    case EventControlFlow.Abort:
                        throw new OperationAbortedException(String.Format(CultureInfo.CurrentCulture, "Query '{0}' was aborted by event handler 'Read'.", GetType().Name));
                    default:
                        throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported in a query.", args.ControlFlow));
                }
            }
            _row = new ResultSetRow(bos);
        }

        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
        private class ResultSetRow: IResultSetRow {
            private readonly IBusinessObject[] _bos;

            public ResultSetRow(IBusinessObject[] bos) {
                _bos = bos;
            }

            public RecordUid[] Uids {
                get {
                    // Builds a new array on every call.
                    return _bos.Select(bo => bo == null ? RecordUid.Invalid : bo.Uid).ToArray();
                }
            }

            public int Count {
                get {
                    return _bos.Length;
                }
            }

            public IBusinessObject this[int index] {
                get {
                    return _bos[index];
                }
            }

            public IEnumerator<IBusinessObject> GetEnumerator() {
                foreach (IBusinessObject bo in _bos) {
                    yield return bo;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }

            public void Add(IBusinessObject item) {
                throw new NotSupportedException();
            }

            public void Clear() {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Membership uses reference identity, not the objects' own Equals.
            /// </summary>
            public bool Contains(IBusinessObject item) {
                foreach (IBusinessObject bo in this) {
                    if (ReferenceEquals(bo, item)) {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Copies every slot, nulls included, so the target needs Count free places starting at
            /// arrayIndex.
            /// </summary>
            public void CopyTo(IBusinessObject[] array, int arrayIndex) {
                foreach (IBusinessObject bo in this) {
                    array[arrayIndex++] = bo;
                }
            }

            public bool Remove(IBusinessObject item) {
                throw new NotSupportedException();
            }

            public bool IsReadOnly {
                get {
                    return true;
                }
            }

            public override string ToString() {
                return String.Format(CultureInfo.CurrentCulture, "{0}", StringTools.Join(_bos, ","));
            }
        }
    }
}
