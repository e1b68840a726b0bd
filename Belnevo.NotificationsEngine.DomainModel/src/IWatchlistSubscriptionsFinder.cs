using System.Collections.Generic;
using Belnevo.NotificationsEngine.EntityModel;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// IWatchlistSubscriptionsFinder interface you must implement if you want to have the
    /// ability of find subscriptions.
    /// </summary>
    public interface IWatchlistSubscriptionsFinder
    {
        /// <summary>
        /// Gets the item related subscriptions.
        /// </summary>
        /// <param name="itemToSubscribe">The item to subscribe.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <returns>
        /// A IList with IWatchlistSubscription entities.
        /// </returns>
        IList<IWatchlistSubscription> GetItemRelatedSubscriptions(string itemToSubscribe, string watchItemType);

        /// <summary>
        /// Finds all the watchlist subscriptions given a criteria.
        /// </summary>
        /// <param name="criteria">The find criteria.</param>
        /// <returns>
        /// A IList with IWatchlistSubscription entities.
        /// </returns>
        IList<IWatchlistSubscription> FindWatchlistSubscriptions(FindWatchlistSubscriptionsCriteria criteria);
    }
}
