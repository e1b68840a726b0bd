using System;
using System.Collections.Generic;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel.PocoEntities
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public class ChangeNotificationEntity : Entity, IChangeNotification
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeNotificationEntity()
        {
            // Both collections start empty rather than null, so callers can add field changes and
            // e-mails to a new notification without checking for null first.
            this.ChangedFields = new List<IFieldChange>();
            this.Emails = new List<IEmailMessage>();
        }

        /// <summary>
        /// Gets or sets the author Full name.
        /// </summary>
        /// <value>The author Full name.</value>
        public virtual string AuthorFullName { get; set; }

        /// <summary>
        /// Gets or sets the author Id.
        /// </summary>
        /// <value>The author Id.</value>
        public virtual long AuthorId { get; set; }

        /// <summary>
        /// Gets or sets the author UserName.
        /// </summary>
        /// <value>The author UserName.</value>
        public virtual string AuthorUsername { get; set; }

        /// <summary>
        /// Gets or sets the ChangedFields field.
        /// </summary>
        /// <value>The ChangedFields.</value>
        public virtual IList<IFieldChange> ChangedFields { get; set; }

        /// <summary>
        /// Gets or sets the date of change.
        /// </summary>
        /// <value>The value.</value>
        public virtual DateTime DateOfChange { get; set; }


        /// <summary>
        /// indicates if notification was read by subscriber
        /// </summary>
        public virtual bool IsRead { get; set; }

        /// <summary>
        /// Gets or sets the notification ID.
        /// </summary>
        /// <value>The value.</value>
        public virtual long NotificationId { get; set; }

        /// <summary>
        /// Gets or sets the watchlist item subscription.
        /// </summary>
        /// <value>The value.</value>
        public virtual IWatchlistSubscription NotificationSubscription { get; set; }

        /// <summary>
        /// Id and NotificationId share one stored value, so setting either one changes the other.
        /// </summary>
        public override long Id { get { return this.NotificationId; } protected set { this.NotificationId = value; } }

        /// <summary>
        /// Outgoing e-mails for this notification; each one points back here through its
        /// RelatedNotification.
        /// </summary>
        public virtual IList<IEmailMessage> Emails { get; set; }
    }
}
