using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using global::update.Configuration.Exceptions;
using Oracle.DataAccess.Client;

namespace update.Configuration.Data {

  /// <summary>A connection to the designer database using odp</summary>
  internal class OdpDatabaseConnection : DatabaseConnectionBase {
    #region members

    /// <summary>
    /// Created lazily by the Connection property; null means closed, which IsOpen reports.
    /// </summary>
    private OracleConnection _connection;
    /// <summary>
    /// Commands created since the connection was opened. CreateCommand reopens the connection once
    /// this passes 99 with no transaction running.
    /// </summary>
    private int _cursorCount;
    private DatabaseTransaction<OracleTransaction> _transaction;

    #endregion

    #region properties

    /// <summary>Gets a boolean, indicating whether this connection is open</summary>
    public override bool IsOpen { get { return _connection != null; } }
    /// <summary>
    /// Opens the connection on first use, so any execute call can raise a connection error.
    /// Provider errors are wrapped in ConfigurationDatabaseException.
    /// </summary>
    private OracleConnection Connection {
      get {
        if (_connection == null) {
          try {
            var connection = new OracleConnection(Settings.Current.OdpConnectionString);
            CommandTimeout = Settings.Current.DefaultCommandTimeout;
            connection.Open();
            _connection = connection;
            OnConnectionOpened();
          } catch (ConfigurationDatabaseException) {
            throw;
          } catch (Exception e) {
            throw new ConfigurationDatabaseException("Failed to establish a connection to the designer database. Check your connection-string !", e);
          }
          // The counter restarts only when a fresh connection is opened.
          _cursorCount = 0;
        }
        return _connection;
      }
    }

    #endregion

    #region methods

    /// <summary>Starts a transaction</summary>
    /// <returns>The transaction started</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while starting the transaction</exception>
    public override IDatabaseTransaction BeginTransaction() {
      // Only the outermost transaction is tracked. Nested calls return savepoint transactions
      // built on it and do not replace the tracked one.
      if (_transaction == null) {
        OracleTransaction tx = Connection.BeginTransaction();
        _transaction = new DatabaseTransaction<OracleTransaction>(tx);
        _transaction.Ends += OnTransactionEnds;
        return _transaction;
      } else {
        // attach a savepoint to the transaction
        var result = new DatabaseTransaction<OracleTransaction>(_transaction);
        // A nested transaction attaches the handler to the outer one, so _transaction is cleared
        // only when the outer transaction ends.
        result.Ends += OnTransactionEnds;
        return result;
      }
    }

    // called whenever a transaction is ended... we clear the reference and will establish
    // a new transaction the next time a user asks for it
    private void OnTransactionEnds(object sender, EventArgs e) {
      _transaction = null;
    }

    /// <summary>Executes a database query</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public override DataTable ExecuteQuery(string statement, params DbParameter[] parameters) {
      DataTable result;
      try {
        using (OracleCommand command = CreateStatementCommand(statement, parameters)) {
          using (OracleDataAdapter adapter = new OracleDataAdapter {SelectCommand = command}) {
            result = new DataTable();
            adapter.Fill(result);
          }
          // Only queries and procedures are counted; scalar and non-query commands do not advance
          // the cursor count.
          _cursorCount++;
          OnCommandExecuted(command, result);
        }
        return result;
      } catch (System.Data.Common.DbException e) {
        throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteQuery('{0}',{1}) failed", statement, Database.GetParameterString(parameters)), e);

      }
    }

