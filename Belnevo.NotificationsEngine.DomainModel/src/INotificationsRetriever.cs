using Belnevo.NotificationsEngine.EntityModel;
using System;
using System.Collections.Generic;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// INotificationsRetriever interface you must implement if you want to have the
    /// ability of search Change Notifications.
    /// </summary>
    public interface INotificationsRetriever
    {
        /// <summary>
        /// Retrieves all the notifications given some filters.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="onlyUnread">if set to <c>true</c> then retrieve just unread notifications only.</param>
        /// <param name="dateOfChangeFrom">Retrieve notifications changed after this date and time.</param>
        /// <returns>
        /// A IList with IChangeNotification entities.
        /// </returns>
        IList<IChangeNotification> RetrieveAllNotifications(long owner, bool onlyUnread, DateTime? dateOfChangeFrom);

        /// <summary>
        /// Finds all notifications given a criteria.
        /// </summary>
        /// <param name="criteria">The find criteria.</param>
        /// <returns>
        /// A IList with IChangeNotification entities.
        /// </returns>
        IList<IChangeNotification> FindNotifications(FindNotificationsCriteria criteria);

        /// <summary>
        /// Retrieves all notifications based on how far back in time they were changed.
        /// </summary>
        /// <param name="inboxOwner">The inbox owner.</param>
        /// <param name="periodInDays">The period in days.</param>
        /// <returns>
        /// A IList with IChangeNotification entities.
        /// </returns>
        IList<IChangeNotification> RetrieveAllMyRecentNotifications(long inboxOwner, int periodInDays);

        /// <summary>
        /// Retrieves all today notifications.
        /// </summary>
        /// <param name="inboxOwner">The inbox owner.</param>
        /// <returns>
        /// A IList with IChangeNotification entities.
        /// </returns>
        IList<IChangeNotification> RetrieveAllMyTodayNotifications(long inboxOwner);
    }
}
