/*
 * Wraps an NHibernate transaction and forwards Commit, Rollback and Dispose to it one-to-one,
 * adding no state or checks of its own, so the wrapped transaction's rules for repeated or late
 * calls apply unchanged.
 */
namespace Belnevo.Infrastructure.PersistenceModel.NHibernate
{
    /// <summary>
    /// <see cref="ITransaction"/> over an NHibernate transaction.
    /// </summary>
    public class NHibernateTransaction : ITransaction
    {
        private readonly global::NHibernate.ITransaction transaction;

        public NHibernateTransaction(global::NHibernate.ITransaction transaction)
        {
            this.transaction = transaction;
        }

        public void Commit()
        {
            transaction.Commit();
        }

        public void Rollback()
        {
            transaction.Rollback();
        }

        public void Dispose()
        {
            transaction.Dispose();
        }
    }
}
