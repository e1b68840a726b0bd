/*
 * Forwards queries, statements, transactions and the command timeout to another connection without
 * taking ownership of it. Close does nothing, and Dispose never disposes the wrapped connection.
 * Disposing only raises Disposing and sets a flag, so the wrapped connection stays open.
 */
using System;
using System.Data;
using update.Lib;

namespace @update.Configuration.Data {
	internal class WrappedDatabaseConnection : IDatabaseConnection {
		private readonly IDatabaseConnection _base;
		private bool _isDisposed;

		public WrappedDatabaseConnection(IDatabaseConnection @base) {
			_base = @base;
		}

		#region IDatabaseConnection Members

		public event EventHandler Disposing;

		public int CommandTimeout {
			get { return _base.CommandTimeout; }
			set { _base.CommandTimeout = value; }
		}
		public IDatabaseTransaction BeginTransaction() {
			return _base.BeginTransaction();
		}

		/// <summary>
		/// Left empty so closing this wrapper leaves the wrapped connection open.
		/// </summary>
		public void Close() {}

		public bool IsOpen {
			// Reports the wrapped connection's state, which disposing this wrapper does not
			// change.
			get { return _base.IsOpen; }
		}

		#endregion.

		#region IQueryable Members

		public DataTable ExecuteQuery(string statement, params DbParameter[] parameters) {
			return _base.ExecuteQuery(statement, parameters);
		}
		public DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters) {
			return _base.ExecuteStoredProcedure(procedureName, parameters);
		}
		public object ExecuteQueryScalar(string statement, params DbParameter[] parameters) {
			return _base.ExecuteQueryScalar(statement, parameters);
		}

		public int ExecuteStatement(string statement, params DbParameter[] parameters) {
			return _base.ExecuteStatement(statement, parameters);
		}
		public int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters)
	    {
            return _base.ExecuteIdentityInsert(tableName, identityColumn, otherColumns, valuePrefix, valuePostfix, parameters);
		}


		#endregion.

		#region Implementation of IDisposable

		public void Dispose() {
			// Must be true.
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		// The bulk of the clean-up code is implemented in Dispose(bool)
		protected virtual void Dispose(bool isDisposing) {
			if(isDisposing || !_isDisposed) {
				if(Disposing != null)
					Disposing(this, EventArgs.Empty);
				_isDisposed = true;
			}
		}

		#endregion. 
	}
}
