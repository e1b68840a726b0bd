namespace Belnevo.Infrastructure.PersistenceModel.Specifications
{
    /// <summary>
    /// Specification resolver interface
    /// </summary>
    public interface ISpecificationLocator
    {
        /// <summary>
        /// Resolves the instance of the specified by TSpecification generic type.
        /// This should be used with a containerResolve, setting up each specification.
        /// </summary>
        /// <typeparam name="TSpecification">Specification type</typeparam>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TIdentity">Identity type</typeparam>
        /// <returns>The resolved specification instance</returns>
        TSpecification Resolve<TSpecification, TEntity, TIdentity>() where TSpecification : ISpecification<TEntity, TIdentity> where TEntity : class, IGenericEntity<TIdentity>;
    }
}
