/*
 * Offers chainable filters over email messages. Each appends a Where to the base Queryable and
 * returns the same instance, so combined filters are ANDed.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Specifications
{
    using System.Linq;

    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    public class EmailMessageQueryableSpecification : QueryableSpecification<IEmailMessage, long>, IEmailMessageSpecification
    {
        #region Constructors

        public EmailMessageQueryableSpecification(IUnitOfWorkConvertor unitOfWorkConvertor): base(unitOfWorkConvertor) {}

        #endregion

        #region IEmailMessageSpecification implementation

        public IEmailMessageSpecification NotSent()
        {
            // Pending means never sent and still having attempts left. With MaximumAttempts 3,
            // messages at CurrentAttempt 0 to 2 are kept and those at 3 are dropped.
            Queryable = Queryable.Where(p => (p.SentTime == null && p.CurrentAttempt < p.MaximumAttempts));
            return this;
        }

        public IEmailMessageSpecification ByHash(string hash)
        {
            // This is an exact equality test on the stored hash.
            Queryable = Queryable.Where(p => (p.EmailMessageHash == hash));
            return this;
        }

        #endregion
    }
}
