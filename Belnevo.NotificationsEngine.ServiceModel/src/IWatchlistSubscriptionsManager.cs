/*
 * Declares the WCF contract for changing watchlist subscriptions: adding, deleting, activating,
 * deactivating and updating an item. It sits under the watchlist-subscriptions namespace, apart
 * from the notifications-management contracts.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.WatchlistSubscriptionsNamespace,
        Name = "WatchlistSubscriptionsManager",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IWatchlistSubscriptionsManager
    {
        [OperationContract(IsOneWay = false)]
        AddItemToWatchlistResponse AddItemToWatchlist(AddItemToWatchlistRequest request);

        [OperationContract(IsOneWay = false)]
        DeleteItemFromWatchlistResponse DeleteItemFromWatchlist(DeleteItemFromWatchlistRequest request);

        [OperationContract(IsOneWay = false)]
        ActivateWatchlistItemResponse ActivateWatchlistItem(ActivateWatchlistItemRequest request);

        [OperationContract(IsOneWay = false)]
        DeactivateWatchlistItemResponse DeactivateWatchlistItem(DeactivateWatchlistItemRequest request);

        /// <summary>
        /// IsOneWay is not set here, unlike on the four operations above, but its default is also
        /// false, so all five operations are request-reply.
        /// </summary>
        [OperationContract]
        UpdateWatchlistItemResponse UpdateWatchlistItem(UpdateWatchlistItemRequest request);
    }
}
