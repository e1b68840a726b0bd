/*
 * Gives callers one session transaction at a time, with nesting layered on top. The first
 * BeginTransaction opens a core transaction, or a dummy one, and keeps its wrapper as the current
 * root. While a root is current, further calls return lightweight nested wrappers that never touch
 * the core. A nested rollback marks the root so that its later commit is refused, and ending or
 * disposing the root clears it so that the next call starts a new core transaction.
 */
using System;
using System.Globalization;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
  [Export(typeof(ITransactionService), Scope = "update/Session/CrmBase")]
  internal sealed class TransactionService : ITransactionService, IInitAndDisposableService
  {
    private sealed class Transaction : ITransaction
    {
      private const bool AutoCommit = false;
      /// <summary>
      /// Shared by every transaction of every service instance, so ids only grow; a root numbered 4
      /// with a nested one numbered 5 prints as "4/5".
      /// </summary>
      private static long _nextId;

      private readonly TransactionService _transactions;
      private readonly ITransaction _coreTransaction;

      private readonly Transaction _outer;
      private readonly bool _log;
      private readonly long _id;
      private bool _childCausedRollback;
      private bool _isActive;


      #region Init / Dispose

      public Transaction(Transaction outer)
      {
        _outer = outer;
        _isActive = true;
        _log = Log.Current.IsLogged(LogFacilities.Transactions, LogLevel.Debug);
        _id = _nextId++;
        if (_log)
          Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.CurrentCulture, "Entering nested transaction {0}.", _outer));
      }

      public Transaction(TransactionService transactions, ITransaction coreTransaction)
      {
        _transactions = transactions;
        _coreTransaction = coreTransaction;
        _log = Log.Current.IsLogged(LogFacilities.Transactions, LogLevel.Debug);
        _id = _nextId++;
        if (_log)
          Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.InvariantCulture, "Entering transaction {0}.", this));
      }

      public void Dispose()
      {
        GC.SuppressFinalize(this);

        try
        {
          // A nested transaction that was already committed or rolled back is left alone; a root
          // always ends with a rollback, which does nothing if the core transaction has already
          // finished.
          if (_outer != null)
          {
            if (_isActive)
              End(false);
          }
          else
            End(false);
        }
        catch (Exception ex)
        {
          // Other errors while ending are swallowed so that disposing never throws them.
          if (ex.IsCorruptingState())
            throw;
        }
        finally
        {
          if (_transactions != null && _transactions._transaction == this)
            _transactions._transaction = null;
        }
      }

      #endregion


      public void Commit()
      {
        End(true);
      }

      public void Rollback()
      {
        End(false);
      }

      public bool IsActive
      {
        get { return _outer != null ? _isActive : _coreTransaction.IsActive; }
      }

      public void End(bool commit)
      {
        if (_outer != null)
        {
          if (!_isActive)
            throw new InvalidOperationException("The transaction has already been terminated.");

          _isActive = false;
          if (!commit)
          {
            if (_log)
              Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.InvariantCulture, "Nested transaction {0} causes rollback.", this));
            // The nested wrapper only records the rollback on its outer root; the actual rollback
            // happens when the root ends.
            _outer._childCausedRollback = true;
          }

          if (_log)
            Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.InvariantCulture, "Nested transaction {0} committed.", this));
        }
        else
        {
          // This check runs before the try, so a refused commit leaves the root current; disposing
          // it afterwards rolls back and clears it.
          if (_childCausedRollback && commit)
            throw new InvalidOperationException("Commit is not possible! The transaction has allready been rolled back.");

          try
          {
            // A core transaction that has already ended is not ended a second time.
            if (!_coreTransaction.IsActive)
              return;

            if (_log)
              Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.InvariantCulture, "Transaction {0} {1}.", this, commit ? "committing" : "rolling back"));

            _coreTransaction.End(commit);

            if (_log)
              Log.Current.Debug(LogFacilities.Transactions, String.Format(CultureInfo.InvariantCulture, "Transaction {0} {1}.", this, commit ? "committed" : "rolled back"));
          }
          finally
          {
            // Cleared even if the core End throws, so the service can begin a fresh transaction.
            if (_transactions._transaction == this)
              _transactions._transaction = null;
          }
        }
      }

      public override string ToString()
      {
        return _outer != null ? String.Format(CultureInfo.CurrentCulture, "{0}/{1}", _outer, _id) : _id.ToString(CultureInfo.InvariantCulture);
      }
    }

    private IServiceLocator _services;
    private Transaction _transaction;


    #region Init / Dispose

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      _services = services;
    }

    public void Dispose()
    {
      GC.SuppressFinalize(this);

      // An open root is disposed, and therefore rolled back, when the service goes away.
      if (_transaction != null)
      {
        _transaction.Dispose();
        _transaction = null;
      }

      _services = null;
    }

    #endregion


    public bool IsTransactionActive
    {
      get { return _services.Get<ISession>().IsTransactionActive; }
    }

    public ITransaction BeginTransaction(bool useDummyTransaction = false, TransactionFlags flags = TransactionFlags.None)
    {
      var session = _services.Get<ISession>();
      // The root is always passed as outer, so nesting is one level deep, and the flags are used
      // only when a core transaction is opened.
      if (_transaction != null)
        return new Transaction(_transaction);

      var coreTransaction = (!useDummyTransaction) ? session.BeginTransaction(flags) : new DummyTransaction();
      _transaction = new Transaction(this, coreTransaction);
      return _transaction;
    }
  }
}
