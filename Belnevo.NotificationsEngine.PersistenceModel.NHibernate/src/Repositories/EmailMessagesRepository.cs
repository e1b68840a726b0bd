/*
 * Gives email messages a repository keyed by long by binding the generic repository to the email
 * message interface. The unit of work and the specification locator go straight to the base, which
 * supplies all behaviour.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Repositories
{
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;

    public class EmailMessagesRepository : GenericRepository<IEmailMessage, long>, IEmailMessagesRepository
    {
        public EmailMessagesRepository(IUnitOfWork unitOfWork, ISpecificationLocator specificationLocator)
            : base(unitOfWork, specificationLocator)
        {}
    }
}
