/*
 * Gives change notifications a repository keyed by long by binding the generic repository to the
 * notification entity interface. All behaviour comes from the base, which receives the unit of
 * work and the specification locator unchanged.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Repositories
{
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;

    public class ChangeNotificationsRepository : GenericRepository<IChangeNotification, long>, IChangeNotificationsRepository
    {
        public ChangeNotificationsRepository(IUnitOfWork unitOfWork, ISpecificationLocator specificationLocator)
            : base(unitOfWork, specificationLocator)
        {}
    }
}
