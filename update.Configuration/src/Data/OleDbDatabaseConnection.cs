namespace update.Configuration.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Data.OleDb;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using update.Configuration.Exceptions;

	/// <summary>
	/// Provider neutral database connection class.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",  MessageId = "Db")]
	internal class OleDbDatabaseConnection : DatabaseConnectionBase {
		#region Private data
		private OleDbConnection _connection;
		private int _cursorCount;
		private DatabaseTransaction<OleDbTransaction> _transaction;
		#endregion

		#region IDatabaseConnection members

		#region Connection management

		/// <summary>
		/// Gets if the connection is open.
		/// </summary>
		public override bool IsOpen {
			// Open means a connection object exists; the Connection getter sets it only after Open
			// succeeded and Close clears it again.
			get { return (_connection != null); }
		}

		/// <summary>
		/// Gets the current connection.
		/// </summary>
		/// <value>The connection.</value>
		private OleDbConnection Connection {
			get {
		  		// Lazily opens the connection on first use, so every command path goes through
		  		// this getter and reopens after Close.
		  		if (IsDisposed) {
					throw new ObjectDisposedException(GetType().Name);
				}
				if (_connection == null) {
					var openedSuccessfully = false;
					try {
						// With no OLE DB connection string (XmlStoragePath) no OleDbConnection is made: Mono's throws
						// from its finalizer even when its constructor failed, which stops the program.
						if (string.IsNullOrEmpty(Settings.Current.OleDbConnectionString)) {
							throw new ConfigurationDatabaseException("Failed to establish a connection to the designer database. Check your connection string!");
						}
						_connection = new OleDbConnection(Settings.Current.OleDbConnectionString);
						CommandTimeout = Settings.Current.DefaultCommandTimeout;
						try {
							_connection.Open();
							OnConnectionOpened();
							openedSuccessfully = true;
						}
						finally {
							// A failed Open leaves no half-built connection behind, so the next
							// access tries again from scratch.
							if (!openedSuccessfully && _connection != null) {
								_connection.Dispose();
								_connection = null;
							}
						}
					}
					catch (ConfigurationDatabaseException) {
						// Already wrapped errors pass through unchanged; anything else is wrapped
						// once with a connection-string hint.
						throw;
					}
					catch (Exception ex) {
						throw new ConfigurationDatabaseException("Failed to establish a connection to the designer database. Check your connection string!", ex);
					}
		  			// A fresh connection starts the statement count at zero, which resets the
		  			// Oracle reopen threshold in CreateCommand.
		  			_cursorCount = 0;
		  		}
	  			return _connection;
	  		}
	  	}


		/// <summary>
		/// Starts a new OleDbDatabaseConnection transaction.
		/// </summary>
		/// <returns>The transaction.</returns>
		public override IDatabaseTransaction BeginTransaction() {
			// Only one real transaction exists per connection; a new one starts when none is held
			// or the held one is no longer active.
			if (_transaction == null || _transaction.State != TransactionState.Active) {
				var transaction = Connection.BeginTransaction();
				_transaction = new DatabaseTransaction<OleDbTransaction>(transaction);
				_transaction.Ends += OnTransactionEnds;
				return _transaction;
			}
			// Support several levels of transactions by just returning a proxy
			// for an existing transaction.
			var subTransaction = new DatabaseTransaction<OleDbTransaction>(_transaction);
			// Nested callers get a proxy over the same underlying transaction, and its end also
			// clears the held transaction.
			subTransaction.Ends += OnTransactionEnds;
			return subTransaction;
		}

		private void OnTransactionEnds(object sender, EventArgs e) {
			// Clearing the field lets the next BeginTransaction start a real transaction and lets
			// CreateCommand stop attaching one.
			_transaction = null;
		}
		#endregion

		#region Queries

		/// <summary>
		/// Executes the query against the underlying provider. Any exceptions during execution are wrapped in a ConfigurationDatabaseException.
		/// </summary>
		/// <param name="statement">The statement to execute.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns>The loaded data.</returns>
		public override DataTable ExecuteQuery(string statement, params DbParameter[] parameters) {
			try {
				OleDbCommand cmd = CreateCommand(statement);
				AttachParameters(cmd, parameters);
				using (var adapter = new OleDbDataAdapter {SelectCommand = cmd}) {
					var table = new DataTable();

					adapter.Fill(table);
					// Each filled query counts toward the Oracle limit of statements per
					// connection.
					_cursorCount++;

					OnCommandExecuted(cmd, table);
					return table;
				}
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteQuery('{0}',{1}) failed",
					statement, Database.GetParameterString(parameters)), ex);
			}
		}

		/// <summary>
		/// Executes the stored procedure. Any exceptions during execution are wrapped in a ConfigurationDatabaseException.
		/// </summary>
		/// <param name="procedureName">Name of the storedProcedure to execute.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns>The data returned from the stored procedure.</returns>
		public override DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters) {
			try {
				OleDbCommand cmd = CreateCommand(procedureName, CommandType.StoredProcedure);
				AttachParameters(cmd, parameters);
				var adapter = new OleDbDataAdapter {
					SelectCommand = cmd
				};
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			    var result = new DataTable();
				adapter.Fill(result);
				// The adapter here is not disposed, unlike in ExecuteQuery.
				_cursorCount++;
				OnCommandExecuted(cmd, result);
				return result;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteStoredProcedure('{0}',{1}) failed",
					procedureName, Database.GetParameterString(parameters)), ex);
			}
		}

		/// <summary>
		/// Executes the query and returns the first column of the first row in the result set returned by the query.
		/// Additional columns or rows are ignored. Any exceptions during execution are wrapped in a ConfigurationDatabaseException.
		/// </summary>
		/// <param name="statement">The statement to execute.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns>The first column of the first row in the result set.</returns>
		/// <remarks>
		/// Use the ExecauteScalar method to retrieve a single value (for example, an aggregate value) from a database. This requires less code than using the ExecuteReader method, and then performing the operations necessary to generate the single value using the data returned by a IDataReader.
		/// </remarks>
		public override object ExecuteQueryScalar(string statement, params DbParameter[] parameters) {
			try {
				OleDbCommand cmd = CreateStatementCommand(statement, parameters);
				var result = cmd.ExecuteScalar();
				OnCommandExecuted(cmd, result);
				return result;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "DoParameteredQuery('{0}',{1}) failed",
					statement, Database.GetParameterString(parameters)), ex);
			}
		}


		/// <summary>
		/// Executes the identity insert statement. Any exceptions during execution are wrapped in a ConfigurationDatabaseException.
		/// </summary>
		/// <param name="tableName">Name of the table (on the left side of the INSERT INTO part).</param>
		/// <param name="identityColumn">Name of the identity column.</param>
		/// <param name="otherColumns">Name of the other columns.</param>
		/// <param name="valuePrefix">The value prefix (e.g.: VALUES, or a SELECT statement).</param>
		/// <param name="valuePostfix">The value postfix (e.g: an SQL that returns a single row with the (n) values to insert).</param>
		/// <param name="parameters">The parameters. The number of parameters must match the '?'s in the valuePostfix.</param>
		/// <returns>The identity inserted identity value.</returns>
		public override int ExecuteIdentityInsert(string tableName, string identityColumn,
			string otherColumns, string valuePrefix, string valuePostfix,
			params DbParameter[] parameters) {
			// Oracle has no identity columns here, so the key is computed from the current maximum
			// instead.
			if (Settings.Current.IsOracle) {
				return ExecuteIdentityInsertOracle(tableName, identityColumn, otherColumns, valuePrefix, valuePostfix, parameters);
			}
			string sql = null;
			try {
				sql = string.Format(CultureInfo.InvariantCulture, @"INSERT INTO {0} ({1}) {2} {3}",
					 tableName,
					otherColumns,
					 valuePrefix,
					valuePostfix);
				OleDbCommand cmd = CreateStatementCommand(sql, parameters);
				var count = cmd.ExecuteNonQuery();
				// An insert fed by a SELECT may legitimately insert nothing, so zero rows only
				// fail when the postfix has no SELECT after its first character.
				if (0 >= count && valuePostfix.IndexOf("SELECT", StringComparison.Ordinal) <= 0) {
					throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "No records where inserted by '{0}'.", sql));
				}
				// The identity is read with a second statement on the same connection, so both
				// must run without a reconnect in between.
				var identityValue = GetIdentityValue();
				OnCommandExecuted(cmd, identityValue);
				return identityValue;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture,
				                                     "ExecuteIdentityInsert(sql='{0}',parameters={1}) failed",
				                                     sql, Database.GetParameterString(parameters)), ex);
			}
		}

		private int ExecuteIdentityInsertOracle(string tableName, string identityColumn,
	string otherColumns, string valuePrefix, string valuePostfix,
	IEnumerable<DbParameter> parameters) {
			string sql = null;
			try {
				// NVL turns an empty table into 0, so the first key becomes 1; for example a
				// maximum of 41 gives 42.
				sql = string.Format(CultureInfo.CurrentCulture,
					"SELECT NVL(MAX({0}), 0) FROM {1}", identityColumn, tableName);
				int identity;
				// This query runs outside any lock, so two concurrent inserts can compute the same
				// key unless the caller's transaction serialises them.
				var data = ExecuteQuery(sql, null);
				if (data.Rows.Count > 0) {
					if (data.Rows[0][0] == DBNull.Value) {
						identity = 1;
					}
					else {
						identity = Convert.ToInt32(data.Rows[0][0], CultureInfo.CurrentCulture) + 1;
					}
				}
				else {
					identity = 1;
				}
				// Example: table t, key k, columns "a, b", prefix "VALUES (", postfix "?,?)" gives
				// INSERT INTO t (k, a, b) VALUES ( ?, ?,?).
				sql = string.Format(CultureInfo.InvariantCulture, @"INSERT INTO {0} ({1}, {2}) {3} ?, {4}",
					tableName,
					identityColumn,
					otherColumns,
					valuePrefix,
					valuePostfix);
				// The computed key must be the first parameter because it fills the first
				// positional '?', which lies in front of the caller's values.
				var paramsList = new List<DbParameter>{ new DbParameter{Value=identity} };
				paramsList.AddRange(parameters);
				OleDbCommand cmd = CreateStatementCommand(sql, paramsList);
				cmd.ExecuteNonQuery();
				OnCommandExecuted(cmd, identity);
				return identity;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture,
				                                     "ExecuteIdentityInsertOracle(sql='{0}',parameters={1}) failed",
				                                     sql, Database.GetParameterString(parameters)), ex);
			}
		}

		/// <summary>
		/// Executes the statement. Any exceptions during execution are wrapped in a ConfigurationDatabaseException.
		/// </summary>
		/// <param name="statement">The DML SQL statement to execute.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns>The number of rows affected.</returns>
		public override int ExecuteStatement(string statement, params DbParameter[] parameters) {
			try {
				OleDbCommand cmd = CreateStatementCommand(statement, parameters);
				var count = cmd.ExecuteNonQuery();
				OnCommandExecuted(cmd, count);
				return count;
			}
			catch (DbException ex) {
				throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture,
													 "ExecuteStatement(sql='{0}',parameters={1}) failed",
													 statement, Database.GetParameterString(parameters)), ex);
			}
		}

		private OleDbCommand CreateStatementCommand(string statement, IEnumerable<DbParameter> parameters) {
			OleDbCommand cmd = CreateCommand(statement);
			AttachParameters(cmd, parameters);
			return cmd;
		}


		#endregion
		#endregion

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public override void Close() {
		  	if (_connection != null) {
				// The held transaction is disposed before the connection closes, and the field is
				// cleared even if Dispose throws.
				if (_transaction != null) {
					try {
						_transaction.Dispose();
					}
					finally {
						_transaction = null;
					}
				}
		    	_connection.Close();
		    	_connection = null;
		  	}
			// The closed notification is raised even when no connection was open.
			OnConnectionClosed();
		}


		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	  	private int GetIdentityValue() {
			try {
				// The value of @@identity is scoped to the session, so it must run on the same
				// open connection as the insert.
				var identity = ExecuteQueryScalar("SELECT @@identity");
				if (identity == null) {
					// No identity value (for example no identity column) is reported as -1 instead
					// of throwing.
					return -1;
				}
				return Convert.ToInt32(identity, CultureInfo.CurrentCulture);
			}
			catch (DbException ex) {
		  		throw new ConfigurationDatabaseException("GetIdentityValue failed", ex);
		  	}
		}

		[SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification="User provided values are used as parameters only")]
		private OleDbCommand CreateCommand(string commandText, CommandType commandType = CommandType.Text) {
			// The connection is only reopened outside a transaction, because closing it would
			// dispose the active transaction.
			if (Settings.Current.IsOracle && _cursorCount > 99 && _transaction == null) {
				// for Oracle we run into "Cursor not open" errors if the connection is not reopened after 100 statements.
				// But we can not reopen the connection if we are in a transaction...
				Close();
			}
			var cmd = new OleDbCommand(commandText, Connection);
		  	// A configured timeout wins; without one, stored procedures get 60 seconds and
		  	// statements keep the provider default.
		  	if (CommandTimeout > 0) {
		  		cmd.CommandTimeout = CommandTimeout;
		  	}
			else {
				if (commandType == CommandType.StoredProcedure) {
					// HE-2270 FR 7.2
					cmd.CommandTimeout = 60;
				}
			}
			// Every command joins the held transaction, since OleDb rejects commands without it
			// while a transaction is open.
			if (_transaction != null) {
				if (_transaction.State == TransactionState.Rolledback) {
					throw new InvalidOperationException("Cannot use a transaction that is already rolled back in a command.");
				}
				cmd.Transaction = _transaction.UnderlyingTransaction;
			}
			return cmd;
		}

		private static void AttachParameters(OleDbCommand cmd, IEnumerable<DbParameter> parameters) {
		  	if (parameters == null) {
		  		return;
		  	}
			var i = 0;
			foreach (var parameter in parameters) {
				// OleDb binds by position, so the generated names only need to be distinct; null
				// values are sent as DBNull.
				cmd.Parameters.AddWithValue("param" + i++, parameter.Value ?? DBNull.Value);
			}
		}
    

	  	#region AutoCloseBase overrides
	  	/// <summary>
	  	/// The finalizer only releases resources through Dispose(false).
	  	/// </summary>
	  	~OleDbDatabaseConnection() {
	    	Dispose(false);
	  	}
	  	#endregion
	}
}
