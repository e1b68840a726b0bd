/*
 * Carries today's notifications as returned by RetrieveAllMyTodayNotifications, as a list in a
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
    public class RetrieveAllMyTodayNotificationsResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// The list starts empty, so a day with no notifications yields a response with zero items
        /// rather than null. The public setter can still replace the list with null.
        /// </summary>
        public RetrieveAllMyTodayNotificationsResponse()
        {
            this.AllMyTodayNotifications = new List<ChangeNotificationDto>();
        }
        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "AllMyTodayNotifications")]
        public List<ChangeNotificationDto> AllMyTodayNotifications { get; set; }

        #endregion
    }
}
