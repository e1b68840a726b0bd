using System;
using System.Collections.Generic;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel.PocoEntities
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public class WatchlistSubscriptionEntity : Entity, IWatchlistSubscription
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WatchlistSubscriptionEntity()
        {
            // Both collections start empty rather than null, so a new subscription can have fields
            // and notifications added to it without a null check.
            this.NotifyOnSpecificFields = new List<IFieldDefinition>();
            this.ChangeNotifications = new List<IChangeNotification>();
        }

        /// <summary>
        /// Gets or sets the subscribing user ID.
        /// </summary>
        /// <value>The value.</value>
        public virtual long CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The value.</value>
        public virtual DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the notify on option.
        /// </summary>
        /// <value>The value.</value>
        public virtual NotifyOnOptionEnumeration NotifyOnOption { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the subscription entity.
        /// </summary>
        /// <value>The value.</value>
        public virtual long WatchlistSubscriptionId { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the watchlist item.
        /// </summary>
        /// <value>The value.</value>
        public virtual string WatchedItemIdentifier { get; set; }

        /// <summary>
        /// Gets or sets whether the subscription is active, or not (for notifications).
        /// </summary>
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Together with WatchedItemIdentifier, this identifies the watched record.
        /// </summary>
        public virtual string WatchedItemType { get; set; }
        /// <summary>
        /// The four flags below are independent of each other and each one enables a separate
        /// delivery channel, so any combination is allowed.
        /// </summary>
        public virtual bool IsDashboardNotification { get; set; }
        public virtual bool IsPopupNotification { get; set; }
        public virtual bool IsEmailNotification { get; set; }
        public virtual bool IsRecordOnlyNotification { get; set; }
        /// <summary>
        /// The subscriber's name and e-mail are stored on the subscription alongside CreatedBy.
        /// </summary>
        public virtual string CreatedByUserName { get; set; }
        public virtual string CreatedByFullName { get; set; }
        public virtual string CreatedByEmail { get; set; }

        /// <summary>
        /// Gets or sets the Fields to be watched.
        /// </summary>
        /// <value>The Field.</value>
        public virtual IList<IFieldDefinition> NotifyOnSpecificFields { get; set; }

        /// <summary>
        /// Gets or sets the children notifications.
        /// </summary>
        /// <value>The value.</value>
        public virtual IList<IChangeNotification> ChangeNotifications { get; set; }

        /// <summary>
        /// Id and WatchlistSubscriptionId share one stored value.
        /// </summary>
        public override long Id { get { return this.WatchlistSubscriptionId; } protected set { this.WatchlistSubscriptionId = value; } }
    }
}
