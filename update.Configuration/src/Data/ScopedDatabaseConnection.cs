/*
 * Wraps a database connection and registers it in the CallContext under a key built from a scope
 * name, so code in the same call context can fetch it with Get(scopeName). Only one connection per
 * scope may be registered at a time, and the constructor throws if the slot is taken. Query,
 * statement, transaction, timeout and Close calls are forwarded to the wrapped connection through
 * Base, which throws once the wrapper is disposed. Dispose clears the slot, disposes the wrapped
 * connection and raises Disposing.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using update.Lib;
using update.Lib.Contracts.Annotations;

namespace @update.Configuration.Data {
	[DebuggerDisplay("Connection({Name})")]
	internal class ScopedDatabaseConnection : IDatabaseConnection
	{
		private const string CallConnectionContext = "update.Configuration.Data.Connection";
		private const string DefaultScopeName = "Scope";
		private readonly IDatabaseConnection _base;
		private readonly string _name;
		private readonly string _callingContextName;
		private bool _isDisposed;

		public ScopedDatabaseConnection([NotNull] IDatabaseConnection @base, string name = null) {
			if(@base == null)
				throw new ArgumentNullException("base");
			// This check runs before any field is set, so a failed construction leaves the
			// existing registration in place.
			if(Get(name) != null)
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Failed create a scoped connection! A connection for scope '{0}' already exist.", name ?? DefaultScopeName));
			_name = name ?? DefaultScopeName;
			_callingContextName = ContextName(name);

			_base = @base;
			CallContext.SetData(_callingContextName, this);
		}

		public string Name {
			get { return _name; }
		}

		public static IDatabaseConnection Get(string scopeName)
		{
			// Returns null when nothing is registered for the scope.
			var connection = CallContext.GetData(ContextName(scopeName));
			return (IDatabaseConnection)connection;
		}
		private static string ContextName(string scopeName)
		{
			// A null scope maps to the default, so Get(null) and Get("Scope") read the same slot,
			// update.Configuration.Data.Connection.Scope.
			return CallConnectionContext + "." + (scopeName ?? DefaultScopeName);
		}

		#region IDatabaseConnection Members

		public event EventHandler Disposing;

		public int CommandTimeout {
			get { return Base.CommandTimeout; }
			set { Base.CommandTimeout = value; }
		}
		public IDatabaseTransaction BeginTransaction() {
			return Base.BeginTransaction();
		}

		public void Close() {
			Base.Close();
		}

		public bool IsOpen {
			// The flag is checked first, so after disposal this returns false instead of throwing
			// through Base.
			get { return !_isDisposed && Base.IsOpen; }
		}

		#endregion.

		protected IDatabaseConnection Base {
			get {
				if(_isDisposed)
					throw new ObjectDisposedException("Base", "The scoped database connection has already been disposed.");
				return _base;
			}
		}

		#region IQueryable Members

		public DataTable ExecuteQuery(string statement, params DbParameter[] parameters) {
			return Base.ExecuteQuery(statement, parameters);
		}
		public DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters) {
			return Base.ExecuteStoredProcedure(procedureName, parameters);
		}

		public object ExecuteQueryScalar(string statement, params DbParameter[] parameters) {
			return Base.ExecuteQueryScalar(statement, parameters);
		}

		public int ExecuteStatement(string statement, params DbParameter[] parameters) {
			return Base.ExecuteStatement(statement, parameters);
		}
		public int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters)
	    {
            return Base.ExecuteIdentityInsert(tableName, identityColumn, otherColumns, valuePrefix, valuePostfix, parameters);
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
			// Once disposed, later calls return at once, so the wrapped connection is disposed
			// and Disposing is raised only once.
			if(_isDisposed)
				return;
			if(_base != null) {
				// The slot is cleared before the wrapped connection is disposed, so a new
				// connection can later be registered for the same scope.
				CallContext.SetData(_callingContextName, null);
				_base.Dispose();
			}
			// Handlers run before the flag is set, so Base is still reachable from inside them.
			if(Disposing != null)
				Disposing(this, EventArgs.Empty);
			_isDisposed = true;
		}

		#endregion
	}
}
