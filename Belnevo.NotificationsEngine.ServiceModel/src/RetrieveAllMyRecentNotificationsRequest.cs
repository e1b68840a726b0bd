/*
 * Carries the input of RetrieveAllMyRecentNotifications: the numeric id of the inbox owner and how
 * many days back to look.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(
        IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.MessagesNamespace)]
    public class RetrieveAllMyRecentNotificationsRequest
    {
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.MessagesNamespace, Name = "InboxOwner")]
        public long InboxOwner { get; set; }
        /// <summary>
        /// The window is a whole number of days. This class enforces no range on it, so 0 or a
        /// negative value reaches the service as given.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.MessagesNamespace, Name = "PeriodInDays")]
        public int PeriodInDays { get; set; }
    }
}
