/*
 * Domain exception raised when no notification area is given. It carries a fixed English message,
 * a fixed notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when at least one notification area is missing.
    /// </summary>
    [Serializable]
    public class AtLeastOneNotificationAreaRequiredException : DomainModelException {
        public AtLeastOneNotificationAreaRequiredException()
            : base("At least one notification area is required.") {
        }

        /// <summary>
        /// Serialization constructor required by [Serializable] so the exception can be rebuilt
        /// from SerializationInfo.
        /// </summary>
        protected AtLeastOneNotificationAreaRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_0"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            get { return new object[0]; }
        }
    }
}
