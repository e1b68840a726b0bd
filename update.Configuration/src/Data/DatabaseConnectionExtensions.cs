using System;
using System.Data;
using System.Linq;

namespace update.Configuration.Data {
  /// <summary>Extension methods for database connections</summary>
  internal static class DatabaseConnectionExtensions {

    /// <summary>Executes a database query</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="statement">The SQL-statement</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static DataTable ExecuteQuery(this IDatabaseConnection connection, string statement) {
      // Passes null rather than an empty array so the call binds to the DbParameter[] overload and
      // does not recurse into the params object[] overload of this class.
      return connection.ExecuteQuery(statement, null);
    }

    /// <summary>Executes a database query</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static DataTable ExecuteQuery(this IDatabaseConnection connection, string statement, params object[] parameterValues) {
      // Each value is wrapped in a DbParameter, in order, so the n-th value fills the n-th '?'
      // placeholder. A null parameterValues array makes Select throw before the database is
      // reached.
      return connection.ExecuteQuery(statement, parameterValues.Select(v => new DbParameter { Value = v }).ToArray());
    }

    /// <summary>Executes a stored procedure</summary>
    /// <param name="connection">The connection to a database, the stored procedure is referenced in</param>
    /// <param name="procedureName">The name of the stored procedure</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static DataTable ExecuteStoredProcedure(this IDatabaseConnection connection, string procedureName, params object[] parameterValues) {
      // Values are wrapped positionally like the statement overloads; the connection decides how
      // they bind to the procedure's arguments.
      return connection.ExecuteStoredProcedure(procedureName, parameterValues.Select(v => new DbParameter { Value = v }).ToArray());
    }

    /// <summary>Executes a query and returns the returned scalar value</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>The query's first column in the first row</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static object ExecuteQueryScalar(this IDatabaseConnection connection, string statement, params object[] parameterValues) {
      // The result may be null or DBNull depending on the provider when no row or a null column
      // comes back; callers must check for both.
      return connection.ExecuteQueryScalar(statement, parameterValues.Select(v => new DbParameter { Value = v }).ToArray());
    }

    /// <summary>Evaluates whether the rows identifed by the query exist</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>Boolean, indicating whether the any rows identified by the query exists</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static bool Exists(this IDatabaseConnection connection, string statement, params object[] parameterValues) {
      // A full DataTable is fetched only to test for rows, so a statement that selects many rows
      // costs the full transfer; restrict it in the SQL where that matters.
      return !(connection.ExecuteQuery(statement, parameterValues.Select(v => new DbParameter { Value = v }).ToArray()).IsEmpty());
    }

    /// <summary>Executes a statement</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>The number of affected rows</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static int ExecuteStatement(this IDatabaseConnection connection, string statement, params object[] parameterValues) {
      // Returns the provider's affected row count, which for some statements (for example DDL) is
      // not a meaningful row count.
      return connection.ExecuteStatement(statement, parameterValues.Select(v => new DbParameter { Value = v }).ToArray());
    }

    /// <summary>Executes an INSERT ... VALUES (?, ...) whose base and vertical columns <see cref="Sql.VerticalSql"/> has named</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="insert">The SQL-statement, one '?' a column</param>
    /// <param name="parameterValues">Parameter values to attach to the statement</param>
    /// <returns>The number of affected rows</returns>
    public static int ExecuteVerticalInsert(this IDatabaseConnection connection, string insert, params object[] parameterValues) {
      // For the base vertical a vertical column is the base column itself, so the insert names it
      // twice; it is written once, with its first value.
      var open = insert.IndexOf('(');
      var columns = insert.Substring(open + 1, insert.IndexOf(')') - open - 1).Split(',').Select(c => c.Trim()).ToList();
      var kept = Enumerable.Range(0, columns.Count).Where(i => columns.FindIndex(c => string.Equals(c, columns[i], StringComparison.OrdinalIgnoreCase)) == i).ToList();
      if (kept.Count < columns.Count) {
        insert = insert.Substring(0, open + 1) + string.Join(", ", kept.Select(i => columns[i])) + ") VALUES (" + string.Join(", ", kept.Select(i => "?")) + ")";
        parameterValues = kept.Select(i => parameterValues[i]).ToArray();
      }
      return connection.ExecuteStatement(insert, parameterValues);
    }

    /// <summary>Inserts a row into a table in a way that can accomondate identity column workingaround needs</summary>
    /// <param name="connection">The connection to the database</param>
    /// <param name="table">The name of the table</param>
    /// <param name="identityName">The name of the identity column.</param>
    /// <param name="columnNames">A string containing the comma-separated list of other columns</param>
    /// <param name="valuesPart1">A string to be prefixed to the value list</param>
    /// <param name="valuesPart2">A string to be postfixed to the value list</param>
    /// <param name="parameters">Parameter values to attach to the statement</param>
    /// <returns>The new value of the identity column</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occured while accessing the database</exception>
    /// <exception cref="InvalidOperationException">The current transaction is already rolled back</exception>
    public static int ExecuteIdentityInsert(this IDatabaseConnection connection, string table, string identityName, string columnNames, string valuesPart1, string valuesPart2, params object[] parameters) {
      // table, identityName, columnNames, valuesPart1 and valuesPart2 are concatenated
      // into SQL by the connection, so they must come from code, never from user input; only
      // parameters are bound.
      return connection.ExecuteIdentityInsert(table, identityName, columnNames, valuesPart1, valuesPart2, parameters.Select(v => new DbParameter { Value = v }).ToArray());
    }

    /// <summary>Ends the transaction by either committing or rolling it back</summary>
    /// <param name="transaction">The transaction to end</param>
    /// <param name="commit">Determines whether to commit or rollback the transaction</param>
    public static void End(this IDatabaseTransaction transaction, bool commit) {
      // The transaction is not disposed here; the caller still owns it.
      if (commit) {
        transaction.Commit();
      } else {
        transaction.Rollback();
      }
    }

    /// <summary>Encapsulates work that has to be done inside a transaction</summary>
    /// <typeparam name="T">Type of the value returned from the action</typeparam>
    /// <param name="connection">The connection to perform the work with</param>
    /// <param name="function">The function to execute within the transaction</param>
    /// <returns>The result as returned by the function called</returns>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occurred during updating the configuration data</exception>
    public static T WithinTransaction<T>(this IDatabaseConnection connection, Func<IDatabaseConnection, T> function) {
      // The result is captured through a closure because the Action overload below owns the
      // transaction handling; if the function throws, default(T) is never returned because the
      // exception propagates.
      T result = default(T);
      connection.WithinTransaction(c => {
        result = function(c);
      });
      return result;
    }

    /// <summary>Encapsulates work that has to be done inside a transaction</summary>
    /// <param name="connection">The connection to perform the work with</param>
    /// <param name="action">The action to perform within the transaction</param>
    /// <exception cref="Configuration.Exceptions.ConfigurationDatabaseException">An error occurred during updating the configuration data</exception>
    public static void WithinTransaction(this IDatabaseConnection connection, Action<IDatabaseConnection> action) {
      // Commit runs only when the action returns normally. If it throws, disposing the transaction
      // at the end of the using block ends it without a commit, and the exception propagates
      // unchanged.
      using (IDatabaseTransaction transaction = connection.BeginTransaction()) {
        // The action receives the same connection, so any nested WithinTransaction call on it goes
        // through BeginTransaction again, which the ODP connection turns into a savepoint.
        action(connection);
        transaction.Commit();
      }
    }
  }
}
