using System;
using System.Collections.Generic;
using System.Linq;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Unit of work(UoW) pattern. 
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Forces issuing an actual SQL update to the database.
        /// </summary>
        void Flush();

        /// <summary>
        /// Begins a new transaction.
        /// </summary>
		/// <remarks>
		/// The Commit() consolidates flush together because the operation of hitting the database with SQL is
        /// not something we wish to do often for each manipulation of the entity.
		/// </remarks>
        ITransaction BeginTransaction();

        /// <summary>
        /// Terminates a transaction explicitly.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
		/// <remarks>
		/// In general, we should not finish the transaction only with Dispose().
		/// That *local execution abortion* should be reserved for “local transaction execution compensation” only!
		/// </remarks>
        void EndTransaction(ITransaction transaction);

        /// <summary>
        /// Inserts an Entity (real DDD).
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Insert<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Updates an Entity (real DDD).
        /// </summary>
        /// <param name="entity">The entity to update.</param>
        void Update<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Deletes an Entity (real DDD).
        /// </summary>
        /// <param name="entity">The retrieved entity to be deleted.</param>
        void Delete<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Gets by Id (real DDD).
        /// </summary>
        /// <param name="id">The entity identifier.</param>
        /// <returns>The referenced entity for such identifier.</returns>
        TEntity GetById<TEntity, TIdentity>(TIdentity id) where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Gets all entities from its entity sort.
        /// </summary>
        /// <returns>A list of the referenced entities for the declared entityType.</returns>
        IList<TEntity> GetAll<TEntity, TIdentity>(bool cacheble = false) where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Queries the database by generating an opaque query capable of receiving lambda expressions to be added to the query.
        /// </summary>
        /// <returns>An IQueryable subset of the query defined from the given entity type.</returns>
        IQueryable<TEntity> ToQueryable<TEntity, TIdentity>() where TEntity : class, IGenericEntity<TIdentity>;

        /// <summary>
        /// Executes the specified action transactionally.
        /// </summary>
        /// <param name="action">The action.</param>
        void ExecuteTransactional(Action action);
    }
}
