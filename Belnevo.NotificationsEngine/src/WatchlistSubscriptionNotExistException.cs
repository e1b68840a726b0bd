namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on not existing watchlist subscription to unsubscribe.
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionNotExistException : DomainModelException {
        private readonly long user;
        private readonly string itemToSubscribe;
        private readonly string watchItemType;

        /// <summary>
        /// Gets who has requested watchlist subscription.
        /// </summary>
        public long RequestedUser {
            get { return this.user; }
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
        /// Constructor for watchlist subscription not exist.
        /// </summary>
        /// <param name="user"> The specified user.</param>
        /// <param name="itemToSubscribe"> The specified document Id.</param>
        /// <param name="watchItemType"> The specified watch item type.</param>
        public WatchlistSubscriptionNotExistException(long user, string itemToSubscribe, string watchItemType)
            : base(string.Format("Watchlist subscription for user {0} and watch item {1} and type {2} not exists.", user, itemToSubscribe, watchItemType)) {
            this.user = user;
            this.itemToSubscribe = itemToSubscribe;
            this.watchItemType = watchItemType;
        }

        /// <summary>
        /// Constructor for watchlist subscription not exist.
        /// </summary>
        /// <param name="itemToSubscribe"> The specified document Id.</param>
        /// <param name="watchItemType"> The specified watch item type.</param>
        public WatchlistSubscriptionNotExistException(string itemToSubscribe, string watchItemType)
            : base(string.Format("Watchlist subscription for watch item {0} and type {1} not exists.", itemToSubscribe, watchItemType)) {
            this.itemToSubscribe = itemToSubscribe;
            this.watchItemType = watchItemType;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected WatchlistSubscriptionNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // RequestedUser is always written, even as 0, so this read succeeds for instances made
            // with either constructor.
            this.user = (long)info.GetValue("RequestedUser", typeof(long));
            this.itemToSubscribe = (string)info.GetValue("RequestedItemToSubscribe", typeof(string));
            this.watchItemType = (string)info.GetValue("RequestedWatchItemType", typeof(string));
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_25"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The user is left out of these parameters, so the localised text under this key has
            // only two placeholders: item and type. Both constructors produce the same parameters.
            get { return new object[] { this.itemToSubscribe, this.watchItemType }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // The user is written even when it was never set, so a round trip keeps its 0 value.
            info.AddValue("RequestedUser", RequestedUser);
            info.AddValue("RequestedItemToSubscribe", RequestedItemToSubscribe);
            info.AddValue("RequestedWatchItemType", RequestedWatchItemType);
        }
    }
}
