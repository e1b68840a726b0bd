/*
 * Declares the WCF contract through which changes are reported to the engine, as one operation.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.NotificationsManagementNamespace,
        Name = "ChangesNotifier",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IChangesNotifier
    {
        /// <summary>
        /// This is request-reply by default, so the caller waits until it gets a response or a
        /// fault.
        /// </summary>
        [OperationContract]
        NotifyAboutChangesResponse NotifyAboutChanges(NotifyAboutChangesRequest request);
    }
}
