/*
 * Declares chainable filters for watchlist subscriptions. Every method returns
 * IWatchlistSubscriptionSpecification, so calls compose, as in
 * OnlyActive().CreatedBy(7).CreatedAfter(start). The filters cover creator, creation time,
 * activity, watched item, field definitions and notification channels.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.Specifications
{
    using System;

    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Filters of watchlist subscriptions; each call narrows the query and returns the specification.
    /// </summary>
    public interface IWatchlistSubscriptionSpecification : ISpecification<IWatchlistSubscription, long>
    {
        IWatchlistSubscriptionSpecification CreatedBy(long creator);

        IWatchlistSubscriptionSpecification CreatedAfter(DateTime value);

        IWatchlistSubscriptionSpecification CreatedBefore(DateTime value);

        IWatchlistSubscriptionSpecification OnlyActive();

        IWatchlistSubscriptionSpecification OnlyNotActive();

        /// <summary>
        /// Takes identifier and type together, while the two methods after it each filter on one of
        /// them.
        /// </summary>
        IWatchlistSubscriptionSpecification SubscribedToWatch(string watchedItemIdentifier, string watchItemType);

        IWatchlistSubscriptionSpecification SubscribedToWatchItem(string watchItemIdentifier);

        IWatchlistSubscriptionSpecification SubscribedToWatchItemType(string watchItemType);

        IWatchlistSubscriptionSpecification WithFieldDefinitions(long[] fieldDefinitions);

        /// <summary>
        /// Takes one nullable flag per notification channel.
        /// </summary>
        IWatchlistSubscriptionSpecification WithOneOfNotificationOption(bool? isDashboardNotification, bool? isPopupNotification, bool? isEmailNotification, bool? isRecordOnlyNotification);
    }
}
