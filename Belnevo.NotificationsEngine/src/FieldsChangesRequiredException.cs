/*
 * Domain exception for missing field changes. It carries a fixed English message, a fixed
 * notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when fields changes are missing.
    /// </summary>
    [Serializable]
    public class FieldsChangesRequiredException : DomainModelException {
        public FieldsChangesRequiredException()
            : base("Fields changes are required.") {
        }

        protected FieldsChangesRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_13"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // A new empty array on each call, so the key is shown without format arguments.
            get { return new object[0]; }
        }
    }
}
