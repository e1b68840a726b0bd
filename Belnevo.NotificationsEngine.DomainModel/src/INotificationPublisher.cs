using Belnevo.NotificationsEngine.EntityModel;
using System;
using System.Collections.Generic;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// INotificationPublisher interface you must implement if you want to have the
    /// ability of publish notifications changes through notifications centralized component.
    /// </summary>
    public interface INotificationPublisher
    {
        /// <summary>
        /// Publishes the notification.
        /// </summary>
        /// <param name="authorId">The author id.</param>
        /// <param name="authorUsername">The author username.</param>
        /// <param name="authorFullName">The author full name.</param>
        /// <param name="changedItemIdentifier">Gets or sets the changed item identifier.</param>
        /// <param name="changedItemType">The item change type.</param>
        /// <param name="dateOfChange">The date of change.</param>
        /// <param name="changes">The changes.</param>
        /// <param name="emailFrom">The email from.</param>
        /// <param name="emailSubject">The email subject.</param>
        /// <param name="emailBody">The email body.</param>
        /// <param name="emailIsHtml">if set to <c>true</c> [email is HTML].</param>
        /// <param name="emailOpenTrackingUrl">The email open tracking URL.</param>
        /// <param name="maximumEmailSendAttempts">The maximum email send attempts.</param>
        /// <returns>
        /// A IList with IChangeNotification entities.
        /// </returns>
        IList<IChangeNotification> PublishNotification(long authorId, string authorUsername, string authorFullName,
            string changedItemIdentifier, string changedItemType, DateTime dateOfChange, List<FieldChange> changes, string emailFrom,
            string emailSubject, string emailBody, bool emailIsHtml, string emailOpenTrackingUrl, int? maximumEmailSendAttempts);
    }
}
