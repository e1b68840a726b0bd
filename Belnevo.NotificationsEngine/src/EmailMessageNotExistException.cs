namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on not existing email message.
    /// </summary>
    [Serializable]
    public class EmailMessageNotExistException : DomainModelException {
        private readonly long emailMessageId;

        /// <summary>
        /// Constructor for email message not exist.
        /// </summary>
        /// <param name="emailMessageId"> The specified email message Id.</param>
        public EmailMessageNotExistException(long emailMessageId)
            : base(string.Format("Email message {0} not found.", emailMessageId)) {
                this.emailMessageId = emailMessageId;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected EmailMessageNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context) {

            // The key has to match the one GetObjectData writes, or rebuilding the exception fails
            // for a missing entry.
            this.emailMessageId = (long)info.GetValue("RequestedEmailMessageId", typeof(long));
        }

        /// <summary>
        /// Gets requested email message Id.
        /// </summary>
        public long RequestedEmailMessageId {
            get { return this.emailMessageId; }
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_6"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The Id is boxed as a long, and the formatting of the localised text decides how it
            // is shown.
            get { return new object[1] { this.emailMessageId }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // This runs after the base call so the inherited exception data is saved together with
            // the Id.
            info.AddValue("RequestedEmailMessageId", this.RequestedEmailMessageId);
        }
    }
}
