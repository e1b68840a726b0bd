namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on not found email message by hash string.
    /// </summary>
    [Serializable]
    public class EmailMessageNotFoundByHashException : DomainModelException {
        /// <summary>
        /// The hash string is kept exactly as the caller gave it; nothing here checks or normalises
        /// it.
        /// </summary>
        private readonly string emailMessageHash;

        /// <summary>
        /// Constructor for email message not found by hash.
        /// </summary>
        /// <param name="emailMessageHash"> The specified email message hash string.</param>
        public EmailMessageNotFoundByHashException(string emailMessageHash)
            : base(string.Format("Email message with hash {0} not found.", emailMessageHash)) {
                this.emailMessageHash = emailMessageHash;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected EmailMessageNotFoundByHashException(SerializationInfo info, StreamingContext context)
            : base(info, context) {

            // A null hash written by GetObjectData comes back as null, because the cast to string
            // lets null through.
            this.emailMessageHash = (string)info.GetValue("RequestedEmailMessageHash", typeof(string));
        }

        /// <summary>
        /// Gets requested email message hash.
        /// </summary>
        public string RequestedEmailMessageHash {
            get { return this.emailMessageHash; }
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_7"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The hash is passed as it was given, so a null or empty hash reaches the localised
            // text unchanged.
            get { return new object[1] { this.emailMessageHash }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("RequestedEmailMessageHash", this.RequestedEmailMessageHash);
        }
    }
}
