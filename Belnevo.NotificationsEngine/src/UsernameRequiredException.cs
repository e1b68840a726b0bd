/*
 * Signals a missing username with a fixed message, and gives the notification layer the fixed key
 * "TXT_WatchlistExceptions_text_19" with an empty parameter array.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when username is missing.
    /// </summary>
    [Serializable]
    public class UsernameRequiredException : DomainModelException {
        public UsernameRequiredException()
            : base("Username is required.") {
        }

        /// <summary>
        /// The [Serializable] pattern needs this constructor to rebuild the exception from
        /// serialized data; the class has no fields of its own, so passing info to the base is
        /// enough.
        /// </summary>
        protected UsernameRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_19"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // Returns a new empty array on each read, so no instance is shared between callers.
            get { return new object[0]; }
        }
    }
}
