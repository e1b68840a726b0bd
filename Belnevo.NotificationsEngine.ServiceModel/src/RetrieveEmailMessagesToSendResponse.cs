/*
 * Carries the e-mail messages waiting to be sent, which IEmailMessagesRetriever returns, as a list
 * in a wrapped WCF message body.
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
    public class RetrieveEmailMessagesToSendResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// The list starts empty, so when nothing is queued the service can return the response
        /// unchanged and callers can loop over it without a null check.
        /// </summary>
        public RetrieveEmailMessagesToSendResponse()
        {
            this.EmailMessagesToSend = new List<EmailMessageDto>();
        }
        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "EmailMessagesToSend")]
        public List<EmailMessageDto> EmailMessagesToSend { get; set; }

        #endregion
    }
}
