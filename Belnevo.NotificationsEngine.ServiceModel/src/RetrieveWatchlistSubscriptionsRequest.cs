/*
 * Names the watched item whose subscriptions RetrieveWatchlistSubscriptions should return, by an
 * identifier string and a type string.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace +
        ServiceModelConstants.MessagesNamespace)]
    public class RetrieveWatchlistSubscriptionsRequest
    {
        #region Public Properties

        /// <summary>
        /// Both are free-form strings that this class does not check. Their format is whatever
        /// caller and service agree on, and either one may be null.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
        ServiceModelConstants.MessagesNamespace, Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "WatchItemType")]
        public string WatchItemType { get; set; }

        #endregion
    }
}
