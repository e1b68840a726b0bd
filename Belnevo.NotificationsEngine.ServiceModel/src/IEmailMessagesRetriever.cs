/*
 * Declares a WCF contract with one parameterless operation that returns the e-mail messages
 * waiting to be sent.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System.Net.Security;
    using System.ServiceModel;

    [ServiceContract(Namespace = ServiceModelConstants.BaseNamespace +
                                 ServiceModelConstants.NotificationsManagementNamespace,
        Name = "EmailMessagesRetriever",
        ProtectionLevel = ProtectionLevel.None,
        SessionMode = SessionMode.Allowed)]
    public interface IEmailMessagesRetriever
    {
        /// <summary>
        /// IsOneWay = false keeps request-reply, which the operation needs to hand back the message
        /// list in RetrieveEmailMessagesToSendResponse.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        RetrieveEmailMessagesToSendResponse RetrieveEmailMessagesToSend();
    }
}
