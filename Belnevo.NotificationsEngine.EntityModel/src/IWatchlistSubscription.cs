using System;
using System.Collections.Generic;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public interface IWatchlistSubscription : IAggregateRoot<long>, IGenericEntity<long>
    {
        /// <summary>
        /// Gets or sets the unique identifier for the subscription entity.
        /// </summary>
        /// <value>The value.</value>
        long WatchlistSubscriptionId { get; set; }

        /// <summary>
        /// Gets or sets the subscribing user ID.
        /// </summary>
        /// <value>The value.</value>
        long CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the subscribing user unique user name.
        /// </summary>
        /// <value>The value.</value>
        string CreatedByUserName { get; set; }

        /// <summary>
        /// Gets or sets the subscribing user unique to full name.
        /// </summary>
        /// <value>The value.</value>
        string CreatedByFullName { get; set; }

        /// <summary>
        /// Gets or sets the subscribing user unique to email address.
        /// </summary>
        /// <value>The value.</value>
        string CreatedByEmail { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The value.</value>
        DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the notify on option.
        /// </summary>
        /// <value>The value.</value>
        NotifyOnOptionEnumeration NotifyOnOption { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the watchlist item.
        /// </summary>
        /// <value>The value.</value>
        string WatchedItemIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the unique type for the watchlist item.
        /// </summary>
        /// <value>The value.</value>
        string WatchedItemType { get; set; }

        /// <summary>
        /// Gets or sets whether the subscription is active, or not (for notifications).
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Show the notification on the dashboard.
        /// </summary>
        bool IsDashboardNotification { get; set; }
        /// <summary>
        /// Show the notification as a popup.
        /// </summary>
        bool IsPopupNotification { get; set; }
        /// <summary>
        /// Send the notification by e-mail, using CreatedByEmail as the address.
        /// </summary>
        bool IsEmailNotification { get; set; }
        /// <summary>
        /// The name says the notification is only recorded, but the shown code enforces nothing
        /// against the other three flags.
        /// </summary>
        bool IsRecordOnlyNotification { get; set; }

        /// <summary>
        /// Gets or sets the Fields to be watched.
        /// </summary>
        /// <value>The Field.</value>
        IList<IFieldDefinition> NotifyOnSpecificFields { get; set; }


        /// <summary>
        /// Gets or sets the children notifications.
        /// </summary>
        /// <value>The value.</value>
        IList<IChangeNotification> ChangeNotifications { get; set; }
    }
}
