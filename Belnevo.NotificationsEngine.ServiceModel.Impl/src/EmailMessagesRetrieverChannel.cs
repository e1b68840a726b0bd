/*
 * Lists the e-mail messages that the injected IEmailMessagesFinder reports as ready to send,
 * mapping each IEmailMessage to an EmailMessageDto for the caller. The operation takes no request,
 * so all selection is done by the finder.
 */
namespace Belnevo.NotificationsEngine.ServiceModel.Impl
{
    using Belnevo.NotificationsEngine.DomainModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.Infrastructure.Diagnostics.Logging;
    using AutoMapper;
    using update.Web.Base.Contracts.Channels;
    using System.Collections.Generic;

    [Channel]
    public class EmailMessagesRetrieverChannel : IEmailMessagesRetriever
    {
        private readonly ILogger<EmailMessagesRetrieverChannel> logger;
        private readonly IMapper mapper;
        private readonly IEmailMessagesFinder emailMessagesFinder;

        public EmailMessagesRetrieverChannel(ILogger<EmailMessagesRetrieverChannel> logger, IMapper mapper, IEmailMessagesFinder emailMessagesFinder)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.emailMessagesFinder = emailMessagesFinder;
        }

        [ChannelMethod]
        public RetrieveEmailMessagesToSendResponse RetrieveEmailMessagesToSend()
        {
            logger.Debug("Retrieving email messages to send requested...");

            // The list is created before the query, so a null or empty finder result is returned
            // as an empty list, never null.
            RetrieveEmailMessagesToSendResponse response = new RetrieveEmailMessagesToSendResponse()
            {
                EmailMessagesToSend = new List<EmailMessageDto>()
            };

            int realCount = 0;
            IList<IEmailMessage> foundEmailMessages = emailMessagesFinder.GetEmailMessagesReadyToSend();
            if (foundEmailMessages != null && foundEmailMessages.Count > 0)
            {
                realCount = foundEmailMessages.Count;
                // Messages are mapped one at a time in the finder's order; realCount is used only
                // in the closing log message.
                foreach (IEmailMessage dbEmail in foundEmailMessages)
                {
                    response.EmailMessagesToSend.Add(this.mapper.Map<IEmailMessage, EmailMessageDto>(dbEmail));
                }
            }

            logger.Debug("Retrieving email messages to send successfully completed...Found {0} email messages.", realCount);

            return response;
        }
    }
}
