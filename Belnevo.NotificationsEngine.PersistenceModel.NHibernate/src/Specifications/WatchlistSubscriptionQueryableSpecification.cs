/*
 * Narrows a query over watchlist subscriptions through chainable filters on creator, creation
 * date, active state, watched item and notification options. Each method appends a Where to the
 * Queryable held by the base and returns the same instance. The filters therefore accumulate as a
 * logical AND whatever the order of calls. WithOneOfNotificationOption is the only OR, built with
 * PredicateBuilder from the options that are given.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Specifications
{
    using System;
    using System.Linq;

    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    public class WatchlistSubscriptionQueryableSpecification : QueryableSpecification<IWatchlistSubscription, long>, IWatchlistSubscriptionSpecification
    {
        #region Constructors

        public WatchlistSubscriptionQueryableSpecification(IUnitOfWorkConvertor unitOfWorkConvertor): base(unitOfWorkConvertor)
        {}

        #endregion

        #region Implementation of IWatchlistSubscriptionSpecification

        public IWatchlistSubscriptionSpecification CreatedBy(long creator)
        {
            Queryable = Queryable
                .Where(p =>
                            p.CreatedBy == creator);
            return this;
        }

        /// <summary>
        /// The bound is inclusive, and CreatedBefore is inclusive too, so using both keeps dates
        /// between the two values including the ends.
        /// </summary>
        public IWatchlistSubscriptionSpecification CreatedAfter(DateTime value)
        {
            Queryable = Queryable
                .Where(p =>
                            p.CreatedDate >= value);
            return this;
        }

        public IWatchlistSubscriptionSpecification CreatedBefore(DateTime value)
        {
            Queryable = Queryable
                .Where(p =>
                            p.CreatedDate <= value);
            return this;
        }

        /// <summary>
        /// OnlyActive and OnlyNotActive exclude each other, so chaining both returns nothing.
        /// </summary>
        public IWatchlistSubscriptionSpecification OnlyActive()
        {
            Queryable = Queryable
                .Where(p =>
                            p.IsActive == true);
            return this;
        }

        public IWatchlistSubscriptionSpecification OnlyNotActive()
        {
            Queryable = Queryable
                .Where(p =>
                            p.IsActive == false);
            return this;
        }

        /// <summary>
        /// Both identifier and type must match, which gives the same result as chaining
        /// SubscribedToWatchItem and SubscribedToWatchItemType.
        /// </summary>
        public IWatchlistSubscriptionSpecification SubscribedToWatch(string watchedItemIdentifier, string watchItemType)
        {
            Queryable = Queryable
                .Where(p => 
                            p.WatchedItemIdentifier == watchedItemIdentifier && p.WatchedItemType == watchItemType);
            return this;
        }

        public IWatchlistSubscriptionSpecification SubscribedToWatchItem(string watchItemIdentifier)
        {
            Queryable = Queryable
                .Where(p =>
                            p.WatchedItemIdentifier == watchItemIdentifier);
            return this;
        }

        public IWatchlistSubscriptionSpecification SubscribedToWatchItemType(string watchItemType)
        {
            Queryable = Queryable
                .Where(p =>
                            p.WatchedItemType == watchItemType);
            return this;
        }

        /// <summary>
        /// A subscription matches when at least one of its specific fields has a definition id in
        /// the array. An empty array matches none, and subscriptions with no specific fields are
        /// excluded too.
        /// </summary>
        public IWatchlistSubscriptionSpecification WithFieldDefinitions(long[] fieldDefinitions)
        {
            Queryable = Queryable
                .Where(p =>
                            p.NotifyOnSpecificFields.Any(f => fieldDefinitions.Contains(f.FieldDefinitionId)));
            return this;
        }

        public IWatchlistSubscriptionSpecification WithOneOfNotificationOption(bool? isDashboardNotification, bool? isPopupNotification, bool? isEmailNotification, bool? isRecordOnlyNotification)
        {
            // No option given means no filter, because the False seed alone would reject every
            // row.
            if (!isDashboardNotification.HasValue && !isPopupNotification.HasValue && !isEmailNotification.HasValue && !isRecordOnlyNotification.HasValue)
            {
                return this;
            }
            var predicate = PredicateBuilder.False<IWatchlistSubscription>();
            if (isDashboardNotification.HasValue)
            {
                // Each given option adds one ored term. For example, popup true and record-only
                // true keep subscriptions with either flag set.
                predicate = predicate.Or(p => p.IsDashboardNotification == isDashboardNotification.Value);
            }
            if (isPopupNotification.HasValue)
            {
                predicate = predicate.Or(p => p.IsPopupNotification == isPopupNotification.Value);
            }
            if (isEmailNotification.HasValue)
            {
                predicate = predicate.Or(p => p.IsEmailNotification == isEmailNotification.Value);
            }
            if (isRecordOnlyNotification.HasValue)
            {
                predicate = predicate.Or(p => p.IsRecordOnlyNotification == isRecordOnlyNotification.Value);
            }
            // The ored predicate becomes one Where, so it is still ANDed with the other filters.
            Queryable = Queryable.Where(predicate);
            return this;
        }
        #endregion
    }
}
