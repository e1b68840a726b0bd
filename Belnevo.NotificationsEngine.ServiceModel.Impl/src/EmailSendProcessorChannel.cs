/*
 * Records the outcome of an e-mail message: failure with an error text, successful sending, or
 * successful reading. Each method forwards the identifying value from its request to the injected
 * IEmailMessagesProcessor. When the processor returns the affected IEmailMessage, it is mapped to
 * an EmailMessageDto on the response. Unlike the list-returning channels, these responses carry a
 * single message, which stays unset when the processor returns null.
 */
namespace Belnevo.NotificationsEngine.ServiceModel.Impl
{
    using Belnevo.NotificationsEngine.DomainModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.Infrastructure.Diagnostics.Logging;
    using AutoMapper;
    using update.Web.Base.Contracts.Channels;

    [Channel]
    public class EmailSendProcessorChannel : IEmailSendProcessor
    {
        private readonly ILogger<EmailSendProcessorChannel> logger;
        private readonly IMapper mapper;
        private readonly IEmailMessagesProcessor emailMessagesProcessor;

        public EmailSendProcessorChannel(ILogger<EmailSendProcessorChannel> logger, IMapper mapper, IEmailMessagesProcessor emailMessagesProcessor)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.emailMessagesProcessor = emailMessagesProcessor;
        }

        [ChannelMethod]
        public ConfirmEmailMessageAsFailedToSendResponse ConfirmEmailMessageAsFailedToSend(ConfirmEmailMessageAsFailedToSendRequest request)
        {
            logger.Debug("Confirm email message {0} as failed to send requested...", request.FailedEmailMessageId);

            ConfirmEmailMessageAsFailedToSendResponse response = new ConfirmEmailMessageAsFailedToSendResponse();

            // The request's ErrorMessage is handed over together with the id, so the failure
            // reason reaches the processor; this channel keeps nothing itself.
            IEmailMessage foundEmailMessage = this.emailMessagesProcessor.ConfirmEmailMessageAsFailed(request.FailedEmailMessageId, request.ErrorMessage);
            if (foundEmailMessage != null)
            {
                response.FailedEmailMessage = mapper.Map<IEmailMessage, EmailMessageDto>(foundEmailMessage);
            }

            // This line is logged whether or not a message was found. A missing id shows up only
            // as an unset FailedEmailMessage on the response.
            logger.Debug("Confirm email message {0} as failed to send completed...", request.FailedEmailMessageId);

            return response;
        }

        [ChannelMethod]
        public ConfirmEmailMessageAsSuccessfullySentResponse ConfirmEmailMessageAsSuccessfullySent(ConfirmEmailMessageAsSuccessfullySentRequest request)
        {
            logger.Debug("Confirm email message {0} as successfully sent requested...", request.SentEmailMessageId);

            ConfirmEmailMessageAsSuccessfullySentResponse response = new ConfirmEmailMessageAsSuccessfullySentResponse();

            // Only the message id is passed to confirm a send; no error text goes with it.
            IEmailMessage foundEmailMessage = this.emailMessagesProcessor.ConfirmEmailMessageAsSuccessfullySent(request.SentEmailMessageId);
            if (foundEmailMessage != null)
            {
                response.SentEmailMessage = mapper.Map<IEmailMessage, EmailMessageDto>(foundEmailMessage);
            }

            logger.Debug("Confirm email message {0} as successfully sent completed...", request.SentEmailMessageId);

            return response;
        }

        [ChannelMethod]
        public ConfirmEmailMessageAsSuccessfullyReadResponse ConfirmEmailMessageAsSuccessfullyRead(ConfirmEmailMessageAsSuccessfullyReadRequest request)
        {
            logger.Debug("Confirm email message {0} as successfully read requested...", request.ReadEmailMessageHash);

            ConfirmEmailMessageAsSuccessfullyReadResponse response = new ConfirmEmailMessageAsSuccessfullyReadResponse();

            // The read confirmation identifies the message by ReadEmailMessageHash instead of an
            // id, and that hash is what both log lines record.
            IEmailMessage foundEmailMessage = this.emailMessagesProcessor.ConfirmEmailMessageAsSuccessfullyRead(request.ReadEmailMessageHash);
            if (foundEmailMessage != null)
            {
                response.ReadEmailMessage = mapper.Map<IEmailMessage, EmailMessageDto>(foundEmailMessage);
            }

            logger.Debug("Confirm email message {0} as successfully read completed...", request.ReadEmailMessageHash);

            return response;
        }

    }
}