    /// <summary>Executes a stored procedure</summary>
    /// <param name="procedureName">The name of the stored procedure</param>
    /// <param name="parameters">Parameters to attach to the command</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public override DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters) {
      DataTable result;
      try {
        using (OracleCommand command = CreateCommand(procedureName)) {
          if (parameters != null && parameters.Length > 0) {
            int pIndex = 0;
            foreach (DbParameter param in parameters) {
              // Procedure parameters are bound by position with generated names param0, param1 and
              // so on; nulls become DBNull. None of the null or empty-string adjustments used for
              // statements are applied here.
              command.Parameters.Add("param" + (pIndex++), param.Value ?? DBNull.Value);
            }
          }
          using (OracleDataAdapter adapter = new OracleDataAdapter { SelectCommand = command }) {
            // The command type is set on the adapter's command, which is the same command created
            // above.
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            result = new DataTable();
            adapter.Fill(result);
          }
          _cursorCount++;
          OnCommandExecuted(command, result);
        }
        return result;
      } catch(System.Data.Common.DbException e) {
        throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteStoredProcedure('{0}',{1}) failed", procedureName, Database.GetParameterString(parameters)), e);
      }
    }

    /// <summary>Executes a query and returns the returned scalar value</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The query's first column in the first row</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public override object ExecuteQueryScalar(string statement, params DbParameter[] parameters) {
      try {
        object result;
        using (OracleCommand command = CreateStatementCommand(statement, parameters)) {
          result = command.ExecuteScalar();
          OnCommandExecuted(command, result);
        }
        return result;
      } catch (System.Data.Common.DbException e) {
        throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteQueryScalar('{0}',{1}) failed", statement, Database.GetParameterString(parameters)), e);
      }

    }

    /// <summary>Inserts a row into a table in a way that can accomondate identity column workingaround needs</summary>
    /// <param name="tableName">The name of the table</param>
    /// <param name="identityColumn">The name of the identity column.</param>
    /// <param name="otherColumns">A string containing the comma-separated list of other columns</param>
    /// <param name="valuePrefix">A string to be prefixed to the value list</param>
    /// <param name="valuePostfix">A string to be postfixed to the value list</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The new value of the identity column</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public override int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters) {
      int result;
      // The next id is computed as MAX + 1 with no lock, so two concurrent inserts can compute the
      // same value. For example, a maximum of 41 gives 42, and an empty table gives 1 through NVL.
      string sql = "SELECT NVL(MAX(" + identityColumn + "), 0) FROM " + tableName;
      DataTable dt = ExecuteQuery(sql);
      if (dt.Rows.Count > 0) {
        DataRow r = dt.Rows[0];
        if (r[0] == DBNull.Value) {
          result = 1;
        } else {
          result = Convert.ToInt32(r[0], CultureInfo.CurrentCulture) + 1;
        }
      } else {
        result = 1;
      }
      // The new id is bound to the first '?', placed right after valuePrefix, so valuePostfix must
      // contain one '?' per entry in parameters, in the same order as otherColumns.
      sql = "INSERT INTO " + tableName + " (" + identityColumn + ", " + otherColumns + ") " + valuePrefix + " ?, " + valuePostfix;
      List<DbParameter> plist = new List<DbParameter> { new DbParameter { Value = result } };
      // A null parameters array throws here.
      plist.AddRange(parameters);
      try {
        using (OracleCommand command = CreateStatementCommand(sql, plist)) {
          command.ExecuteNonQuery();
          OnCommandExecuted(command, result);
        }
      } catch (System.Data.Common.DbException e) {
        // The message lists only the caller's parameters, not the generated id.
        throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteStatement(statementstring='{0}',parameters={1}) failed", sql, Database.GetParameterString(parameters)), e);
      }
      return result;
    }

    /// <summary>Executes a statement</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The number of affected rows</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public override int ExecuteStatement(string statement, params DbParameter[] parameters) {
      try {
        int result;
        using (OracleCommand command = CreateStatementCommand(statement, parameters)) {
          result = command.ExecuteNonQuery();
          OnCommandExecuted(command, result);
        }
        return result;
      } catch (System.Data.Common.DbException e) {
        throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "ExecuteStatement(statementstring='{0}',parameters={1}) failed", statement, Database.GetParameterString(parameters)), e);
      }
    }

    /// <summary>Closes the connection</summary>
    public override void Close() {
      if (_connection != null) {
        // Disposing the open transaction before closing ends any uncommitted work.
        if (_transaction != null) {
          try {
            _transaction.Dispose();
          } finally {
            _transaction = null;
          }
        }
        _connection.Close();
        _connection = null;
      }
      // Called even when no connection was open.
      OnConnectionClosed();
    }

    private OracleCommand CreateStatementCommand(string statement, IEnumerable<DbParameter> parameters) {

      // The null rewrite runs first, so later steps see only the remaining non-null parameters and
      // fewer '?' placeholders.
      if (Settings.Current.EnableOracleNullWorkaround) {
        // Oracle-Workaround
        FixNullValues(ref statement, ref parameters);
      }

      if (Settings.Current.EnableOracleEmptyStringWorkaround) {
        // Oracle-Workaround
        FixEmptyStringValues(parameters);
      }

      // Placeholders are renumbered after the null rewrite, so the names :0, :1 and so on line up
      // with the filtered parameter list that AttachParameters numbers the same way.
      statement = ProcessQueryString(statement);
      OracleCommand command = CreateCommand(statement);
      AttachParameters(command, parameters);
      return command;
    }

    [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "User provided values are used as parameters only")]
    private OracleCommand CreateCommand(string commandText) {
      // Closing here drops the connection; the Connection getter below then reopens it and resets
      // the count.
      if (_cursorCount > 99 && _transaction == null) {
        // Oracle-Workaround!!!
        // Connection must be closed to release cursors, but we don't close connections
        // when a transaction is still running (because the transaction will be destroyed...)
        // so the connection must be closed by hand...
        Close();
      }
      OracleCommand command = new OracleCommand(commandText, Connection);
      if (CommandTimeout > 0) {
        command.CommandTimeout = CommandTimeout;
      }
      // The check runs after the command is created, so the connection may already have been
      // opened.
      if (_transaction != null && _transaction.State == TransactionState.Rolledback) {
        throw new InvalidOperationException("Cannot use a transaction that is already rolled back in a command.");
      }
      return command;
    }

    // if a parameter value is 'null', we replace it by the sql-text 'null' to make strong-typed
    // placeholders happy...
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
    private static void FixNullValues(ref string statementToFix, ref IEnumerable<DbParameter> parametersToFix) {
      string stmt = statementToFix;
      int nCount = 0;

      // count how many parameters are null
      foreach (DbParameter p in parametersToFix) {
        if (p.Value == null) {
          nCount++;
        }
      }

      // Without null parameters, the statement and list stay unchanged.
      if (nCount <= 0) {
        return;
      }

      int n = 0;
      foreach (DbParameter p in parametersToFix) {
        // Each '?' is matched to the parameter at the same position, so the statement must contain
        // no literal '?' before or between placeholders.
        n = stmt.IndexOf('?', n);
        if (p.Value == null) {
          // found a null parameter
          stmt = stmt.Substring(0, n) + "Null" + stmt.Substring(n + 1);
          // Skips past the inserted "Null" so the next search starts after it.
          n += 4;
        } else {
          // found a value parameter
          n++;
        }
      }

      statementToFix = stmt;
      // The statement and parameter list are returned together, and the list's order must still
      // match the remaining placeholders.
      parametersToFix = parametersToFix.Where(p => p.Value != null).ToList();
    }

    // if a parameter is an empty string, we replace it by a blank to overcome
    // oracle's storage problem with empty strings
    private static void FixEmptyStringValues(IEnumerable<DbParameter> parameters) {
      foreach (DbParameter p in parameters) {
        string sv = p.Value as string;
        if (sv != null) {
          if (sv.Length == 0) {
            // This changes the caller's DbParameter objects, so a stored value reads back as a
            // single blank, not an empty string.
            p.Value = " ";
          }
        }
      }
    }

    private static string ProcessQueryString(string statement) {
      StringBuilder stmt = new StringBuilder();
      // Every '?' is replaced, including those inside string literals. For example "a=? and b=?"
      // becomes "a=:0 and b=:1".
      string[] qstrings = statement.Split('?');
      for (int n = 0; n < qstrings.Length; n++) {
        stmt.Append(qstrings[n]);
        if (n < (qstrings.Length - 1)) {
          stmt.Append(":" + n);
        }
      }
      return stmt.ToString();
    }

    private static void AttachParameters(OracleCommand command, IEnumerable<DbParameter> parameters) {
      if (parameters == null) {
        return;
      }

      int pcounter = 0;
      foreach (DbParameter p in parameters) {
        // Names are 0, 1 and so on, matching the :n placeholders from ProcessQueryString; binding
        // depends on this order.
        OracleParameter op = new OracleParameter {ParameterName = pcounter++.ToString(CultureInfo.InvariantCulture)};
        // The type comes from p.Type rather than from the value, so the declared type decides the
        // Oracle type.
        switch (Type.GetTypeCode(p.Type)) {
          case TypeCode.DateTime:
            op.OracleDbType = OracleDbType.Date;
            break;
          case TypeCode.Boolean:
          case TypeCode.Int32:
          case TypeCode.Int64:
            // Booleans and 64-bit values are both bound as Int32.
            op.OracleDbType = OracleDbType.Int32;
            break;
          default:
            op.OracleDbType = OracleDbType.NVarchar2;
            break;
        }
        if (p.Value == null) {
          // Bug in Odac-Provider, no Integers will be accepted if OracleParameterStatus != 'NullInsert' when accepting null-break
          op.Value = DBNull.Value;
          op.Status = OracleParameterStatus.NullInsert;
        } else {
          op.Value = p.Value;
        }
        command.Parameters.Add(op);
      }
    }
    #endregion

    #region IDisposable members

    /// <summary>
    /// The finalizer path only clears the disposed flag in the base class; it never touches
    /// _connection.
    /// </summary>
    ~OdpDatabaseConnection() { Dispose(false); }

    /// <summary>Releases the database resources</summary>
    /// <param name="disposing">Determines whether to release managed resources</param>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (_connection != null) {
          _connection.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }
}
