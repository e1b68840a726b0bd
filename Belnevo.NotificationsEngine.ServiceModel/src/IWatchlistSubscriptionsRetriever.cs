/*
 * Declares the read side for watchlist subscriptions: one operation fetches the subscriptions for
 * a given watched item and type, and the other searches them.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.WatchlistSubscriptionsNamespace,
        Name = "WatchlistSubscriptionsRetriever",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IWatchlistSubscriptionsRetriever
    {
        /// <summary>
        /// The request names the item by an identifier string and a type string. The response
        /// starts out holding an empty list, not null.
        /// </summary>
        [OperationContract]
        RetrieveWatchlistSubscriptionsResponse RetrieveWatchlistSubscriptions(RetrieveWatchlistSubscriptionsRequest request);

        [OperationContract]
        FindWatchlistSubscriptionsResponse FindWatchlistSubscriptions(FindWatchlistSubscriptionsRequest request);
    }
}
