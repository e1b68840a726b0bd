namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on not found change notification.
    /// </summary>
    [Serializable]
    public class ChangeNotificationNotFoundException : DomainModelException {
        private readonly long notificationId;

        /// <summary>
        /// Constructor for Change notification not found.
        /// </summary>
        /// <param name="notificationId"> The specified notification Id.</param>
        public ChangeNotificationNotFoundException(long notificationId)
            : base(string.Format("Change notification {0} not found.", notificationId)) {
            this.notificationId = notificationId;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="serializationInfo">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected ChangeNotificationNotFoundException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context) {
            // The entry name must stay in step with the one written in GetObjectData, including
            // across versions that deserialize each other's data.
            this.notificationId = (long)serializationInfo.GetValue("RequestedNotificationId", typeof(long));
        }

        /// <summary>
        /// Gets requested notification Id.
        /// </summary>
        public long RequestedNotificationId {
            get { return this.notificationId; }
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_2"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The one parameter fills the single placeholder of the localised text under this key.
            get { return new object[1] { this.notificationId }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // The base call runs first so the inherited exception state is kept along with this
            // Id.
            info.AddValue("RequestedNotificationId", this.RequestedNotificationId);
        }
    }
}
