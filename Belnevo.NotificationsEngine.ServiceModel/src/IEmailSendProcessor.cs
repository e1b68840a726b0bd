/*
 * Declares the WCF contract through which a sender reports what happened to an e-mail message: it
 * failed to send, it was sent, or it was read. Each outcome has its own request-reply operation,
 * so the caller learns whether its confirmation was accepted or faulted.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.NotificationsManagementNamespace,
        Name = "EmailSendProcessor",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IEmailSendProcessor
    {
        /// <summary>
        /// IsOneWay = false keeps a reply, even though the caller may need nothing from it beyond
        /// success.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        ConfirmEmailMessageAsFailedToSendResponse ConfirmEmailMessageAsFailedToSend(ConfirmEmailMessageAsFailedToSendRequest request);

        [OperationContract(IsOneWay = false)]
        ConfirmEmailMessageAsSuccessfullySentResponse ConfirmEmailMessageAsSuccessfullySent(ConfirmEmailMessageAsSuccessfullySentRequest request);

        [OperationContract(IsOneWay = false)]
        ConfirmEmailMessageAsSuccessfullyReadResponse ConfirmEmailMessageAsSuccessfullyRead(ConfirmEmailMessageAsSuccessfullyReadRequest request);
    }
}
