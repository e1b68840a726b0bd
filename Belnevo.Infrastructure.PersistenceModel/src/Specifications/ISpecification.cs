using System.Linq.Expressions;

namespace Belnevo.Infrastructure.PersistenceModel.Specifications
{
    /// <summary>
    /// Common specification, to be used on a generic repository specification search method.
    /// </summary>
    /// <typeparam name="TEntity">The entity type the specification will operate on</typeparam>
    /// <typeparam name="TIdentity">The primary ke yof the entity</typeparam>
    public interface ISpecification<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>
    {
        /// <summary>
        /// Initializes the specification, defining the specification's root query.
        /// </summary>
        /// <param name="unitOfWork">The unit of work in which to initialize the built specification</param>
        void Initialize(IUnitOfWork unitOfWork);

        /// <summary>
        /// Transforms the query into a result
        /// </summary>
        /// <returns>An object that enables consumption of the query consistent with the target persistence technology</returns>
        ISpecificationResult<TEntity, TIdentity> ToResult();

        /// <summary>
        /// Creates a where clause for specification query.
        /// </summary>
        /// <param name="expression">The expression that defines the <see cref="ISpecification{TEntity,TIdentity}"/></param>
        ISpecification<TEntity, TIdentity> Where(Expression<System.Func<TEntity, bool>> expression);
    }
}
