using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// Represents an CLR object with only property setters and getters.
    /// </summary>
    public interface IEmailMessage : IGenericEntity<long>
    {
        /// <summary>
        /// The key that the entity's Id maps to.
        /// </summary>
        long EmailMessageId { get; set; }

        /// <summary>
        /// Hash stored with the message.
        /// </summary>
        string EmailMessageHash { get; set; }

        /// <summary>
        /// Gets or sets the email from.
        /// </summary>
        /// <value>The value.</value>
        string From { get; set; }

        /// <summary>
        /// Gets or sets the email to.
        /// </summary>
        /// <value>The value.</value>
        string EmailTo { get; set; }

        /// <summary>
        /// Gets or sets the email subject.
        /// </summary>
        /// <value>The value.</value>
        string Subject { get; set; }

        /// <summary>
        /// Gets or sets the email body.
        /// </summary>
        /// <value>The value.</value>
        string Body { get; set; }

        /// <summary>
        /// URL embedded in the message to track whether it was opened.
        /// </summary>
        string EmailOpenTrackingUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HTML.
        /// </summary>
        /// <value><c>true</c> if this instance is HTML; otherwise, <c>false</c>.</value>
        bool IsHtml { get; set; }

        /// <summary>
        /// Null means the message has not been sent yet.
        /// </summary>
        System.DateTime? SentTime { get; set; }

        /// <summary>
        /// Error text from the most recent failed send attempt.
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Number of send attempts made so far; it is read against MaximumAttempts.
        /// </summary>
        int CurrentAttempt { get; set; }

        /// <summary>
        /// The maximum number of send attempts for this message.
        /// </summary>
        int MaximumAttempts { get; set; }

        /// <summary>
        /// The notification that owns this message.
        /// </summary>
        IChangeNotification RelatedNotification { get; set; }
    }
}
