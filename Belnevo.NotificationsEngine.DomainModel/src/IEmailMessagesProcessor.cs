using Belnevo.NotificationsEngine.EntityModel;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// IEmailMessagesProcessor interface you must implement if you want to have the
    /// ability of process email messages state changes.
    /// </summary>
    public interface IEmailMessagesProcessor
    {
        /// <summary>
        /// Confirm the email message as successfully sent.
        /// </summary>
        /// <param name="emailMessageId">The email message id.</param>
        /// <returns>
        /// A Email Message entity instance.
        /// </returns>
        IEmailMessage ConfirmEmailMessageAsSuccessfullySent(long emailMessageId);

        /// <summary>
        /// Confirm the email message as failed.
        /// </summary>
        /// <param name="emailMessageId">The email message id.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>
        /// A Email Message entity instance.
        /// </returns>
        IEmailMessage ConfirmEmailMessageAsFailed(long emailMessageId, string errorMessage);

        /// <summary>
        /// Confirm the email message as successfully read.
        /// </summary>
        /// <param name="readEmailMessageHash">The read email message hash.</param>
        /// <returns>
        /// A Email Message entity instance.
        /// </returns>
        IEmailMessage ConfirmEmailMessageAsSuccessfullyRead(string readEmailMessageHash);
    }
}
