// Stand-in for Oracle's managed data provider (Oracle.ManagedDataAccess), which no registry serves here.
// There is no Oracle server on this machine: a connection string is parsed, but opening a connection
// fails, so the callers' Oracle branches compile and report that the database can't be reached.
namespace Oracle.ManagedDataAccess.Client
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    public enum OracleDbType
    {
        NChar
    }

    public class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OracleConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string UserID => TryGetValue("User Id", out var value) ? (string)value : null;
    }

    public class OracleConnection : IDisposable
    {
        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public void Open()
        {
            throw new InvalidOperationException("No Oracle database can be reached: Oracle's data provider is not available here.");
        }

        public OracleCommand CreateCommand() => new OracleCommand();

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class OracleParameter
    {
        public object Value { get; set; }
    }

    public class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter Add(string name, OracleDbType type)
        {
            var parameter = new OracleParameter();
            Add(parameter);
            return parameter;
        }
    }

    public class OracleCommand : IDisposable
    {
        public bool BindByName { get; set; }

        public string CommandText { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public DbDataReader ExecuteReader() => throw new InvalidOperationException("The connection is not open.");

        public object ExecuteScalar() => throw new InvalidOperationException("The connection is not open.");

        public void Dispose()
        {
        }
    }
}
