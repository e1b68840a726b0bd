/*
 * Carries the notifications that RetrieveAllMyNotifications returns, as a list in a wrapped WCF
 * message body.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace +
                           ServiceModelConstants.MessagesNamespace)]
    public class RetrieveAllMyNotificationsResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// The list starts empty, so a service with nothing to report can return the response
        /// unchanged and callers can iterate it without a null check. The public setter can still
        /// replace the list with null.
        /// </summary>
        public RetrieveAllMyNotificationsResponse()
        {
            this.AllMyNotifications = new List<ChangeNotificationDto>();
        }

        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "AllMyNotifications")]
        public List<ChangeNotificationDto> AllMyNotifications { get; set; }

        #endregion
    }
}
