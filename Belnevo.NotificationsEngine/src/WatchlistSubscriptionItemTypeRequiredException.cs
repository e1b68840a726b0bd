/*
 * Signals a missing watchlist subscription item type by a fixed message, and exposes the fixed
 * notification key "TXT_WatchlistExceptions_text_23" with an empty parameter array.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when watchlist subscription item type is missing.
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionItemTypeRequiredException : DomainModelException {
        public WatchlistSubscriptionItemTypeRequiredException()
            : base("Watchlist subscription item type is required.") {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization, as the [Serializable] pattern expects;
        /// the class declares no fields, so the base restores everything there is.
        /// </summary>
        protected WatchlistSubscriptionItemTypeRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_23"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The array is always empty, so the key carries no values.
            get { return new object[0]; }
        }
    }
}
