/*
 * Carries the only input of RetrieveAllMyNotifications, the numeric id of the inbox owner, as a
 * wrapped WCF message body.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(
        IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.MessagesNamespace)]
    public class RetrieveAllMyNotificationsRequest
    {
        /// <summary>
        /// This is a value type, so it cannot be null; an owner the caller never sets stays 0.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.MessagesNamespace, Name = "InboxOwner")]
        public long InboxOwner { get; set; }
    }
}
