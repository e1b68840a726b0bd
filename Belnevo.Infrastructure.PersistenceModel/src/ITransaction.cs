using System;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Represents a generic transaction for any persistence model.
    /// </summary>
    public interface ITransaction : IDisposable
    {
        /// <summary>
        /// Commits the transaction without issuing a flush. A commit that fails raises an exception that must be handled.
        /// </summary>
        void Commit();

        /// <summary>
        /// Causes rollback for any persistence modeling when ending a transaction without commiting it.
        /// </summary>
        void Rollback();
    }
}
