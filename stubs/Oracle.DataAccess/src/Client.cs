// Stand-in for Oracle's older data provider (Oracle.DataAccess, ODP.NET), which no registry serves here.
// There is no Oracle server on this machine: opening a connection fails with a message saying so, and a
// command, adapter or transaction used without an open connection fails the same way.
namespace Oracle.DataAccess.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    public enum OracleDbType
    {
        Date,
        Int32,
        NVarchar2
    }

    public enum OracleParameterStatus
    {
        NullInsert
    }

    public class OracleConnection : IDisposable
    {
        public OracleConnection(string connectionString)
        {
        }

        public void Open()
        {
            throw NotOpen();
        }

        public OracleTransaction BeginTransaction() => throw NotOpen();

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        internal static InvalidOperationException NotOpen() =>
            new InvalidOperationException("No Oracle database can be reached: Oracle's data provider (ODP.NET) is not available here.");
    }

    public class OracleTransaction : IDbTransaction
    {
        /// <summary>
        /// Connection is always null in this stub; in ODP.NET a transaction gives the connection it
        /// was begun on.
        /// </summary>
        public IDbConnection Connection => null;

        public IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;

        public void Commit() => throw OracleConnection.NotOpen();

        public void Rollback() => throw OracleConnection.NotOpen();

        public void Dispose()
        {
        }
    }

    public class OracleParameter : IDbDataParameter
    {
        public OracleDbType OracleDbType { get; set; }

        public OracleParameterStatus Status { get; set; }

        public string ParameterName { get; set; }

        public object Value { get; set; }

        public DbType DbType { get; set; }

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public bool IsNullable => true;

        public string SourceColumn { get; set; }

        public DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public byte Precision { get; set; }

        public byte Scale { get; set; }

        public int Size { get; set; }
    }

    public class OracleParameterCollection : List<OracleParameter>, IDataParameterCollection
    {
        public OracleParameter Add(string name, object value)
        {
            var parameter = new OracleParameter { ParameterName = name, Value = value };
            Add(parameter);
            return parameter;
        }

        public object this[string parameterName]
        {
            get => this[IndexOf(parameterName)];
            set => this[IndexOf(parameterName)] = (OracleParameter)value;
        }

        public bool Contains(string parameterName) => IndexOf(parameterName) >= 0;

        public int IndexOf(string parameterName) => FindIndex(p => p.ParameterName == parameterName);

        public void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));
    }

    public class OracleCommand : IDbCommand
    {
        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OracleConnection Connection { get; set; }

        public string CommandText { get; set; }

        public int CommandTimeout { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        /// <summary>
        /// The IDbCommand view of Connection always gives null and drops what is set, while the
        /// public Connection property keeps the connection; in ODP.NET both give the same
        /// connection.
        /// </summary>
        IDbConnection IDbCommand.Connection { get => null; set { } }

        IDbTransaction IDbCommand.Transaction { get; set; }

        IDataParameterCollection IDbCommand.Parameters => Parameters;

        UpdateRowSource IDbCommand.UpdatedRowSource { get; set; }

        public int ExecuteNonQuery() => throw OracleConnection.NotOpen();

        public object ExecuteScalar() => throw OracleConnection.NotOpen();

        public IDataReader ExecuteReader() => throw OracleConnection.NotOpen();

        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) => ExecuteReader();

        IDbDataParameter IDbCommand.CreateParameter() => new OracleParameter();

        void IDbCommand.Cancel()
        {
        }

        void IDbCommand.Prepare()
        {
        }

        public void Dispose()
        {
        }
    }

    public class OracleDataAdapter : IDisposable
    {
        public OracleCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            using (var reader = SelectCommand.ExecuteReader())
            {
                dataTable.Load(reader);
            }
            return dataTable.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
