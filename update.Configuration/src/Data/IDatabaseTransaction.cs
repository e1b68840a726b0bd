/*
 * Disposable transaction with Commit and Rollback, an AutoCommit switch, a TransactionState and an
 * Ends event.
 */
using System;

namespace update.Configuration.Data
{
    public interface IDatabaseTransaction : IDisposable
    {
        #region Public Properties

        bool AutoCommit { get; set; }

        TransactionState State { get; }

        #endregion

        #region Public Methods

        void Commit();

        void Rollback();
        
        event EventHandler Ends;

        #endregion
    }
}
