using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belnevo.Infrastructure.PersistenceModel.Specifications
{
    /// <summary>
    /// The result of any persistence technology query
    /// </summary>
    /// <typeparam name="TEntity">The result entity type</typeparam>
    /// <typeparam name="TIdentity">The reslt entity's primary key</typeparam>
    public interface ISpecificationResult<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>
    {
        /// <summary>
        /// Sets a maximum number of objects to retrieve.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>the specification result</returns>
        ISpecificationResult<TEntity, TIdentity> Take(int count);

        /// <summary>
        /// Skips the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>the handler to further manipulate the specification query</returns>
        ISpecificationResult<TEntity, TIdentity> Skip(int count);

        /// <summary>
        /// Order query by ascending (low to high)
        /// </summary>
        /// <typeparam name="TKey">The target ordering property type</typeparam>
        /// <param name="keySelector">The expression that returns the property to compare during ordering</param>
        ISpecificationResult<TEntity, TIdentity> OrderByAscending<TKey>(Expression<System.Func<TEntity, TKey>> keySelector);

        /// <summary>
        /// Order query by descending (high to low)
        /// </summary>
        /// <typeparam name="TKey">The target ordering property type</typeparam>
        /// <param name="keySelector">The expression that returns the property to compare during ordering</param>
        ISpecificationResult<TEntity, TIdentity> OrderByDescending<TKey>(Expression<System.Func<TEntity, TKey>> keySelector);

        /// <summary>
        /// To the list.
        /// </summary>
        /// <returns>a list of the resulting entities from the given specification query</returns>
        IList<TEntity> ToList();

        /// <summary>
        /// Returns the single.
        /// </summary>
        /// <returns>a single entity from its specification query, or throws an exception if such single object could not be located from the given specification query</returns>
        TEntity Single();

        /// <summary>
        /// Returns the single.
        /// </summary>
        /// <returns>a single entity from its specification query, or the default value if such single object could not be located from the given specification query</returns>
        TEntity SingleOrDefault();

        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>a count of entities for a given specification</returns>
        long Count();
    }
}
