using System;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Data
{
	/// <summary>
	/// Provides a result set like interface for database reading from a query command.
	/// </summary>
	public sealed class QueryCommandReader : IQueryResultSetReader
	{
		// -----------------------------------------------------------------------------
		// Fields
		// -----------------------------------------------------------------------------
		private readonly IQueryCommand _query;
		private readonly IServiceLocator _services;
		private IQueryResultSet _result;
		private int _chunkSize;
		private int _chunkNo;
		private bool _closed;

		/// <summary>
		/// Index of the current row within the fetched chunk, or -1 if a new chunk must be fetched.
		/// </summary>
		private int _currentRow = -1;

		// -----------------------------------------------------------------------------
		// Constructors
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Constructs a <see cref="QueryCommandReader"/> instance.
		/// </summary>
		/// <param name="services">A service provider (not <c>null</c>).</param>
		/// <param name="query">A query command (not <c>null</c>).</param>
		public QueryCommandReader([NotNull] IServiceLocator services, [NotNull] IQueryCommand query)
		{
			if (services == null) throw new ArgumentNullException("services");
			if (query == null) throw new ArgumentNullException("query");

			_query = query;
			_services = services;
			// Columns come from the statement, so they are known before the first Read runs the
			// query.
			Columns = QueryResultSet.BuildColumns(query.Statement);

			// MaxRows is used as chunk size, or a default of 20 rows.
			ChunkSize = query.MaxRows > 0 ? query.MaxRows : 20;

			// Initially we assume that more rows exist.
			MoreRowsExist = true;
		}

		/// <summary>
		/// Gets or sets the size of the first chunk of rows to fetch.
		/// </summary>
		public int FirstChunkSize { get; set; }

		// -----------------------------------------------------------------------------
		// Properties
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the chunk size, i.e. the number of rows to fetch from
		/// the database at each step.
		/// </summary>
		/// <remarks>If the chunk size is negative or zero, the behaviour of the object is undefined.</remarks>
		/// <exception cref="ArgumentOutOfRangeException">If the <paramref name="value"/> is negative or zero.</exception>
		public int ChunkSize
		{
			get { return _chunkSize; }
			set
			{
				if (value <= 0) throw new ArgumentOutOfRangeException("value");
				_chunkSize = value;
			}
		}

		/// <summary>
		/// Gets whether more rows exist in the database after the ones already fetched.
		/// </summary>
		public bool MoreRowsExist { get; private set; }

		/// <summary>
		/// Gets the columns of the result set.
		/// </summary>
		public IResultSetColumnCollection Columns { get; private set; }

		/// <summary>
		/// Gets the query command that was used to read data.
		/// </summary>
		public IQueryCommand Query
		{
			get { return _query; }
		}

		/// <summary>
		/// Gets the current row of the reader.
		/// </summary>
		public IResultSetRow Row { get; private set; }

		/// <summary>
		/// Advances the cursor one step towards the next rows.
		/// </summary>
		/// <returns><c>true</c> if the cursor moved forward and a new row is available,
		/// <c>false</c> if no new row exists and the end of the rows has been reached.</returns>
		/// <exception cref="InvalidOperationException">If the reader has been <see cref="Close"/>d.</exception>
		public bool Read()
		{
			// Close only sets a flag, so reading after Close throws here instead of touching the
			// last result.
			if (_closed) throw new InvalidOperationException("Failed to read from an already closed query command reader!");
			// Once the end is reached, later calls return false without running the query again.
			if (!MoreRowsExist) return false;

			while (true)
			{
				if (_currentRow < 0)
				{
					// Only the first chunk may use FirstChunkSize; every later chunk uses
					// ChunkSize. Example: FirstChunkSize 5 and ChunkSize 20 fetch 5 rows, then 20,
					// then 20.
					_query.MaxRows = _chunkNo == 0 && FirstChunkSize > 0 ? FirstChunkSize : ChunkSize;
					// Each pass re-executes the query with the current SkipRows and MaxRows, so a
					// chunk is a fresh window over the results rather than a continuation of a
					// server-side cursor.
					_result = _query.Execute(_services);
					_currentRow = 0;
					_chunkNo++;
				}
				else
				{
					_currentRow++;
				}

				// A chunk with zero rows falls through to the MoreRowsExist test and does not
				// index into Rows.
				if (_currentRow < _result.Rows.Count)
				{
					break; // We're successful.
				}

				// The reader is finished only when the fetched chunk is used up and the result set
				// reports no further rows.
				if (!_result.MoreRowsExist)
				{
					MoreRowsExist = false;
					return false;
				}

				_currentRow = -1;
				// The window advances by the chunk size just requested, not by the number of rows
				// returned. Example: SkipRows 0 with MaxRows 5 becomes SkipRows 5 for the next
				// fetch.
				_query.SkipRows += _query.MaxRows;
			}

			Row = _result.Rows[_currentRow];
			return true;
		}

		/// <summary>
		/// Releases all resources used by the database reader.
		/// </summary>
		public void Dispose() { }

		/// <summary>
		/// Closes the reader. Always use in a try-finally block.
		/// </summary>
		public void Close()
		{
			_closed = true;
		}
	}
}
