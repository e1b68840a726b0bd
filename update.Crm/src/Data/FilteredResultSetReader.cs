/*
 * Wraps another result set reader and hides the rows a predicate rejects; columns, the current
 * row, closing and disposal all pass straight through to the wrapped reader.
 */
using System;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;

namespace update.Crm.Data {
	public sealed class FilteredResultSetReader : IResultSetReader {
		readonly IResultSetReader _reader;
		readonly Func<IResultSetRow, bool> _predicate;

		public FilteredResultSetReader(IResultSetReader reader, Func<IResultSetRow, bool> predicate) {
			_reader = reader;
			_predicate = predicate;
		}

		public void Dispose() {
			_reader.Dispose();
		}

		public IResultSetColumnCollection Columns {
			get { return _reader.Columns; }
		}


		public IResultSetRow Row {
			get { return _reader.Row; }
		}

		/// <summary>
		/// Keeps reading until the predicate accepts a row or the source runs out, so Row always
		/// shows an accepted row after true. The predicate is never called once the source returns
		/// false.
		/// </summary>
		public bool Read() {
			bool result;
			do {
				result = _reader.Read();
			} while (result && !_predicate(_reader.Row));
			return result;
		}

		public void Close() {
			_reader.Close();
		}
	}
}
