using System.Collections.Generic;
using Belnevo.NotificationsEngine.EntityModel;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// INotificationsManager interface you must implement if you want to have the
    /// ability read/mark as read Change Notifications.
    /// </summary>
    public interface INotificationsManager
    {
        /// <summary>
        /// Marks as read or unread the notifications passed as parameter.
        /// </summary>
        /// <param name="owner">The notification owner.</param>
        /// <param name="notifications">The notifications.</param>
        /// <param name="isRead">if set to <c>true</c> then mark them as read, otherwise mark the notification as unread.</param>
        /// <returns>
        /// A Change Notification entity instance.
        /// </returns>
        IList<IChangeNotification> MarkAsRead(long owner, List<long> notifications, bool isRead);
    }
}
