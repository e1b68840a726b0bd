/*
 * Converts a unit of work into the IQueryable root that QueryableSpecification.Initialize starts
 * its query from.
 */
using System.Linq;

namespace Belnevo.Infrastructure.PersistenceModel
{
    public interface IUnitOfWorkConvertor
    {
        IQueryable<TEntity> ToQueryable<TEntity, TIdentity>(IUnitOfWork unitOfWork) where TEntity : class, IGenericEntity<TIdentity>;
    }
}
