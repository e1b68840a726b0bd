/*
 * Domain exception for a missing field definition name. It carries a fixed English message, a
 * fixed notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when field definition name is missing.
    /// </summary>
    [Serializable]
    public class FieldDefinitionNameRequiredException : DomainModelException {
        public FieldDefinitionNameRequiredException()
            : base("Field definition name is required.") {
        }

        protected FieldDefinitionNameRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_11"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // A new empty array on each call, so the key is shown without format arguments.
            get { return new object[0]; }
        }
    }
}
