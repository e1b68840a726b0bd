/*
 * Starts a new transaction by resolving the transaction service from the given service locator and
 * returning the transaction it begins.
 */
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data {
    public static class Transactions {
        #region Methods
        public static ITransaction Begin(IServiceLocator serviceProvider) {
            return serviceProvider.Get<ITransactionService>().BeginTransaction();
        }
        #endregion
    }
}
