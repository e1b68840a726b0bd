/*
 * Signals a missing watchlist subscription item by a fixed message, and exposes the fixed
 * notification key "TXT_WatchlistExceptions_text_22" with an empty parameter array.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when watchlist subscription item is missing.
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionItemRequiredException : DomainModelException {
        public WatchlistSubscriptionItemRequiredException()
            : base("Watchlist subscription item is required.") {
        }

        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt from a SerializationInfo; the
        /// class adds no fields, so the base constructor does all the work.
        /// </summary>
        protected WatchlistSubscriptionItemRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_22"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The array is new on each read and always empty.
            get { return new object[0]; }
        }
    }
}
