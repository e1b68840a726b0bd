/*
 * Declares a WCF service contract for reading the notifications held for an inbox owner. One
 * operation fetches all of them, one a recent window, one today's, and one searches them; each
 * takes a single request object and returns a single response object.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    /// <summary>
    /// ProtectionLevel.None means WCF neither signs nor encrypts these messages.
    /// SessionMode.Allowed leaves it to the binding whether a session is used.
    /// </summary>
    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.NotificationsManagementNamespace,
        Name = "ChangeNotificationsInbox",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IChangeNotificationsInbox
    {
        [OperationContract]
        RetrieveAllMyNotificationsResponse RetrieveAllMyNotifications(RetrieveAllMyNotificationsRequest request);
        [OperationContract]
        RetrieveAllMyRecentNotificationsResponse RetrieveAllMyRecentNotifications(RetrieveAllMyRecentNotificationsRequest request);

        [OperationContract]
        RetrieveAllMyTodayNotificationsResponse RetrieveAllMyTodayNotifications(RetrieveAllMyTodayNotificationsRequest request);

        [OperationContract]
        FindMyNotificationsResponse FindMyNotifications(FindMyNotificationsRequest request);
    }
}
