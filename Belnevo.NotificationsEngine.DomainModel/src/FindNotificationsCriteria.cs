using System;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// A class that holds all the criteria you can search change notifications.
    /// </summary>
    public class FindNotificationsCriteria
    {
        /// <summary>
        /// Gets or sets the inbox owner.
        /// </summary>
        /// <value>
        /// The inbox owner.
        /// </value>
        public long InboxOwner { get; set; }
        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>
        /// The author.
        /// </value>
        public int? Author { get; set; }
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
        /// Gets or sets the changed fields.
        /// </summary>
        /// <value>
        /// The changed fields.
        /// </value>
        public long[] ChangedFields { get; set; }
        /// <summary>
        /// Gets or sets from the date of change.
        /// </summary>
        /// <value>
        /// From the date of change.
        /// </value>
        public DateTime? FromDateOfChange { get; set; }
        /// <summary>
        /// Gets or sets to the date of change.
        /// </summary>
        /// <value>
        /// To the date of change.
        /// </value>
        public DateTime? ToDateOfChange { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is read.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read; otherwise, <c>false</c>.
        /// </value>
        public bool? IsRead { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dashboard notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dashboard notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsDashboardNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is pop up notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pop up notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsPopupNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is email notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is email notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsEmailNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is record only notification.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is record only notification; otherwise, <c>false</c>.
        /// </value>
        public bool? IsRecordOnlyNotification { get; set; }
    }
}
