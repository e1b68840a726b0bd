using Belnevo.NotificationsEngine.EntityModel;
using System.Collections.Generic;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// IEmailMessagesFinder interface you must implement if you want to have the
    /// ability to read email messages from a persistent medium.
    /// </summary>
    public interface IEmailMessagesFinder
    {
        /// <summary>
        /// Gets the email messages waiting to be sent.
        /// </summary>
        /// <returns>
        /// A IList with IEmailMessage entities.
        /// </returns>
        IList<IEmailMessage> GetEmailMessagesReadyToSend();
    }
}
