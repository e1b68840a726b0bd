/*
 * Carries the subscriptions that RetrieveWatchlistSubscriptions returns, as a list in a wrapped
 * WCF message body.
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
    public class RetrieveWatchlistSubscriptionsResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// The list starts empty, so an item nobody watches yields a response with zero
        /// subscriptions rather than null, and callers can iterate it without checking. The setter
        /// can still assign null.
        /// </summary>
        public RetrieveWatchlistSubscriptionsResponse()
        {
            this.WatchlistSubscriptions = new List<WatchlistSubscriptionDto>();
        }

        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "WatchlistSubscriptions")]
        public List<WatchlistSubscriptionDto> WatchlistSubscriptions { get; set; }

        #endregion
    }
}
