/*
 * Exposes the inbox read operations as channel methods. Each method turns its request into
 * arguments for the injected INotificationsRetriever, maps every returned IChangeNotification to a
 * ChangeNotificationDto through AutoMapper, and wraps the DTOs in a response. All four methods
 * follow the same order: log the request, create a response whose list starts empty, query, copy,
 * then log the count. Because the list is created first, a null or empty result from the retriever
 * reaches the caller as an empty list, never as null. The class keeps no state beyond its three
 * injected dependencies, so the methods can be called in any order.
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
    public class ChangeNotificationsInboxChannel : IChangeNotificationsInbox
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; every channel method reads all three.
        /// </summary>
        private readonly ILogger<ChangeNotificationsInboxChannel> logger;
        private readonly IMapper mapper;
        private readonly INotificationsRetriever notificationsRetriever;

        public ChangeNotificationsInboxChannel(ILogger<ChangeNotificationsInboxChannel> logger, IMapper mapper, INotificationsRetriever notificationsRetriever)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.notificationsRetriever = notificationsRetriever;
        }

        [ChannelMethod]
        public FindMyNotificationsResponse FindMyNotifications(FindMyNotificationsRequest request)
        {
            logger.Debug("Finding notifications for user {0} requested...", request.InboxOwner);

            FindMyNotificationsResponse response = new FindMyNotificationsResponse()
            {
                FoundNotifications = new List<ChangeNotificationDto>()
            };

            // Copies the request's filter values one by one onto the criteria object the retriever
            // takes. A filter added to the request has no effect until it is also copied here.
            FindNotificationsCriteria findCriteria = new FindNotificationsCriteria();
            findCriteria.InboxOwner = request.InboxOwner;
            findCriteria.Author = request.Author;
            findCriteria.WatchItemType = request.WatchItemType;
            findCriteria.WatchItemIdentifier = request.WatchItemIdentifier;
            findCriteria.FromDateOfChange = request.FromDateOfChange;
            findCriteria.ToDateOfChange = request.ToDateOfChange;
            findCriteria.IsRead = request.IsRead;
            findCriteria.IsDashboardNotification = request.IsDashboardNotification;
            findCriteria.IsPopupNotification = request.IsPopupNotification;
            findCriteria.IsEmailNotification = request.IsEmailNotification;
            findCriteria.IsRecordOnlyNotification = request.IsRecordOnlyNotification;

            // Only a non-empty ChangedFields list is converted. For null or an empty list,
            // ChangedFields on the criteria keeps whatever value FindNotificationsCriteria gives
            // it on construction.
            if (request.ChangedFields != null && request.ChangedFields.Count > 0)
            {
                // The array is sized to the request count and filled index by index, so order is
                // kept and only each entry's id survives: entries with FieldDefinitionId 7 and 12
                // become [7, 12].
                findCriteria.ChangedFields = new long[request.ChangedFields.Count];
                for (int i = 0; i < request.ChangedFields.Count; i++)
                {
                    findCriteria.ChangedFields[i] = request.ChangedFields[i].FieldDefinitionId;
                }
            }

            IList<IChangeNotification> foundNotifications = this.notificationsRetriever.FindNotifications(findCriteria);

            // realCount only feeds the closing log message and stays 0 when the retriever returns
            // null.
            int realCount = 0;
            if (foundNotifications != null && foundNotifications.Count > 0)
            {
                realCount = foundNotifications.Count;
                foreach (IChangeNotification fnotif in foundNotifications)
                {
                    // One Map call per notification, in the order the retriever returned them.
                    response.FoundNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Finding notifications for user {0} successfully completed...Found {1} notifications.", request.InboxOwner, realCount);

            return response;
        }

        [ChannelMethod]
        public RetrieveAllMyNotificationsResponse RetrieveAllMyNotifications(RetrieveAllMyNotificationsRequest request)
        {
            logger.Debug("Retrieving all notifications for user {0} requested...", request.InboxOwner);

            RetrieveAllMyNotificationsResponse response = new RetrieveAllMyNotificationsResponse()
            {
                AllMyNotifications = new List<ChangeNotificationDto>()
            };

            // The owner, the unread-only flag and the date lower bound are passed straight
            // through; unlike FindMyNotifications, no criteria object is built.
            IList<IChangeNotification> allNotifications = this.notificationsRetriever.RetrieveAllNotifications(request.InboxOwner, request.OnlyUnread, request.ChangeOfDateFrom);
            int realCount = 0;
            if (allNotifications != null && allNotifications.Count > 0)
            {
                realCount = allNotifications.Count;
                foreach (IChangeNotification fnotif in allNotifications)
                {
                    response.AllMyNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Retrieving all notifications for user {0} successfully completed...Retrieved {1} notifications.", request.InboxOwner, realCount);

            return response;
        }

        [ChannelMethod]
        public RetrieveAllMyRecentNotificationsResponse RetrieveAllMyRecentNotifications(RetrieveAllMyRecentNotificationsRequest request)
        {
            logger.Debug("Retrieving all my recent notifications for user {0} requested...", request.InboxOwner);

            RetrieveAllMyRecentNotificationsResponse response = new RetrieveAllMyRecentNotificationsResponse()
            {
                AllMyRecentNotifications = new List<ChangeNotificationDto>()
            };

            // PeriodInDays is forwarded unchanged, so how the period is measured is decided by the
            // retriever.
            IList<IChangeNotification> allNotifications = this.notificationsRetriever.RetrieveAllMyRecentNotifications(request.InboxOwner, request.PeriodInDays);
            int realCount = 0;
            if (allNotifications != null && allNotifications.Count > 0)
            {
                realCount = allNotifications.Count;
                foreach (IChangeNotification fnotif in allNotifications)
                {
                    response.AllMyRecentNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Retrieving all my recent notifications for user {0} successfully completed...Retrieved {1} notifications.", request.InboxOwner, realCount);

            return response;
        }

        [ChannelMethod]
        public RetrieveAllMyTodayNotificationsResponse RetrieveAllMyTodayNotifications(RetrieveAllMyTodayNotificationsRequest request)
        {
            logger.Debug("Retrieving all my today's notifications for user {0} requested...", request.InboxOwner);

            RetrieveAllMyTodayNotificationsResponse response = new RetrieveAllMyTodayNotificationsResponse()
            {
                AllMyTodayNotifications = new List<ChangeNotificationDto>()
            };

            // Only the inbox owner is sent; the retriever decides which notifications count as
            // today's.
            IList<IChangeNotification> allNotifications = this.notificationsRetriever.RetrieveAllMyTodayNotifications(request.InboxOwner);
            int realCount = 0;
            if (allNotifications != null && allNotifications.Count > 0)
            {
                realCount = allNotifications.Count;
                foreach (IChangeNotification fnotif in allNotifications)
                {
                    response.AllMyTodayNotifications.Add(this.mapper.Map<IChangeNotification, ChangeNotificationDto>(fnotif));
                }
            }

            logger.Debug("Retrieving all my today's notifications for user {0} successfully completed...Retrieved {1} notifications.", request.InboxOwner, realCount);

            return response;
        }
    }
}
