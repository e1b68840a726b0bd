namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on watchlist subscription not active. 
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionNotActiveException : DomainModelException {
        private readonly string itemToSubscribe;
        private readonly string watchItemType;

        /// <summary>
        /// Gets item to subscribe.
        /// </summary>
        public string RequestedItemToSubscribe {
            get { return this.itemToSubscribe; }
        }

        /// <summary>
        /// Gets watch item type.
        /// </summary>
        public string RequestedWatchItemType {
            get { return this.watchItemType; }
        }

        /// <summary>
        /// Constructor for watchlist subscription not active.
        /// </summary>
        /// <param name="itemId"> The specified document Id.</param>
        /// <param name="watchItemType"> The specified watch item type.</param>
        public WatchlistSubscriptionNotActiveException(string itemId, string watchItemType)
            : base(string.Format("Watchlist subscription for watch item {0} and type {1} not active.", itemId, watchItemType)) {
                // The itemId parameter is stored under the name itemToSubscribe and serialized
                // under RequestedItemToSubscribe.
                this.itemToSubscribe = itemId;
                this.watchItemType = watchItemType;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected WatchlistSubscriptionNotActiveException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // Null strings written by GetObjectData are read back as null, so either property may
            // be null after a round trip.
            this.itemToSubscribe = (string)info.GetValue("RequestedItemToSubscribe", typeof(string));
            this.watchItemType = (string)info.GetValue("RequestedWatchItemType", typeof(string));
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_24"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The order is fixed as item first, then type, to match the placeholder positions of
            // the localised text.
            get { return new object[] { this.itemToSubscribe, this.watchItemType }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // Both values are written after the base state. The names must match the ones the
            // serialization constructor reads.
            info.AddValue("RequestedItemToSubscribe", RequestedItemToSubscribe);
            info.AddValue("RequestedWatchItemType", RequestedWatchItemType);
        }
    }
}
