using System;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Provides a result set like interface for database collection.
	/// </summary>
	public class QueryResultSetWriter : IQueryResultSetWriter
	{
		// -----------------------------------------------------------------------------
		// Fields
		// -----------------------------------------------------------------------------
		private readonly IQueryResultSet _out;
		private bool _closed;
		private int _row;
		private int _rowsAdded;

		// -----------------------------------------------------------------------------
		// Constructors
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Constructs a <see cref="QueryResultSetWriter"/> instance.
		/// </summary>
		/// <param name="out">A result set to write to.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="out"/> is <c>null</c>.</exception>
		public QueryResultSetWriter([NotNull] IQueryResultSet @out)
		{
			if (@out == null) throw new ArgumentNullException("out");

			_out = @out;
			// With no limit set, MaxRows stays at int.MaxValue, so _rowsAdded never reaches it in
			// practice.
			MaxRows = int.MaxValue;
		}

		/// <summary>
		/// Gets or sets the number of rows to skip.
		/// </summary>
		public int SkipRows { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of rows to return,
		/// not counting rows skipped by <see cref="SkipRows"/>.
		/// </summary>
		public int MaxRows { get; set; }

		/// <summary>
		/// Writes data <paramref name="row"/> to the underlying result set.
		/// </summary>
		/// <param name="row">Row data to write.</param>
		/// <returns><c>true</c> if writing can continue, and <c>false</c> if the underlying collection
		/// has buffered the limit of rows that it can handle, or even the internally represented max row count (skipping not included).</returns>
		public bool Write(IBusinessObject[] row)
		{
			if (_closed) throw new InvalidOperationException("Cannot write to a result set writer that is already closed!");
			// Once the limit is reached, any further row means the full result holds more rows, so
			// the result set is flagged before writing stops.
			if (_rowsAdded >= MaxRows)
			{
				// Signal to the result set that this query will return more rows if it was a full query execution.
				_out.MoreRowsExist = true;
				return false;
			}

			// Skipped rows count only against SkipRows and never against MaxRows. Example:
			// SkipRows 2 and MaxRows 3 drop rows 1 and 2, then keep rows 3 to 5.
			if (_row < SkipRows)
			{
				_row++;
				return true;
			}

			_out.Rows.Add(row);
			_rowsAdded++;

			// Returns true even when the row just added reached MaxRows, so the caller writes one
			// more row and the check above sets MoreRowsExist.
			return _rowsAdded <= MaxRows;
		}

		/// <summary>
		/// Closes the writer.
		/// </summary>
		public void Close()
		{
			_closed = true;
		}

		/// <summary>
		/// Closes the writer.
		/// </summary>
		/// <param name="moreRowsExist">Whether more rows exist in the database, based on the results of the search.
		/// This is <c>true</c> if the query was run with a hard limit on the number of rows that could be returned.</param>
		public void Close(bool moreRowsExist)
		{
			_closed = true;
			// This overrides any MoreRowsExist value set by Write, because the caller knows
			// whether the search itself was cut short.
			_out.MoreRowsExist = moreRowsExist; // When closing the writer, we know, because of the query execution context whether it was skipped or not.
		}
	}
}
