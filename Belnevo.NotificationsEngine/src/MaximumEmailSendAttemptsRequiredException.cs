/*
 * Domain exception raised when the maximum number of e-mail send attempts is missing. It carries a
 * fixed English message, a fixed notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when maximum e-mail send attempts are missing.
    /// </summary>
    [Serializable]
    public class MaximumEmailSendAttemptsRequiredException : DomainModelException {
        public MaximumEmailSendAttemptsRequiredException()
            : base("Maximum e-mail send attempts are required.") {
        }

        /// <summary>
        /// Serialization constructor required by [Serializable] so the exception can be rebuilt
        /// from SerializationInfo.
        /// </summary>
        protected MaximumEmailSendAttemptsRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_16"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            get { return new object[0]; }
        }
    }
}
