/*
 * Returns the state of a subscription after UpdateWatchlistItem, as a single
 * WatchlistSubscriptionDto in a wrapped WCF message body.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace +
                           ServiceModelConstants.MessagesNamespace)]
    public class UpdateWatchlistItemResponse
    {
        #region Public Properties

        /// <summary>
        /// Unlike the list-returning responses, no constructor sets this member, so it stays null
        /// unless the service assigns it.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "UpdatedWatchlistSubscriptionDetails")]
        public WatchlistSubscriptionDto UpdatedWatchlistSubscriptionDetails { get; set; }

        #endregion
    }
}
