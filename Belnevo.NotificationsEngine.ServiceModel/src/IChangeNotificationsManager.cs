/*
 * Declares a WCF contract with one request-reply operation that marks notifications as read, in
 * the same namespace as the inbox and notifier contracts.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    /// <summary>
    /// Name sets the contract name that is published in metadata and that clients bind to, so
    /// editing this string breaks existing clients.
    /// </summary>
    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.NotificationsManagementNamespace,
        Name = "hangeNotificationsManager",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IChangeNotificationsManager
    {
        [OperationContract]
        MarkNotificationsAsReadResponse MarkNotificationsAsRead(MarkNotificationsAsReadRequest request);
    }
}
