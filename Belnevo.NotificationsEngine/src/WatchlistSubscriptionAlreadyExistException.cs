namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on watchlist subscription that already exists.
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionAlreadyExistException : DomainModelException {
        /// <summary>
        /// The creator is a numeric Id while the item and the type are strings, unlike the
        /// user-less exceptions beside this one.
        /// </summary>
        private readonly long creator;
        private readonly string itemToSubscribe;
        private readonly string watchItemType;

        /// <summary>
        /// Gets who has requested watchlist subscription.
        /// </summary>
        public long RequestedCreator {
            get { return this.creator; }
        }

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
        /// Constructor for watchlist subscription that already exists.
        /// </summary>
        /// <param name="creator"> The specified creator.</param>
        /// <param name="itemToSubscribe"> The specified document Id.</param>
        /// <param name="watchItemType"> The specified watch item type.</param>
        public WatchlistSubscriptionAlreadyExistException(long creator, string itemToSubscribe, string watchItemType)
            : base(string.Format("Watchlist subscription for creator {0} and watch item {1} and type {2} already exists.",
                                 creator, itemToSubscribe, watchItemType)) {
            this.creator = creator;
            this.itemToSubscribe = itemToSubscribe;
            this.watchItemType = watchItemType;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected WatchlistSubscriptionAlreadyExistException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // All three entry names must be present, because GetValue throws when a name is
            // missing from the serialized data.
            this.creator = (long)info.GetValue("RequestedCreator", typeof(long));
            this.itemToSubscribe = (string)info.GetValue("RequestedItemToSubscribe", typeof(string));
            this.watchItemType = (string)info.GetValue("RequestedWatchItemType", typeof(string));
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_20"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The creator Id is passed as the first parameter, so the localised text under this
            // key has three placeholders: creator, item, type.
            get { return new object[] { this.creator, this.itemToSubscribe, this.watchItemType }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // The order of AddValue calls does not matter, but every name here must match the
            // serialization constructor exactly.
            info.AddValue("RequestedCreator", this.RequestedCreator);
            info.AddValue("RequestedItemToSubscribe", this.RequestedItemToSubscribe);
            info.AddValue("RequestedWatchItemType", this.RequestedWatchItemType);
        }
    }
}
