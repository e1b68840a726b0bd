using System;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel.PocoEntities
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public class EmailMessageEntity : Entity, IEmailMessage
    {
        /// <summary>
        /// Gets or sets the email body.
        /// </summary>
        /// <value>The value.</value>
        public virtual string Body { get; set; }

        /// <summary>
        /// Counts send attempts for this message and is compared with MaximumAttempts to decide
        /// whether another retry is allowed.
        /// </summary>
        public virtual int CurrentAttempt { get; set; }

        /// <summary>
        /// Backing value for Id.
        /// </summary>
        public virtual long EmailMessageId { get; set; }

        /// <summary>
        /// Holds the error text from the last failed send attempt.
        /// </summary>
        public virtual string ErrorMessage { get; set; }

        public virtual string From { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HTML.
        /// </summary>
        /// <value><c>true</c> if this instance is HTML; otherwise, <c>false</c>.</value>
        public virtual bool IsHtml { get; set; }

        /// <summary>
        /// Upper limit for CurrentAttempt.
        /// </summary>
        public virtual int MaximumAttempts { get; set; }

        /// <summary>
        /// Back-reference to the owning notification; it should agree with that notification's
        /// Emails list.
        /// </summary>
        public virtual IChangeNotification RelatedNotification { get; set; }

        /// <summary>
        /// Null until the message has been sent.
        /// </summary>
        public virtual DateTime? SentTime { get; set; }

        /// <summary>
        /// Gets or sets the email subject.
        /// </summary>
        /// <value>The value.</value>
        public virtual string Subject { get; set; }

        /// <summary>
        /// Gets or sets the email to.
        /// </summary>
        /// <value>The value.</value>
        public virtual string EmailTo { get; set; }


        /// <summary>
        /// Gets or sets the EmailOpen tracking url.
        /// </summary>
        public virtual string EmailOpenTrackingUrl { get; set; }

        /// <summary>
        /// Gets or sets the EmailMessageHash.
        /// </summary>
        public virtual string EmailMessageHash { get; set; }

        /// <summary>
        /// Id and EmailMessageId share one stored value.
        /// </summary>
        public override long Id { get { return this.EmailMessageId; } protected set { this.EmailMessageId = value; } }
    }
}
