/*
 * Domain exception for a missing field definition type. It carries a fixed English message, a
 * fixed notification error key and no message parameters.
 */
namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies when field definition type is missing.
    /// </summary>
    [Serializable]
    public class FieldDefinitionTypeRequiredException : DomainModelException {
        public FieldDefinitionTypeRequiredException()
            : base("Field definition type is required.") {
        }

        /// <summary>
        /// Serialization constructor required by [Serializable] so the exception can be rebuilt
        /// from SerializationInfo.
        /// </summary>
        protected FieldDefinitionTypeRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_12"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            get { return new object[0]; }
        }
    }
}
