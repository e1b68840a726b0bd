/*
 * Starts transactions for the current session and wraps each one so callers can commit, roll back,
 * end or dispose it without null checks. When the session has no transaction service,
 * BeginTransaction returns a wrapper around null whose operations all do nothing and whose
 * IsActive is false. Otherwise it first asserts that the web session is authenticated for the
 * current HTTP context, then begins a transaction with no flags.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using System;
using update.Crm.Core.Contracts;

namespace update.Web.Services
{
    [Export(typeof(IChannelTransactionService), Scope = "update/Application/Web")]
    internal class ChannelTransactionService : IChannelTransactionService
    {
        private sealed class ChannelTransaction : IChannelTransaction
        {
            private ITransaction _transaction;

            public ChannelTransaction(ITransaction transaction)
            {
                _transaction = transaction;
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                // The field is copied and cleared before disposing, so a second Dispose finds null
                // and does not dispose the inner transaction again; later Commit, Rollback and End
                // calls also do nothing.
                var transaction = _transaction;
                if (transaction != null)
                {
                    _transaction = null;
                    transaction.Dispose();
                }
            }

            public void Rollback()
            {
                if (_transaction != null)
                {
                    _transaction.Rollback();
                }
            }

            public void Commit()
            {
                if (_transaction != null)
                {
                    _transaction.Commit();
                }
            }

            public void End(bool commit)
            {
                if (_transaction != null)
                {
                    _transaction.End(commit);
                }
            }

            public bool IsActive => _transaction != null && _transaction.IsActive;
        }

        public IChannelTransaction BeginTransaction()
        {
            var services = Session.Current;
            var transactionService = services.TryGet<ITransactionService>();
            if (transactionService == null)
            {
                return new ChannelTransaction(null);
            }
            // The authentication check runs only when a real transaction is about to be started,
            // never on the no-service path.
            services.Get<IWebSession>().AssertAuthenticated(System.Web.HttpContext.Current, null);
            return new ChannelTransaction(transactionService.BeginTransaction(false, TransactionFlags.None));
        }
    }
}
