using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using global::update.Lib.Logging;
using log = update.Lib.Logging.Log;

namespace update.Configuration.Data {

  /// <summary>Access to the designer database</summary>
  internal static class Database {

    #region properties

    /// <summary>Gets a boolean, indicating whether the backend database is oracle</summary>
    public static bool IsOracle {
      // A missing Settings.Current counts as not Oracle, which makes IsSql true.
      get {
        Settings s = Settings.Current;
        return s != null && s.IsOracle;
      }
    }

    /// <summary>Gets a boolean, indicating whether the backend database is accessed via ODP</summary>
    public static bool IsOdp {
      get {
        Settings s = Settings.Current;
        return s != null && s.IsOdp;
      }
    }

    /// <summary>Gets a boolean, indicating whether the backend database is PostgreSQL</summary>
    public static bool IsPostgreSql {
      get {
        Settings s = Settings.Current;
        return s != null && s.IsPostgreSql;
      }
    }

    /// <summary>Gets a boolean, indicating whether the backend database is sql</summary>
    public static bool IsSql { get { return !IsOracle; } }
    

    /// <summary>Gets or sets a connection, that may be used by the application without attaching to a database-scope</summary>
    public static IDatabaseConnection AmbientConnection { get; set; }

    /// <summary>Gets a function to map/modify columnnames</summary>
    public static Func<string, string> ColumnNameMapper {
      // Oracle stores unquoted identifiers in upper case, so result column names are upper-cased
      // to match, for example "Name" becomes "NAME".
      get {
        if (IsOracle) {
          return OracleColumnNameMapper;
        }

        return IdentityColumnNameMapper;
      }
    }
    #endregion

    #region methods

    /// <summary>Opens a connection to the current backend database</summary>
    /// <param name="scopeName">The name of the scope, for which the connection will be attached</param>
    /// <returns>The connection to the database</returns>
    /// <remarks>Please note, that the actual connection to the database is established when the first
    /// query is performed.</remarks>
    public static IDatabaseConnection OpenConnection(string scopeName = null) {
      IDatabaseConnection conn;
      // When a scope already has a connection, it is reused so that all work in the scope shares
      // one connection and its transaction.
      IDatabaseConnection connection = ScopedDatabaseConnection.Get(scopeName);
      if (connection != null) {
        // return a wrapped connection, because the current scope's connection
        // must not be disposed and/or closed...
        return new WrappedDatabaseConnection(connection);
      }

      // IsOdp selects the Oracle Data Provider; every other setting, Oracle included, goes through
      // OLE DB.
      if (IsOdp) {
        conn = new OdpDatabaseConnection();
      } else if (IsPostgreSql) {
        conn = new PgDatabaseConnection();
      } else {
        conn = new OleDbDatabaseConnection();
      }

      // The new connection is registered for the scope, so later OpenConnection calls with the
      // same scopeName get a wrapper around it.
      conn = new ScopedDatabaseConnection(conn, scopeName);

      // The logging wrapper is outermost and is added only when debug logging is enabled at open
      // time; changing the log level later does not affect this connection.
      if (log.Current.IsLogged(LogFacilities.Database, LogLevel.Debug)) {
        conn = new LoggingDatabaseConnection(conn);
      }

      return conn;
    }

    /// <summary>Returns a string-representation of the DbParameters provided</summary>
    /// <param name="parameters">Paramters to generate the string for</param>
    /// <returns>String containing the parameters</returns>
    public static string GetParameterString(params DbParameter[] parameters) {
      // Distinguishes a null array from an empty one in log and exception messages.
      if (parameters == null) {
        return "null";
      }

      if (parameters.Length == 0) {
        return string.Empty;
      }

      return string.Join(",", parameters.Select(p => p.ToString()));
    }

    /// <summary>Returns a string-representation of the enumeration of DbParameters provided</summary>
    /// <param name="parameters">Paramters to generate the string for</param>
    /// <returns>String containing the parameters</returns>
    public static string GetParameterString(IEnumerable<DbParameter> parameters) {
      if (parameters == null) {
        return "null";
      }

      return string.Join(",", parameters.Select(p => p.ToString()));
    }

    // maps a column-name to be acceptable for oracle
    private static string OracleColumnNameMapper(string columnName) {
      if (columnName == null) {
        return null;
      }

      // Uses the invariant culture, so results do not depend on cultures with special casing rules,
      // such as Turkish dotted and dotless i.
      return columnName.ToUpper(CultureInfo.InvariantCulture);
    }

    // returns the column-name unchanged
    private static string IdentityColumnNameMapper(string columnName) {
      return columnName;
    }

    /// <summary>Gets the required sql-parameter placeholder for a datatype</summary>
    /// <param name="type">The CLR type, the sql-parameter placeholder is requested for</param>
    /// <returns>The sql-parameter placeholder string</returns>
    public static string SqlParameterPlaceholder(Type type) {
      // Everything that is not Oracle gets a DateTime placeholder wrapped in CONVERT style 20, so
      // the bound value must be text formatted as yyyy-mm-dd hh:mi:ss.
      string result = "?";
      if (IsSql && type == typeof(DateTime)) {
        result = "CONVERT(datetime, ?, 20)";
      }
      return result;
    }

    #endregion
  }
}
