using System;
using System.Data;
using global::update.Configuration.Events;
using global::update.Configuration.Exceptions;
using global::update.Lib.ComponentModel;
using global::update.Lib.Contracts.Events;
using global::update.Lib.Extensions;

namespace update.Configuration.Data {

  /// <summary>Connection to the database holding the configuration data</summary>
  internal abstract class DatabaseConnectionBase : IDatabaseConnection {

    #region IDatabaseConnection members

    /// <summary>Starts a transaction</summary>
    /// <returns>The transaction started</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while starting the transaction</exception>
    public abstract IDatabaseTransaction BeginTransaction();

    /// <summary>Closes the connection</summary>
    public abstract void Close();

    /// <summary>Determines whether the connection is open right now</summary>
    public abstract bool IsOpen { get; }

    /// <summary>Executes a database query</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>A DataTable containing the query result</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public abstract DataTable ExecuteQuery(string statement, params DbParameter[] parameters);

    /// <summary>Executes a stored procedure</summary>
    /// <param name="procedureName">The name of the stored procedure</param>
    /// <param name="parameters">Parameters to attach to the command</param>
    /// <returns>A DataTable containing the query result</returns>
    public abstract DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters);

    /// <summary>Executes a query and returns the returned scalar value</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The query's first column in the first row</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public abstract object ExecuteQueryScalar(string statement, params DbParameter[] parameters);

    /// <summary>Executes a statement</summary>
    /// <param name="statement">The SQL-statement</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The number of affected rows</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public abstract int ExecuteStatement(string statement, params DbParameter[] parameters);

    /// <summary>Inserts a row into a table in a way that can accomondate identity column workingaround needs</summary>
    /// <param name="tableName">The name of the table</param>
    /// <param name="identityColumn">The name of the identity column.</param>
    /// <param name="otherColumns">A string containing the comma-separated list of other columns</param>
    /// <param name="valuePrefix">A string to be prefixed to the value list</param>
    /// <param name="valuePostfix">A string to be postfixed to the value list</param>
    /// <param name="parameters">Parameters to attach to the statement</param>
    /// <returns>The new value of the identity column</returns>
    /// <exception cref="ConfigurationDatabaseException">An error occured while accessing the designer database</exception>
    public abstract int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters);

    #endregion

    #region IDatabaseConnection members

    /// <summary>Event, raised when the database connection is disposed</summary>
    public event EventHandler Disposing;

    /// <summary>Releases the database resources</summary>
    public void Dispose() {
      // Suppressing finalization means a finalizer in a derived class, such as the ODP connection,
      // will not run again after an explicit Dispose.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region IDbConnection members

    /// <summary>Execution timeout for commands</summary>
    public virtual int CommandTimeout { get; set; }

    /// <summary>Releases the database resources</summary>
    /// <param name="disposing">Determines whether to release managed resources</param>
    protected virtual void Dispose(bool disposing) {
      // Guards against running Close and raising Disposing twice when Dispose is called
      // repeatedly.
      if (!IsDisposed) {
        if (disposing) {
          // Close runs before Disposing is raised, so handlers see a connection that is already
          // closed.
          Close();
          if (Disposing != null) {
            Disposing(this, EventArgs.Empty);
          }
          IsDisposed = true;
        }
      }
      // Also set on the finalizer path (disposing false), where no managed members are touched and
      // no event is raised.
      IsDisposed = true;
    }

    /// <summary>Determines whether the database connection is disposed</summary>
    public bool IsDisposed { get; private set; }

    #endregion

    #region methods

    /// <summary>Raise the CommandExecuted event</summary>
    /// <param name="command">Database command that was executed</param>
    /// <param name="result">Result of executing the command</param>
    protected void OnCommandExecuted(IDbCommand command, object result) {
      // Raising is best effort: with no event hub or no registered event, the command result is
      // silently not published.
      IEventHub hub = Application.Current.TryGet<IEventHub>();
      if (hub != null) {
        IEvent<CommandExecutedEventArgs> e = hub.TryGetEvent<CommandExecutedEventArgs>("/Configuration/Data/CommandExecuted");
        if (e != null) {
          e.Raise(this, new CommandExecutedEventArgs { Command = command, Result = result });
        }
      }
    }

    /// <summary>Called whenever a connection is opened</summary>
    protected virtual void OnConnectionOpened() {}

    /// <summary>Called whenever a connection is closed</summary>
    protected virtual void OnConnectionClosed() {}

    #endregion
  }
}
