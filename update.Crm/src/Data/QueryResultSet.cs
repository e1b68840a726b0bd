/*
 * Holds the outcome of running a query statement as rows of record ids, plus one shared lookup of
 * business objects keyed by record uid. Columns are derived from the statement: one column for
 * each visible, non-internal query node. Each row must carry exactly as many uids as there are
 * columns. Rows store only uids, and every read of a row resolves them through the shared
 * dictionary, so a business object registered once serves every row that names its uid. Adding
 * rows from business objects registers those objects first, then checks the uid array against the
 * columns and the dictionary.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Collections;

#endregion

namespace update.Crm.Data
{
	public sealed class QueryResultSet : IQueryResultSet
	{
		#region Constructors/disposer

		public QueryResultSet(IQueryStatement statement)
		{
			_statement = statement;
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "QueryResultSet; BusinessObjects: {0}", _businessObjects.Count);
		}

		/// <summary>
		/// Wraps each business object in a one-element row, so this succeeds only when the
		/// statement yields exactly one column. With two visible nodes, the first row already fails
		/// the count check in Rows.Add.
		/// </summary>
		public static QueryResultSet Create(IQueryStatement statement, IEnumerable<IBusinessObject> bos)
		{
			QueryResultSet rs = new QueryResultSet(statement);
			foreach (var bo in bos)
			{
				rs.Rows.Add(new IBusinessObject[] { bo });
			}
			return rs;
		}

		/// <summary>
		/// Builds a fresh column list from the statement on every call, unlike the Columns
		/// property, which builds once and caches.
		/// </summary>
		public static IResultSetColumnCollection BuildColumns(IQueryStatement statement)
		{
			return new ResultSetColumnCollection(statement);
		}

		#endregion

		#region Properties

		public bool MoreRowsExist { get; set; }

		public int SkippedRows { get; set; }

		public CatalogValueEncoding CatalogValueEncoding { get; set; }

		/// <summary>
		/// Each access returns a new read-only view over the live dictionary, so objects added
		/// later through rows also show up in views taken earlier.
		/// </summary>
		public IBusinessObjectDictionary BusinessObjects
		{
			get { return new BusinessObjectsDictionary(_businessObjects); }
		}

		public IResultSetColumnCollection Columns
		{
			// Built on first access from the statement as it is at that moment; later changes to
			// the statement's nodes or output fields are not reflected.
			get { return _columns ?? (_columns = new ResultSetColumnCollection(Statement)); }
		}

		public IResultSetRowCollection Rows
		{
			get { return _rows ?? (_rows = new ResultSetRowCollection(this)); }
		}

		public IQueryStatement Statement
		{
			get { return _statement; }
		}

		#endregion

		#region Fields

		private readonly IQueryStatement _statement;
		/// <summary>
		/// Shared by all rows and keyed by record uid; a uid added again through a row overwrites
		/// the earlier object.
		/// </summary>
		private readonly Dictionary<RecordUid, IBusinessObject> _businessObjects = new Dictionary<RecordUid, IBusinessObject>();
		private ResultSetColumnCollection _columns;
		private ResultSetRowCollection _rows;

		#endregion

		#region Nested type: BusinessObjectsDictionary

		/// <summary>
		/// Read-only through the dictionary interface, but the explicit Add writes straight into
		/// the result set's dictionary, and Dictionary.Add throws if the uid is already present.
		/// </summary>
		private class BusinessObjectsDictionary : ReadOnlyDictionary<RecordUid, IBusinessObject>, IBusinessObjectDictionary
		{
			#region Constructors/disposer

			public BusinessObjectsDictionary(IDictionary<RecordUid, IBusinessObject> underlying) : base(underlying)
			{
				_underlying = underlying;
			}

			#endregion

			#region IBusinessObjectDictionary Members

			void IBusinessObjectDictionary.Add(IBusinessObject bo)
			{
				_underlying.Add(bo.Uid, bo);
			}

			#endregion

			#region Fields

			private readonly IDictionary<RecordUid, IBusinessObject> _underlying;

			#endregion
		}

		#endregion

		#region Nested type: ResultSetColumn

		private class ResultSetColumn : IResultSetColumn
		{
			#region Methods

			public override string ToString()
			{
				return string.Format(CultureInfo.CurrentCulture, "{0} as {1}", InfoAreaId, Alias);
			}

			#endregion

			#region Properties

			public string Alias { get; set; }

			public string InfoAreaId { get; set; }

			public int ColumnIndex { get; set; }

			public int[] FieldIds { get; set; }

			#endregion
		}

		#endregion

		#region Nested type: ResultSetColumnCollection

		private class ResultSetColumnCollection : IResultSetColumnCollection
		{
			#region Constructors/disposer

			public ResultSetColumnCollection(IQueryStatement statement)
			{
				_statement = statement;
				BuildColumns();
			}

			#endregion

			#region Methods

			#region IEnumerable<IResultSetColumn> Members

			public IEnumerator<IResultSetColumn> GetEnumerator()
			{
				return _columns.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _columns.GetEnumerator();
			}

			#endregion

			/// <summary>
			/// Walks the node tree in AllNodes order and numbers only the nodes that pass the
			/// filter, so ColumnIndex has no gaps. Example: a visible root, a FilterOnly child and
			/// a visible default child give columns 0 and 1; the FilterOnly node gets no index.
			/// </summary>
			private void BuildColumns()
			{
				IQueryStatement stmt = _statement;
				_columns.Clear();
				int colIndex = 0;
				foreach (IQueryNode qn in QueryNodeExtensions.AllNodes(stmt.Root))
				{
					// Internal query nodes never get a column in the result set
					if (!(qn.Visible) ||
					    qn.LinkType == QueryLinkType.InfoArea ||
					    qn.LinkType == QueryLinkType.FilterOnly ||
					    qn.LinkType == QueryLinkType.Union ||
					    qn.LinkType == QueryLinkType.Properties)
						continue;
					ResultSetColumn col = new ResultSetColumn
					{
						Alias = qn.Alias,
						InfoAreaId = qn.InfoAreaId,
						ColumnIndex = colIndex++
					};

					List<int> outFields = new List<int>();

					// A column's FieldIds are the output fields whose alias matches the node alias
					// by ordinal, case-sensitive comparison, kept in output-field order. A node
					// with no such fields gets an empty array.
					foreach (IQueryField field in stmt.OutputFields)
						if (string.CompareOrdinal(field.Alias, qn.Alias) == 0)
							outFields.Add(field.FieldId);

					col.FieldIds = outFields.ToArray();
					_columns.Add(col);
				}
			}

			public int Count
			{
				get { return _columns.Count; }
			}

			/// <summary>
			/// The collection mirrors the statement, so every mutator throws ReadOnlyException.
			/// </summary>
			public IResultSetColumn this[int index]
			{
				get { return _columns[index]; }
				set { throw new ReadOnlyException(); }
			}

			public IResultSetColumn CreateColumn()
			{
				throw new ReadOnlyException();
			}

			public void Add(IResultSetColumn item)
			{
				throw new ReadOnlyException();
			}

			public void Clear()
			{
				throw new ReadOnlyException();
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
				get { return true; }
			}

			public bool Remove(IResultSetColumn item)
			{
				throw new ReadOnlyException();
			}

			#endregion

			#region Fields

			private readonly IQueryStatement _statement;
			private readonly List<IResultSetColumn> _columns = new List<IResultSetColumn>();

			#endregion
		}

		#endregion

		#region Nested type: ResultSetRow

		[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
		private class ResultSetRow : IResultSetRow
		{
			#region Constructors/disposer

			public ResultSetRow(QueryResultSet rs)
			{
				_rs = rs;
			}

			#endregion

			#region Methods

			#region IEnumerable<IBusinessObject> Members

			/// <summary>
			/// Yields one entry per uid, in column order. A uid with no registered object, such as
			/// RecordUid.Invalid for an empty column, yields null rather than being skipped.
			/// </summary>
			public IEnumerator<IBusinessObject> GetEnumerator()
			{
				foreach (RecordUid uid in Uids)
				{
					IBusinessObject bo;
					_rs.BusinessObjects.TryGetValue(uid, out bo);
					yield return bo;
				}
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion

			#region ICollection<IBusinessObject> Members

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
				// Compares by reference, so an equal but distinct business object instance is not
				// found.
				return this.Any(bo => ReferenceEquals(bo, item));
			}

			/// <summary>
			/// Does no length check of its own; an array too short to hold Count entries from
			/// arrayIndex fails on the array indexer.
			/// </summary>
			public void CopyTo(IBusinessObject[] array, int arrayIndex)
			{
				foreach (IBusinessObject bo in this)
				{
					array[arrayIndex++] = bo;
				}
			}

			public bool Remove(IBusinessObject item)
			{
				throw new NotSupportedException();
			}

			#endregion

			public override string ToString()
			{
				return string.Format(CultureInfo.CurrentCulture, "Uids: {0}", StringTools.Join(Uids, ","));
			}

			#endregion

			#region Properties

			public RecordUid[] Uids { get; set; }

			public int Count
			{
				get { return Uids.Length; }
			}

			/// <summary>
			/// Uses the same lookup as enumeration: a missing object gives null, while an index
			/// outside Uids throws.
			/// </summary>
			public IBusinessObject this[int index]
			{
				get
				{
					RecordUid uid = Uids[index];
					IBusinessObject bo;
					_rs.BusinessObjects.TryGetValue(uid, out bo);
					return bo;
				}
			}

			public bool IsReadOnly
			{
				get { return true; }
			}

			#endregion

			#region Fields

			private readonly QueryResultSet _rs;

			#endregion
		}

		#endregion

		#region Nested type: ResultSetRowCollection

		private class ResultSetRowCollection : IResultSetRowCollection
		{
			#region Constructors/disposer

			public ResultSetRowCollection(QueryResultSet rs)
			{
				_rs = rs;
			}

			#endregion

			#region Methods

			#region IEnumerable<IResultSetRow> Members

			public IEnumerator<IResultSetRow> GetEnumerator()
			{
				return _rows.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _rows.GetEnumerator();
			}

			#endregion

			/// <summary>
			/// The count check runs before the lookup check. Invalid uids are allowed as empty
			/// cells, but every valid uid must already be in the business object dictionary.
			/// Example: with 2 columns, Add(uidA, RecordUid.Invalid) succeeds if uidA is
			/// registered, while Add(uidA) throws the count error.
			/// </summary>
			public IResultSetRow Add(params RecordUid[] uids)
			{
				if (uids != null)
				{
					int columnCount = _rs.Columns.Count;
					if (columnCount != uids.Length)
						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
																		  "This result set contains {0} record(s) per row. You specified {1}!",
																		  columnCount, uids.Length));
					foreach (RecordUid uid in uids)
					{
						IBusinessObject bo;
						if (uid.IsValid && !_rs.BusinessObjects.TryGetValue(uid, out bo))
							throw new InvalidOperationException(
								"No business object was found for the record id specified in the call to 'AddRow'.");
					}
				}
				ResultSetRow row = new ResultSetRow(_rs) {Uids = uids};
				_rows.Add(row);
				return row;
			}

			/// <summary>
			/// Registers each non-null object under its uid before delegating to the uid overload,
			/// which is what lets that overload's lookup check pass; null entries become
			/// RecordUid.Invalid. Because objects are registered before the count check, a rejected
			/// row still leaves its objects in the dictionary.
			/// </summary>
			public IResultSetRow Add(ICollection<IBusinessObject> bos)
			{
				if (bos == null)
					throw new ArgumentNullException("bos");
				int colIndex = 0;
				RecordUid[] uids = new RecordUid[bos.Count];
				foreach (IBusinessObject bo in bos)
				{
					if (bo != null)
					{
						RecordUid uid = bo.Uid;
						_rs._businessObjects[uid] = bo;
						uids[colIndex++] = uid;
					}
					else
						uids[colIndex++] = RecordUid.Invalid;
				}
				return Add(uids);
			}

			/// <summary>
			/// Rebuilds a new row from the item's business objects. The item instance itself is not
			/// stored, so Contains(item) afterwards returns false.
			/// </summary>
			public void Add(IResultSetRow item)
			{
				Add((ICollection<IBusinessObject>) item);
			}

			/// <summary>
			/// Clearing or removing rows leaves the business object dictionary untouched.
			/// </summary>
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

			#endregion

			#region Properties

			public int Count
			{
				get { return _rows.Count; }
			}

			public IResultSetRow this[int index]
			{
				get { return _rows[index]; }
			}

			public bool IsReadOnly
			{
				get { return false; }
			}

			#endregion

			#region Fields

			private readonly QueryResultSet _rs;
			private readonly List<IResultSetRow> _rows = new List<IResultSetRow>();

			#endregion
		}

		#endregion
	}
}
