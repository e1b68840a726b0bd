using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Belnevo.Infrastructure.PersistenceModel.Specifications;

namespace Belnevo.Infrastructure.PersistenceModel.Repositories
{
    public abstract class GenericRepository<TEntity, TIdentity> : IGenericRepository<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>
    {
        public GenericRepository(IUnitOfWork unitOfWork, ISpecificationLocator specificationLocator)
        {
            this.SpecificationLocator = specificationLocator;
            this.UnitOfWork = unitOfWork;
        }

        protected ISpecificationLocator SpecificationLocator { get; private set; }

        protected IUnitOfWork UnitOfWork { get; private set; }

        /// <summary>
        /// Inserts the specified aggregate.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        public virtual void Insert(TEntity entity)
        {
            this.UnitOfWork.Insert<TEntity, TIdentity>(entity);
        }

        /// <summary>
        /// Updates the specified aggregate.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        /// <remarks>
        /// This is rather an odd method to implement, as transactional
        /// repositories know about UoW, and explicit Update calls are therefore less necessary than
        /// normally would be.
        /// </remarks>
        public virtual void Update(TEntity entity)
        {
            this.UnitOfWork.Update<TEntity, TIdentity>(entity);
        }

        /// <summary>
        /// Deletes the specified entity.
        /// </summary>
        /// <param name="entity">The entity aggregate.</param>
        public virtual void Delete(TEntity entity)
        {
            this.UnitOfWork.Delete<TEntity, TIdentity>(entity);
        }

        /// <summary>
        /// Gets a model entity by its hash.
        /// </summary>
        /// <param name="id">The identity used to locale the entity aggregate.</param>
        /// <returns>The referenced entity, or null if not found.</returns>
        public virtual TEntity GetById(TIdentity id)
        {
            return this.UnitOfWork.GetById<TEntity, TIdentity>(id);
        }

        /// <summary>
        /// Gets all entities aggregates.
        /// </summary>
        /// <returns>All entities stored in the persistence database as entity aggregates.</returns>
        /// <remarks>Normally not used, but some repositories need some parcimonious use.</remarks>
        public virtual IList<TEntity> GetAll(bool cacheble = false)
        {
            return this.UnitOfWork.GetAll<TEntity, TIdentity>(cacheble);
        }

        /// <summary>
        /// Specifications defined as LINQ Expression.
        /// </summary>
        /// <typeparam name="TSpecification">The type of the specification.</typeparam>
        /// <returns>The instantiated specification to be used by the repository.</returns>
        public virtual TSpecification Specify<TSpecification>() where TSpecification : ISpecification<TEntity, TIdentity>
        {
            // Without a generic class constraint, default here may be null for a reference type
            // specification.
            TSpecification specification = default(TSpecification);

            try
            {
                // Any failure in the locator is wrapped, with both type names added, so the caller
                // sees a single exception type for a missing specification.
                specification = this.SpecificationLocator.Resolve<TSpecification, TEntity, TIdentity>();
            }
            catch (Exception ex)
            {
                throw new PersistenceException(
                    string.Format(
                        "Could not resolve requested specification {0} for entity {1} from the specification locator.",
                        typeof(TSpecification).FullName,
                        typeof(TEntity).FullName), ex);
            }

            // Initialize runs outside the try block, so errors raised while setting the root query
            // are not wrapped. If the locator returns null, this line throws
            // NullReferenceException.
            specification.Initialize(this.UnitOfWork);
            return specification;
        }

        /// <summary>
        /// Queries entities based on a target entity type and specific query.
        /// </summary>
        /// <param name="filter">Query expression that represents the desired query to be used.</param>
        /// <returns>A collection of the referenced entities.</returns>
        /// <remarks>
        /// This is the only way to create Expressions in the implementation and verify for syntax errors.
        /// </remarks>
        public IEnumerable<TEntity> Query(Expression<Func<TEntity, bool>> filter)
        {
            // The result is still an IQueryable and runs lazily. Each enumeration sends the query
            // again, and it needs the unit of work to still be open.
            return this.UnitOfWork.ToQueryable<TEntity, TIdentity>().Where(filter);
        }
    }
}
