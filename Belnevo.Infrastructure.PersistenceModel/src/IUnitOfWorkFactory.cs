using System;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Defines a unit of work (UoW) factory
    /// </summary>
    public interface IUnitOfWorkFactory : IDisposable
    {
        /// <summary>
        /// Begins a new concrete unit of work (UoW) session to be handled.
        /// </summary>
        /// <returns>The unit of work (UoW) container.</returns>
        IUnitOfWork BeginUnitOfWork();

        /// <summary>
        /// Ends a unit of work (UoW) instance.
        /// </summary>
        /// <param name="unitOfWork">The unit of work (UoW) instance to be disposed of.</param>
        void EndUnitOfWork(IUnitOfWork unitOfWork);
    }
}
