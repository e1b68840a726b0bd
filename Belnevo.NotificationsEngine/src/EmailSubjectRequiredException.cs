/*
 * Domain exception for a missing e-mail subject. It carries a fixed English message, a fixed
 * notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when e-mail subject is missing.
    /// </summary>
    [Serializable]
    public class EmailSubjectRequiredException : DomainModelException {
        public EmailSubjectRequiredException()
            : base("E-mail subject is required.") {
        }

        protected EmailSubjectRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_9"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // A new empty array on each call, so the key is shown without format arguments.
            get { return new object[0]; }
        }
    }
}
