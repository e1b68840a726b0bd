/*
 * Serves watchlist subscription lookups through the injected IWatchlistSubscriptionsFinder and
 * maps each IWatchlistSubscription to a WatchlistSubscriptionDto. RetrieveWatchlistSubscriptions
 * fetches the subscriptions tied to one item by identifier and type. FindWatchlistSubscriptions
 * builds a FindWatchlistSubscriptionsCriteria from many optional filters. Both methods create
 * their response list before querying, so a null or empty finder result reaches the caller as an
 * empty list.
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
    public class WatchlistSubscriptionsRetrieverChannel : IWatchlistSubscriptionsRetriever
    {
        private readonly ILogger<WatchlistSubscriptionsRetrieverChannel> logger;
        private readonly IMapper mapper;
        private readonly IWatchlistSubscriptionsFinder watchlistSubscriptionsFinder;

        public WatchlistSubscriptionsRetrieverChannel(ILogger<WatchlistSubscriptionsRetrieverChannel> logger, IMapper mapper, IWatchlistSubscriptionsFinder watchlistSubscriptionsFinder)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.watchlistSubscriptionsFinder = watchlistSubscriptionsFinder;
        }

        [ChannelMethod]
        public RetrieveWatchlistSubscriptionsResponse RetrieveWatchlistSubscriptions(RetrieveWatchlistSubscriptionsRequest request)
        {
            logger.Debug("Retrieve watchlist subscriptions for item {0} and type {1} requested...", request.ItemToWatchIdentifier, request.WatchItemType);

            RetrieveWatchlistSubscriptionsResponse response = new RetrieveWatchlistSubscriptionsResponse()
            {
                WatchlistSubscriptions = new List<WatchlistSubscriptionDto>()
            };

            // Only the item identifier and the watch item type are passed; the finder decides
            // which subscriptions relate to that item.
            IList<IWatchlistSubscription> foundWatchlistSubscriptions = this.watchlistSubscriptionsFinder.GetItemRelatedSubscriptions(request.ItemToWatchIdentifier, request.WatchItemType);
            // realCount serves only the closing log message and stays 0 when nothing is found.
            int realCount = 0;
            if (foundWatchlistSubscriptions != null && foundWatchlistSubscriptions.Count > 0)
            {
                realCount = foundWatchlistSubscriptions.Count;
                foreach (IWatchlistSubscription item in foundWatchlistSubscriptions)
                {
                    response.WatchlistSubscriptions.Add(this.mapper.Map<IWatchlistSubscription, WatchlistSubscriptionDto>(item));
                }
            }

            logger.Debug("Retrieve watchlist subscriptions for item {0} and type {1} successfully completed. Found {2} items...", request.ItemToWatchIdentifier, request.WatchItemType, realCount);

            return response;
        }

        [ChannelMethod]
        public FindWatchlistSubscriptionsResponse FindWatchlistSubscriptions(FindWatchlistSubscriptionsRequest request)
        {
            // Unlike RetrieveWatchlistSubscriptions, this log line records none of the request's
            // filters, only that the search started.
            logger.Debug("Finding watchlist subscriptions requested...");

            FindWatchlistSubscriptionsResponse response = new FindWatchlistSubscriptionsResponse()
            {
                FoundWatchlistSubscriptions = new List<WatchlistSubscriptionDto>()
            };

            // Each filter on the request is copied onto the criteria object the finder takes. A
            // filter added to the request has no effect unless it is also copied here.
            FindWatchlistSubscriptionsCriteria findCriteria = new FindWatchlistSubscriptionsCriteria();
            findCriteria.InboxOwner = request.InboxOwner;
            findCriteria.FromCreationDate = request.FromCreationDate;
            findCriteria.ToCreationDate = request.ToCreationDate;
            findCriteria.WatchItemIdentifier = request.WatchItemIdentifier;
            findCriteria.WatchItemType = request.WatchItemType;
            findCriteria.IsActive = request.IsActive;
            findCriteria.IsDashboardNotification = request.IsDashboardNotification;
            findCriteria.IsPopupNotification = request.IsPopupNotification;
            findCriteria.IsEmailNotification = request.IsEmailNotification;
            findCriteria.IsRecordOnlyNotification = request.IsRecordOnlyNotification;

            // FieldDefinitions is converted only when it has entries; otherwise the criteria's
            // FieldDefinitions keeps its value from construction.
            if (request.FieldDefinitions != null && request.FieldDefinitions.Count > 0)
            {
                // Only each entry's FieldDefinitionId is kept, in the same order: entries with ids
                // 3 and 9 become [3, 9].
                findCriteria.FieldDefinitions = new long[request.FieldDefinitions.Count];
                for (int i = 0; i <request.FieldDefinitions.Count; i++)
                {
                    findCriteria.FieldDefinitions[i] = request.FieldDefinitions[i].FieldDefinitionId;
                }
            }

            int realCount = 0;
            IList<IWatchlistSubscription> foundSubscriptions = this.watchlistSubscriptionsFinder.FindWatchlistSubscriptions(findCriteria);
            if (foundSubscriptions != null && foundSubscriptions.Count > 0)
            {
                realCount = foundSubscriptions.Count;
                foreach (IWatchlistSubscription item in foundSubscriptions)
                {
                    // One Map call per subscription, keeping the order the finder returned them
                    // in.
                    response.FoundWatchlistSubscriptions.Add(this.mapper.Map<IWatchlistSubscription, WatchlistSubscriptionDto>(item));
                }
            }

            logger.Debug("Finding watchlist subscriptions successfully completed. Found {0} items...", realCount);

            return response;
        }
    }
}
