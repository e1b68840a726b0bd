using System;
using System.Linq;
using System.Linq.Expressions;

namespace Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable
{
    /// <summary>
    /// Specification external query
    /// </summary>
    /// <typeparam name="TEntity">The entity type the specification will operate on</typeparam>
    /// <typeparam name="TIdentity">The primary ke yof the entity</typeparam>
    public abstract class QueryableSpecification<TEntity, TIdentity> : ISpecification<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>
    {
        public QueryableSpecification(IUnitOfWorkConvertor unitOfWorkConvertor)
        {
            this.UnitOfWorkConvertor = unitOfWorkConvertor;
        }

        protected IQueryable<TEntity> Queryable { get; set; }

        protected IUnitOfWorkConvertor UnitOfWorkConvertor { get; private set; }

        /// <summary>
        /// Initializes the specification, defining the specification's root query.
        /// </summary>
        /// <param name="unitOfWork">The unit of work in which to initialize the built specification</param>
        public virtual void Initialize(IUnitOfWork unitOfWork)
        {
            // Initialize must run before Where or ToResult, because until then Queryable is null
            // and both would throw NullReferenceException.
            this.Queryable = this.UnitOfWorkConvertor.ToQueryable<TEntity, TIdentity>(unitOfWork);
        }

        /// <summary>
        /// Transforms the query into a result
        /// </summary>
        /// <returns>An object that enables consumption of the query consistent with the target persistence technology</returns>
        public ISpecificationResult<TEntity, TIdentity> ToResult()
        {
            // The result shares the current query. Where calls made after this are not seen by a
            // result that was already created.
            return new QueryableSpecificationResult<TEntity, TIdentity>(this.Queryable);
        }

        /// <summary>
        /// Creates a where clause for specification query.
        /// </summary>
        /// <param name="expression">The expression that defines the <see cref="ISpecification{TEntity,TIdentity}"/></param>
        public ISpecification<TEntity, TIdentity> Where(Expression<Func<TEntity, bool>> expression)
        {
            // Each call adds a filter, so repeated calls are combined with a logical AND.
            this.Queryable = this.Queryable.Where(expression);
            return this;
        }
    }
}
