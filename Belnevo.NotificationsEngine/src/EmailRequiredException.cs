/*
 * Domain exception for a missing e-mail. It carries a fixed English message, a fixed notification
 * error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when e-mail is missing.
    /// </summary>
    [Serializable]
    public class EmailRequiredException : DomainModelException {
        public EmailRequiredException()
            : base("E-mail is required.") {
        }

        /// <summary>
        /// Serialization constructor required by [Serializable] so the exception can be rebuilt
        /// from SerializationInfo.
        /// </summary>
        protected EmailRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_8"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            get { return new object[0]; }
        }
    }
}
