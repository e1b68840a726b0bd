/*
 * Signals missing watchlist subscription fields with a fixed message, and exposes the fixed
 * notification key "TXT_WatchlistExceptions_text_21" with an empty parameter array.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when watchlist subscription fields are missing.
    /// </summary>
    [Serializable]
    public class WatchlistSubscriptionFieldsRequiredException : DomainModelException {
        public WatchlistSubscriptionFieldsRequiredException()
            : base("Watchlist subscription fields are required.") {
        }

        /// <summary>
        /// Used when the exception is deserialized, as [Serializable] requires; with no fields
        /// declared here, the base alone restores the data.
        /// </summary>
        protected WatchlistSubscriptionFieldsRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_21"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The array is empty, so no values are passed along with the key.
            get { return new object[0]; }
        }
    }
}
