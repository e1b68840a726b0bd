/*
 * Loads CRM processes and their parent–child dependencies into temporary tables, then runs a
 * stored procedure that applies them to the given vertical. Initialize must come first: with the
 * default constructor it supplies the connection and transaction that every other member uses. The
 * expected order is Initialize, the inserts, UpgradeDatabase and LogUpgrade, then Commit or
 * Rollback, and Cleanup last.
 */
using System;

using update.Configuration.Contracts.Maintenance;
using update.Configuration.Data;

namespace update.Configuration.Services.Maintenance.CrmProcessUpdate
{
    /// <summary>
    /// Same transaction and cleanup pattern as DatabaseSchemaUpdateDao, but loading processes and
    /// their dependencies.
    /// </summary>
    public sealed class CrmProcessUpdateDao : ICrmProcessUpdateDao
    {
        private IDatabaseConnection _connection;
        private IDatabaseTransaction _transaction;
		/// <summary>
		/// Set only by Initialize and read by UpgradeDatabase and LogUpgrade, while InsertProcess
		/// writes its own verticalId for each row.
		/// </summary>
		private int _verticalId;

		public CrmProcessUpdateDao()
		{
		}

		/// <summary>
		/// A connection passed here is reused by Initialize only while it is open, and is still
		/// disposed by Cleanup.
		/// </summary>
		public CrmProcessUpdateDao(IDatabaseConnection connection)
		{
			_connection = connection;
		}

		public void Initialize(int verticalId)
		{
			_verticalId = verticalId;
			
			// After the default constructor _connection is null here, so a new connection is
			// always opened.
			if (_connection == null || !_connection.IsOpen)
				_connection = Database.OpenConnection();

			_transaction = _connection.BeginTransaction();

			_connection.ExecuteStoredProcedure("portal_drop_upgradetables");
		}

		public void InsertProcess(int id, string name, int type, string label, string extraInfo, int verticalId)
		{
			// A negative verticalId is stored as NULL.
			_connection.ExecuteStatement("INSERT INTO tmp_portal_process (processid, name, type, displayname, extrainfo, verticalid) VALUES (?,?,?,?,?,?)", id, name, type, label, extraInfo, Sql.NullIfNegative(verticalId));
		}

		public void InsertProcessDependency(int nr, int parentId, int childId, int flags)
		{
			// The nr argument comes last to match the nr column at the end of the column list, not
			// its place in the method signature.
			_connection.ExecuteStatement("INSERT INTO tmp_portal_process_dep (parentid, childid,flags,nr) VALUES(?,?,?,?)", parentId, childId, flags, nr);
		}

		public void UpgradeDatabase()
		{
            bool changeTimeout = false;
            int oldTimeout = _connection.CommandTimeout;

            // Timeouts under 120 are raised to 300 for the procedure and restored in finally.
            if (oldTimeout < 120)
            {
                changeTimeout = true;
                _connection.CommandTimeout = 300;
            }

            try
            {
                _connection.ExecuteStoredProcedure("PORTAL_UPGRADE_CRMPROCESSES", _verticalId);
            }
            finally
            {
                if (changeTimeout)
                {
                    _connection.CommandTimeout = oldTimeout;
                }
            }
		}

		public void LogUpgrade(string information)
		{
			_connection.ExecuteStatement("INSERT INTO PORTAL_BULKLOAD (configid, verticalid, languageid, operation, status, information, startdate) VALUES (?, ?, ?, ?, ?, ?, ?)", -1, _verticalId, -1, 1, 0, information, Sql.Value(DateTime.Now));
		}

		public void Commit()
		{
			// Unlike Rollback there is no null check, so Commit throws if Initialize never ran.
			_transaction.Commit();
		}

		public void Rollback()
		{
			if (_transaction != null)
				_transaction.Rollback();
		}

		public void Cleanup()
		{
			// The transaction is disposed before its connection, and both are nulled so that a
			// repeated Cleanup does nothing and a later Initialize opens a new connection.
			if (_transaction != null)
			{
				_transaction.Dispose();
				_transaction = null;
			}

			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}
    }
}
