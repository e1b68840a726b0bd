/*
 * Carries the recent notifications that RetrieveAllMyRecentNotifications returns, as a list in a
 * wrapped WCF message body.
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
    public class RetrieveAllMyRecentNotificationsResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// The list starts empty, so a response with no recent notifications holds zero items
        /// rather than null, and callers can iterate it directly. The setter can still assign null.
        /// </summary>
        public RetrieveAllMyRecentNotificationsResponse()
        {
            this.AllMyRecentNotifications = new List<ChangeNotificationDto>();
        }
        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "AllMyRecentNotifications")]
        public List<ChangeNotificationDto> AllMyRecentNotifications { get; set; }

        #endregion
    }
}
