using System;
using System.Collections.Generic;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public interface IChangeNotification : IAggregateRoot<long>, IGenericEntity<long>
    {
        /// <summary>
        /// Gets or sets the notification ID.
        /// </summary>
        /// <value>The value.</value>
        long NotificationId { get; set; }


        /// <summary>
        /// Gets or sets the change date.
        /// </summary>
        /// <value>The value.</value>
        DateTime DateOfChange { get; set; }


        /// <summary>
        /// Gets or sets the author ID.
        /// </summary>
        long AuthorId { get; set; }


        /// <summary>
        /// Gets or sets the author loginname.
        /// </summary>
        string AuthorUsername { get; set; }


        /// <summary>
        /// Gets or sets the author full name.
        /// </summary>
        string AuthorFullName { get; set; }


        /// <summary>
        /// Gets or sets the watchlist item subscription.
        /// </summary>
        /// <value>The value.</value>
        IWatchlistSubscription NotificationSubscription { get; set; }


        /// <summary>
        /// Gets or sets the ChangedFields.
        /// </summary>
        /// <value>The value.</value>
        IList<IFieldChange> ChangedFields { get; set; }


        /// <summary>
        /// indicates if notification was read by subscriber
        /// </summary>
        bool IsRead { get; set; }

        /// <summary>
        /// E-mails generated for this notification; the same list is used to track retries, errors
        /// and open-tracking.
        /// </summary>
        IList<IEmailMessage> Emails { get; set; }
    }
}
