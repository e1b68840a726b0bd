using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable
{
    /// <summary>
    /// Specification result
    /// </summary>
    /// <typeparam name="TEntity">The entity type the specification will operate on</typeparam>
    /// <typeparam name="TIdentity">The primary ke yof the entity</typeparam>
    public class QueryableSpecificationResult<TEntity, TIdentity> : ISpecificationResult<TEntity, TIdentity>
        where TEntity : class, IGenericEntity<TIdentity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableSpecificationResult{TEntity, TIdentity}"/> class.
        /// </summary>
        /// <param name="queryable">The queryable.</param>
        public QueryableSpecificationResult(IQueryable<TEntity> queryable)
        {
            this.Queryable = queryable;
        }

        /// <summary>
        /// Gets or sets the queryable.
        /// </summary>
        /// <value>The queryable.</value>
        protected IQueryable<TEntity> Queryable { get; set; }

        /// <summary>
        /// Takes the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>the specification result</returns>
        public ISpecificationResult<TEntity, TIdentity> Take(int count)
        {
            // Order matters here. Skip followed by Take pages through the results, while Take
            // followed by Skip shrinks the window. For example, Skip(20).Take(10) gives rows 21 to
            // 30.
            this.Queryable = this.Queryable.Take(count);
            return this;
        }

        /// <summary>
        /// To the list.
        /// </summary>
        /// <returns>a list of the resulting entities from the given specification query</returns>
        public IList<TEntity> ToList()
        {
            // The query runs against the store only here, or in Single, SingleOrDefault and Count.
            // All the earlier calls just build the expression.
            return this.Queryable.ToList();
        }

        /// <summary>
        /// Returns the single.
        /// </summary>
        /// <returns>
        /// a single entity from its specification query, or throws an exception
        /// if such single object could not be located from the given specification query
        /// </returns>
        public TEntity Single()
        {
            // Throws InvalidOperationException when there are zero results or more than one.
            return this.Queryable.Single();
        }

        /// <summary>
        /// Skips the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>
        /// the handler to further manipulate the specification query
        /// </returns>
        public ISpecificationResult<TEntity, TIdentity> Skip(int count)
        {
            this.Queryable = this.Queryable.Skip(count);
            return this;
        }

        /// <summary>
        /// Order query by ascending (low to high)
        /// </summary>
        /// <typeparam name="TKey">The target ordering property type</typeparam>
        /// <param name="keySelector">The expression that returns the property to compare during ordering</param>
        public ISpecificationResult<TEntity, TIdentity> OrderByAscending<TKey>(Expression<System.Func<TEntity, TKey>> keySelector)
        {
            // A second OrderByAscending call replaces the earlier ordering rather than adding a
            // secondary sort. Paging without an ordering may give an unstable row order.
            this.Queryable = this.Queryable.OrderBy(keySelector);
            return this;
        }

        /// <summary>
        /// Order query by descending (high to low)
        /// </summary>
        /// <typeparam name="TKey">The target ordering property type</typeparam>
        /// <param name="keySelector">The expression that returns the property to compare during ordering</param>
        public ISpecificationResult<TEntity, TIdentity> OrderByDescending<TKey>(Expression<System.Func<TEntity, TKey>> keySelector)
        {
            this.Queryable = this.Queryable.OrderByDescending(keySelector);
            return this;
        }

        /// <summary>
        /// Returns the single.
        /// </summary>
        /// <returns>
        /// a single entity from its specification query, or the default value
        /// if such single object could not be located from the given specification query
        /// </returns>
        public TEntity SingleOrDefault()
        {
            // Returns null when nothing matches, but still throws when more than one entity
            // matches.
            return this.Queryable.SingleOrDefault();
        }

        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>a count of entities for a given specification</returns>
        public long Count()
        {
            // LongCount is used so that counts above int.MaxValue do not overflow.
            return this.Queryable.LongCount();
        }
    }
}
