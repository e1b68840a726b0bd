namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on change of notification was denied.
    /// </summary>
    [Serializable]
    public class ChangeNotificationAccessDeniedException : DomainModelException {
        /// <summary>
        /// Both fields are readonly and set only in the constructors, so the values travel
        /// unchanged through serialization.
        /// </summary>
        private readonly long notificationId;
        private readonly long userId;

        /// <summary>
        /// Constructor for Change notification access denied.
        /// </summary>
        /// <param name="notificationId"> The specified notification Id.</param>
        /// <param name="userId"> The specified notification creator Id.</param>
        public ChangeNotificationAccessDeniedException(long notificationId, long userId)
            : base(string.Format("Access denied to change notification {0} access denied for user {1}.", notificationId, userId)) {
            this.notificationId = notificationId;
            this.userId = userId;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="serializationInfo">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected ChangeNotificationAccessDeniedException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context) {
            // These entry names must match the ones GetObjectData writes, or deserialization
            // throws when an entry is missing.
            this.notificationId = (long)serializationInfo.GetValue("RequestedNotificationId", typeof(long));
            this.userId = (long)serializationInfo.GetValue("RequestedUserId", typeof(long));
        }

        /// <summary>
        /// Gets requested notification Id.
        /// </summary>
        public long RequestedNotificationId {
            get { return this.notificationId; }
        }

        /// <summary>
        /// Gets user Id who requested notification.
        /// </summary>
        public long RequestedUserId {
            get { return this.userId; }
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_1"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The order here sets the placeholder positions in the localised text: notification Id
            // first, then user Id.
            get { return new object[2] { this.notificationId, this.userId }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The base call comes first so the message and the other inherited state are saved
            // along with these two values.
            base.GetObjectData(info, context);

            info.AddValue("RequestedNotificationId", this.RequestedNotificationId);
            info.AddValue("RequestedUserId", this.RequestedUserId);
        }
    }
}
