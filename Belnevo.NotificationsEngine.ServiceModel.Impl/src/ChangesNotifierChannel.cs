/*
 * Accepts a report that an item changed and hands it to the injected INotificationPublisher, which
 * returns the notifications it created. Those notifications are mapped to ChangeNotificationDto
 * and returned. Field-level changes arrive as FieldChangeDto and are mapped to FieldChange before
 * publishing. The author, item, date and e-mail settings go through unchanged.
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
    public class ChangesNotifierChannel : IChangesNotifier
    {
        private readonly ILogger<ChangesNotifierChannel> logger;
        private readonly IMapper mapper;
        private readonly INotificationPublisher notificationPublisher;

        public ChangesNotifierChannel(ILogger<ChangesNotifierChannel> logger, IMapper mapper, INotificationPublisher notificationPublisher)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.notificationPublisher = notificationPublisher;

        }

        [ChannelMethod]
        public NotifyAboutChangesResponse NotifyAboutChanges(NotifyAboutChangesRequest request)
        {
            logger.Debug("Notify changes about item {0} of type {1} requested by {2}...", request.ChangedItemIdentifier, request.ChangedItemType, request.ChangedById);

            NotifyAboutChangesResponse response = new NotifyAboutChangesResponse()
            {
                CreatedChangeNotifications = new List<ChangeNotificationDto>()
            };

            // The publisher always receives a list: when request.Changes is null or empty, it gets
            // this empty one. Each FieldChangeDto is mapped on its own, keeping the request's
            // order.
            List<FieldChange> changes = new List<FieldChange>();
            if (request.Changes != null && request.Changes.Count > 0)
            {
                request.Changes.ForEach(d => changes.Add(mapper.Map<FieldChangeDto, FieldChange>(d)));
            }

            // The e-mail sender, subject, body, HTML flag, open-tracking URL and maximum send
            // attempts are all forwarded here without any check or change in this channel.
            IList<IChangeNotification> createdNotifications = this.notificationPublisher.PublishNotification(request.ChangedById, request.ChangedByUsername, request.ChangedByFullName, request.ChangedItemIdentifier, request.ChangedItemType, request.DateOfChange, changes, request.EmailFrom, request.EmailSubject, request.EmailBody, request.EmailIsHtml, request.EmailOpenTrackingUrl, request.MaximumEmailSendAttempts);

            // The count only feeds the closing log line. With a null result, the response list
            // stays empty.
            int realCount = 0;
            if (createdNotifications != null && createdNotifications.Count > 0)
            {
                realCount = createdNotifications.Count;
                foreach (IChangeNotification fnotif in createdNotifications)
                {
                    response.CreatedChangeNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Notify changes about item {0} of type {1} requested by {2} successfully completed...Created {3} notifications.", request.ChangedItemIdentifier, request.ChangedItemType, request.ChangedById, realCount);

            return response;
        }
    }
}
