/*
 * Abstracts a disposable database connection offering transactions, queries returning DataTables
 * or scalars, statements returning an int, stored procedures and identity inserts, each taking
 * DbParameter values.
 */
using System;
using System.Data;

namespace update.Configuration.Data
{
    public interface IDatabaseConnection : IDisposable
    {
        #region Public Properties

        int CommandTimeout { get; set; }

        bool IsOpen { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// CatalogCache.AssertValue opens a connection, begins a transaction, runs its inserts and
        /// calls Commit, each inside a using block.
        /// </summary>
        IDatabaseTransaction BeginTransaction();

        /// <summary>
        /// Notifies the creator of this object that it can not be used after this event.
        /// </summary>
        event EventHandler Disposing;

        void Close();

        DataTable ExecuteQuery(string statement, params DbParameter[] parameters);

        DataTable ExecuteStoredProcedure(string procedureName, params DbParameter[] parameters);

        object ExecuteQueryScalar(string statement, params DbParameter[] parameters);

        int ExecuteStatement(string statement, params DbParameter[] parameters);

        int ExecuteIdentityInsert(string tableName, string identityColumn, string otherColumns, string valuePrefix, string valuePostfix, params DbParameter[] parameters);

        #endregion
    }
}
