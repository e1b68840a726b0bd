using System;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// A class that holds all the criteria you can search watchlist subscriptions.
    /// </summary>
    public class FindWatchlistSubscriptionsCriteria
    {
        /// <summary>
        /// Gets or sets the inbox owner.
        /// </summary>
        /// <value>
        /// The inbox owner.
        /// </value>
        public int? InboxOwner { get; set; }
        /// <summary>
        /// Gets or sets from the creation date.
        /// </summary>
        /// <value>
        /// From the creation date.
        /// </value>
        public DateTime? FromCreationDate { get; set; }
        /// <summary>
        /// Gets or sets to the creation date.
        /// </summary>
        /// <value>
        /// To the creation date.
        /// </value>
        public DateTime? ToCreationDate { get; set; }
        /// <summary>
        /// Gets or sets the type of the watch item.
        /// </summary>
        /// <value>
        /// The type of the watch item.
        /// </value>
        public string WatchItemType { get; set; }
        /// <summary>
        /// Gets or sets the watch item identifier.
        /// </summary>
        /// <value>
        /// The watch item identifier.
        /// </value>
        public string WatchItemIdentifier { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool? IsActive { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dashboard notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dashboard notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsDashboardNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is email notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is email notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsEmailNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is pop up notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pop up notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsPopupNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is record only notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is record only notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsRecordOnlyNotification { get; set; }
        /// <summary>
        /// Gets or sets the field definitions.
        /// </summary>
        /// <value>
        /// The field definitions.
        /// </value>
        public long[] FieldDefinitions { get; set; }
    }
}
