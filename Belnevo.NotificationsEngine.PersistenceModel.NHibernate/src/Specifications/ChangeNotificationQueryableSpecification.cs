/*
 * Narrows a query over change notifications through chainable filters. Each method appends a Where
 * to the Queryable held by the base specification and returns the same instance, so every call
 * narrows the result further. The filters combine as a logical AND whatever the order of calls.
 * Several filters read the notification's subscription rather than the notification itself. Only
 * WithOneOfNotificationOption builds an OR, assembled with PredicateBuilder, and it adds no filter
 * at all when every option is null.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Specifications
{
    using System.Linq;

    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    public class ChangeNotificationQueryableSpecification : QueryableSpecification<IChangeNotification, long>, IChangeNotificationSpecification
    {
        #region Constructors

        public ChangeNotificationQueryableSpecification(IUnitOfWorkConvertor unitOfWorkConvertor) : base(unitOfWorkConvertor) { }

        #endregion

        /// <summary>
        /// This tests the owning subscription's IsActive, not a flag on the notification.
        /// </summary>
        public IChangeNotificationSpecification OnlyActive()
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotificationSubscription.IsActive == true);
            return this;
        }

        public IChangeNotificationSpecification OnlyUnread()
        {
            Queryable = Queryable
                .Where(p =>
                            p.IsRead == false);
            return this;
        }

        /// <summary>
        /// The lower bound is inclusive. Together with ChangedBefore it forms a closed range, so
        /// giving both the same instant keeps only notifications stamped at exactly that instant.
        /// </summary>
        public IChangeNotificationSpecification ChangedAfter(System.DateTime value)
        {
            Queryable = Queryable
                .Where(p =>
                            p.DateOfChange >= value);
            return this;
        }

        /// <summary>
        /// Ownership here means the subscription's CreatedBy, while AuthoredBy checks who made the
        /// change recorded on the notification itself.
        /// </summary>
        public IChangeNotificationSpecification OwnedBy(long ownerId)
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotificationSubscription.CreatedBy == ownerId);
            return this;
        }

        public IChangeNotificationSpecification AuthoredBy(long authorId)
        {
            Queryable = Queryable
                .Where(p =>
                            p.AuthorId == authorId);
            return this;
        }

        /// <summary>
        /// Chaining this with OnlyUnread leaves no rows, because both filters are ANDed.
        /// </summary>
        public IChangeNotificationSpecification OnlyRead()
        {
            Queryable = Queryable
                .Where(p => 
                            p.IsRead == true);
            return this;
        }

        public IChangeNotificationSpecification ChangedBefore(System.DateTime value)
        {
            Queryable = Queryable
                .Where(p =>
                            p.DateOfChange <= value);
            return this;
        }

        public IChangeNotificationSpecification RelatedToWatchItemType(string watchItemType)
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotificationSubscription.WatchedItemType == watchItemType);
            return this;
        }

        public IChangeNotificationSpecification RelatedToWatchItemIdentifier(string watchItemIdentifier)
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotificationSubscription.WatchedItemIdentifier == watchItemIdentifier);
            return this;
        }

        /// <summary>
        /// A notification is kept when at least one of its changed fields has a definition id in
        /// the array, so an empty array matches nothing.
        /// </summary>
        public IChangeNotificationSpecification WithChangedFields(long[] changedFields)
        {
            Queryable = Queryable
                .Where(p =>
                            p.ChangedFields.Any(f => changedFields.Contains(f.FieldDefinitionId)));
            return this;
        }

        public IChangeNotificationSpecification WithOneOfNotificationOption(bool? isDashboardNotification, bool? isPopupNotification, bool? isEmailNotification, bool? isRecordOnlyNotification)
        {
            // With every option null the query is returned untouched. Filtering by the False seed
            // alone would match nothing.
            if (!isDashboardNotification.HasValue && !isPopupNotification.HasValue && !isEmailNotification.HasValue && !isRecordOnlyNotification.HasValue)
            {
                return this;
            }
            // False is the neutral seed for Or, so the final predicate is just the supplied
            // conditions ored together.
            var predicate = PredicateBuilder.False<IChangeNotification>();
            if (isDashboardNotification.HasValue)
            {
                predicate = predicate.Or(p => p.NotificationSubscription.IsDashboardNotification == isDashboardNotification.Value);
            }
            if (isPopupNotification.HasValue)
            {
                predicate = predicate.Or(p => p.NotificationSubscription.IsPopupNotification == isPopupNotification.Value);
            }
            if (isEmailNotification.HasValue)
            {
                predicate = predicate.Or(p => p.NotificationSubscription.IsEmailNotification == isEmailNotification.Value);
            }
            if (isRecordOnlyNotification.HasValue)
            {
                predicate = predicate.Or(p => p.NotificationSubscription.IsRecordOnlyNotification == isRecordOnlyNotification.Value);
            }
            // Example: dashboard true and email false, with the rest null, keep notifications
            // whose subscription has the dashboard flag set or the email flag cleared.
            Queryable = Queryable.Where(predicate);
            return this;
        }

        /// <summary>
        /// Unlike WithOneOfNotificationOption, this always filters and is ANDed with any other
        /// filter.
        /// </summary>
        public IChangeNotificationSpecification IsDashboardNotification(bool isDashboardNotification)
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotificationSubscription.IsDashboardNotification == isDashboardNotification);
            return this;
        }
    }
}
