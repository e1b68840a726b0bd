/*
 * Exposes marking notifications as read through a channel method. The request's owner,
 * notification list and IsRead flag go unchanged to the injected INotificationsManager, and each
 * notification it returns is mapped to a ChangeNotificationDto on the response.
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
    public class ChangeNotificationsManagerChannel : IChangeNotificationsManager
    {
        private readonly ILogger<ChangeNotificationsManagerChannel> logger;
        private readonly IMapper mapper;
        private readonly INotificationsManager notificationsManager;

        public ChangeNotificationsManagerChannel(ILogger<ChangeNotificationsManagerChannel> logger, IMapper mapper, INotificationsManager notificationsManager)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.notificationsManager = notificationsManager;
        }

        [ChannelMethod]
        public MarkNotificationsAsReadResponse MarkNotificationsAsRead(MarkNotificationsAsReadRequest request)
        {
            logger.Debug("Mark as read requested by {0}...", request.Owner);

            // MarkedNotifications starts as an empty list, so a null or empty result from the
            // manager is returned as an empty list rather than null.
            MarkNotificationsAsReadResponse response = new MarkNotificationsAsReadResponse()
            {
                MarkedNotifications = new List<ChangeNotificationDto>()
            };

            // The IsRead value is forwarded as given rather than fixed to true. The response lists
            // whatever notifications the manager returns, and their count is used only in the log.
            IList<IChangeNotification> markedNotifications = this.notificationsManager.MarkAsRead(request.Owner, request.Notifications, request.IsRead);

            int realCount = 0;
            if (markedNotifications != null && markedNotifications.Count > 0)
            {
                realCount = markedNotifications.Count;
                foreach (IChangeNotification fnotif in markedNotifications)
                {
                    response.MarkedNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Mark as read requested by {0} successfully completed...Marked {1} notifications.", request.Owner, realCount);

            return response;

        }
    }
}
