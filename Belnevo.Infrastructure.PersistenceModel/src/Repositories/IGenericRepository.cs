using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belnevo.Infrastructure.PersistenceModel.Repositories
{
    /// <summary>
    /// Defines a generic or standard repository supporting the declared type by default.
    /// </summary>
    /// <typeparam name="TIdentity">The type of the identifier.</typeparam>
    public interface IGenericRepository<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>
    {
        /// <summary>
        /// Inserts the specified aggregate.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        void Insert(TEntity entity);

        /// <summary>
        /// Updates the specified aggregate.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        /// <remarks>
        /// This is rather an odd method to implement, as transactional
        /// repositories know about UoW, and explicit Update calls are therefore less necessary than
        /// normally would be.
        /// </remarks>
        void Update(TEntity entity);

        /// <summary>
        /// Deletes the specified entity.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        void Delete(TEntity entity);

        /// <summary>
        /// Gets a model entity by its hash.
        /// </summary>
        /// <param name="id">The identity used to locale the entity aggregate.</param>
        /// <returns>The referenced entity, or null if not found.</returns>
        TEntity GetById(TIdentity id);

        /// <summary>
        /// Gets all entities aggregates.
        /// </summary>
        /// <returns>All entities stored in the persistence database as entity aggregates.</returns>
        /// <remarks>Normally not used, but some repositories need some parcimonious use.</remarks>
        IList<TEntity> GetAll(bool cacheble = false);

        /// <summary>
        /// Specifications defined as LINQ Expression.
        /// </summary>
        /// <typeparam name="TSpecification">The type of the specification.</typeparam>
        /// <returns>The instantiated specification to be used by the repository.</returns>
        TSpecification Specify<TSpecification>() where TSpecification : Belnevo.Infrastructure.PersistenceModel.Specifications.ISpecification<TEntity, TIdentity>;

        /// <summary>
        /// Queries entities based on a target entity type and specific query.
        /// </summary>
        /// <param name="filter">Query expression that represents the desired query to be used.</param>
        /// <returns>A collection of the referenced entities.</returns>
        /// <remarks>
        /// This is the only way to create Expressions in the implementation and verify for syntax errors.
        /// </remarks>
        IEnumerable<TEntity> Query(Expression<Func<TEntity, bool>> filter);
    }
}
