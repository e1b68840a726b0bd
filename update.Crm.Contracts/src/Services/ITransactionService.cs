/*
 * Reports whether a transaction is active and begins a new one, optionally as a dummy, with flags.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface ITransactionService
	{
		bool IsTransactionActive { get; }

		ITransaction BeginTransaction(bool useDummyTransaction = false, TransactionFlags flags = TransactionFlags.None);
	}
}
