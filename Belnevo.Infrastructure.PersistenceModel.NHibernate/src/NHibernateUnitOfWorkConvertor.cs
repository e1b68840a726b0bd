using System.Linq;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate
{
    /// <summary>
    /// Gives specifications the LINQ root query of an NHibernate unit of work.
    /// </summary>
    public class NHibernateUnitOfWorkConvertor : IUnitOfWorkConvertor
    {
        public IQueryable<TEntity> ToQueryable<TEntity, TIdentity>(IUnitOfWork unitOfWork) where TEntity : class, IGenericEntity<TIdentity>
        {
            return unitOfWork.ToQueryable<TEntity, TIdentity>();
        }
    }
}
