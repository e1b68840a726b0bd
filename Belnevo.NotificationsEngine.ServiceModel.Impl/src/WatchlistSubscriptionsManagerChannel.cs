/*
 * Exposes watchlist subscription operations as channel methods: add, activate, deactivate, delete
 * and update. Each method turns the incoming request into arguments for IWatchlistSubscriber and
 * maps what comes back into a response DTO. The conversions between DTOs, enums and entities all
 * go through the injected IMapper, which relies on maps like those declared in
 * NotificationEngineServiceModelMappingProfile. The class holds no state besides its three
 * injected dependencies, so calls do not depend on each other's order.
 */
namespace Belnevo.NotificationsEngine.ServiceModel.Impl
{
    using System;

    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.NotificationsEngine.DomainModel;

    using global::AutoMapper;

    using update.Web.Base.Contracts.Channels;

    [Channel]
    public sealed class WatchlistSubscriptionsManagerChannel : IWatchlistSubscriptionsManager
    {
        private readonly ILogger<WatchlistSubscriptionsManagerChannel> logger;

        private readonly IMapper mapper;

        /// <summary>
        /// All subscription work is handed to this collaborator. The channel itself only translates
        /// requests and results.
        /// </summary>
        private readonly IWatchlistSubscriber watchlistSubscriber;
        
        public WatchlistSubscriptionsManagerChannel(
            ILogger<WatchlistSubscriptionsManagerChannel> logger,
            IMapper mapper,
            IWatchlistSubscriber watchlistSubscriber)
        {
            this.logger = logger;
            this.mapper = mapper;
            this.watchlistSubscriber = watchlistSubscriber;
        }

        /// <summary>
        /// Any exception thrown by the subscriber or the mapper reaches the caller, and then the
        /// completion debug line is not written.
        /// </summary>
        [ChannelMethod]
        public AddItemToWatchlistResponse AddItemToWatchlist(AddItemToWatchlistRequest request)
        {
            logger.Debug("Adding item {0} to watchlist requested by {1}...", new object[] { request.ItemToWatchIdentifier, request.Creator });

            var result = new AddItemToWatchlistResponse();

            // The list is always created, so Subscribe is passed an empty list rather than null
            // when the request names no fields.
            var fieldDefinitions = new System.Collections.Generic.List<Belnevo.NotificationsEngine.DomainModel.FieldDefinition>();
            
            if (request.NotifyOnSpecificFields != null && request.NotifyOnSpecificFields.Count > 0)
                {
                // Each FieldDefinitionDto is converted through the
                // FieldDefinitionDto-to-FieldDefinition map, and the request's order is kept.
                request.NotifyOnSpecificFields.ForEach(d => fieldDefinitions.Add(mapper.Map<FieldDefinitionDto, Belnevo.NotificationsEngine.DomainModel.FieldDefinition>(d)));
                }


            // The NotifyOn conversion throws for any value other than EveryChange or
            // ChangeOnSpecificField, and that happens before Subscribe is reached. The flags value
            // is split into four booleans by bit test. For example, Dashboard combined with Email
            // yields true, false, true, false for Dashboard, Popup, Email and RecordOnly.
            var createdWatchlistSubscription = this.watchlistSubscriber.Subscribe(request.Creator, request.CreatorUsername, request.CreatorFullName, request.CreatorEmail, request.ItemToWatchIdentifier, request.WatchItemType, mapper.Map<NotifyOnOptions, Belnevo.NotificationsEngine.EntityModel.NotifyOnOptionEnumeration>(request.NotifyOn),
                                                                                             (request.NotificationAreaType & NotificationAreaType.Dashboard) == NotificationAreaType.Dashboard,
                                                                                             (request.NotificationAreaType & NotificationAreaType.Popup) == NotificationAreaType.Popup,
                                                                                             (request.NotificationAreaType & NotificationAreaType.Email) == NotificationAreaType.Email,
                                                                                             (request.NotificationAreaType & NotificationAreaType.RecordOnly) == NotificationAreaType.RecordOnly,
                                                                                             fieldDefinitions);

            // When the subscriber returns null, CreatedWatchlistSubscriptionDetails stays unset
            // and an empty response is still returned without error.
            if (createdWatchlistSubscription != null)
            {
                result.CreatedWatchlistSubscriptionDetails = mapper.Map<Belnevo.NotificationsEngine.EntityModel.IWatchlistSubscription, WatchlistSubscriptionDto>(createdWatchlistSubscription);
            }

            // This line is logged whenever Subscribe returns, whether or not a subscription came
            // back.
            this.logger.Debug("Adding item {0} to watchlist requested by {1} successfully completed", new object[] { request.ItemToWatchIdentifier, request.Creator });

            return result;
        }

        /// <summary>
        /// The subscription is located by creator, item identifier and item type. Only the returned
        /// subscription, if there is one, is mapped into the response.
        /// </summary>
        [ChannelMethod]
        public ActivateWatchlistItemResponse ActivateWatchlistItem(ActivateWatchlistItemRequest request)
        {
            logger.Debug("Activating watchlist item {0} requested by {1}...", new object[] { request.ItemToWatchIdentifier, request.Creator });

            var result = new ActivateWatchlistItemResponse();

            var activatedWatchlistSubscription = this.watchlistSubscriber.ActivateSubscription(request.Creator, request.ItemToWatchIdentifier, request.WatchItemType);

            // A null result leaves ActivatedWatchlistSubscriptionDetails unset instead of raising
            // an error.
            if (activatedWatchlistSubscription != null)
            {
                result.ActivatedWatchlistSubscriptionDetails = mapper.Map<Belnevo.NotificationsEngine.EntityModel.IWatchlistSubscription, WatchlistSubscriptionDto>(activatedWatchlistSubscription);
            }

            this.logger.Debug("Activating watchlist item {0} requested by {1} successfully completed", new object[] { request.ItemToWatchIdentifier, request.Creator });

            return result;
        }

        /// <summary>
        /// This mirrors ActivateWatchlistItem but calls DeactivateSubscription. A null result again
        /// leaves the details unset.
        /// </summary>
        [ChannelMethod]
        public DeactivateWatchlistItemResponse DeactivateWatchlistItem(DeactivateWatchlistItemRequest request)
        {
            logger.Debug("Deactivating watchlist item {0} requested by {1}...", new object[] { request.ItemToWatchIdentifier, request.Creator });

            var result = new DeactivateWatchlistItemResponse();

            var deactivatedWatchlistSubscription = this.watchlistSubscriber.DeactivateSubscription(request.Creator, request.ItemToWatchIdentifier, request.WatchItemType);

            if (deactivatedWatchlistSubscription != null)
            {
                result.DeactivatedWatchlistSubscriptionDetails = mapper.Map<Belnevo.NotificationsEngine.EntityModel.IWatchlistSubscription, WatchlistSubscriptionDto>(deactivatedWatchlistSubscription);
            }

            this.logger.Debug("Deactivating watchlist item {0} requested by {1} successfully completed", new object[] { request.ItemToWatchIdentifier, request.Creator });

            return result;
        }

        /// <summary>
        /// The response carries only the boolean from Unsubscribe. No subscription details are
        /// mapped here.
        /// </summary>
        [ChannelMethod]
        public DeleteItemFromWatchlistResponse DeleteItemFromWatchlist(DeleteItemFromWatchlistRequest request)
        {
            logger.Debug("Deleting item {0} from watchlist requested by {1}...", new object[] { request.ItemToWatchIdentifier, request.Creator });

            // The false initializer is always overwritten by the next line. It would only be seen
            // if the result were returned before Unsubscribe ran.
            var result = new DeleteItemFromWatchlistResponse { IsDeleted = false };
            result.IsDeleted = this.watchlistSubscriber.Unsubscribe(request.Creator, request.ItemToWatchIdentifier, request.WatchItemType);

            this.logger.Debug("Deleting item {0} from watchlist requested by {1} successfully completed", new object[] { request.ItemToWatchIdentifier, request.Creator });

            return result;
        }

        /// <summary>
        /// Follows the same path as AddItemToWatchlist but calls UpdateSubscription, which is
        /// located by creator, item identifier and item type. The creator's username, full name and
        /// email are not passed on.
        /// </summary>
        [ChannelMethod]
        public UpdateWatchlistItemResponse UpdateWatchlistItem(UpdateWatchlistItemRequest request)
        {
            logger.Debug("Updating watchlist item {0} requested by {1}...", new object[] { request.ItemToWatchIdentifier, request.Creator });

            var result = new UpdateWatchlistItemResponse();

            var fieldDefinitions = new System.Collections.Generic.List<Belnevo.NotificationsEngine.DomainModel.FieldDefinition>();

            // A null or empty NotifyOnSpecificFields leaves the list empty, so the update receives
            // no specific fields.
            if (request.NotifyOnSpecificFields != null && request.NotifyOnSpecificFields.Count > 0)
            {
                request.NotifyOnSpecificFields.ForEach(d => fieldDefinitions.Add(mapper.Map<FieldDefinitionDto, Belnevo.NotificationsEngine.DomainModel.FieldDefinition>(d)));
            }

            // The NotifyOn conversion and the flag-to-boolean split work exactly as in
            // AddItemToWatchlist, and an unrecognised NotifyOn throws before the update is
            // attempted.
            var updatedWatchlistSubscription = this.watchlistSubscriber.UpdateSubscription(request.Creator, request.ItemToWatchIdentifier, request.WatchItemType, 
                                                                                            mapper.Map<NotifyOnOptions, Belnevo.NotificationsEngine.EntityModel.NotifyOnOptionEnumeration>(request.NotifyOn),
                                                                                            (request.NotificationAreaType & NotificationAreaType.Dashboard) == NotificationAreaType.Dashboard,
                                                                                            (request.NotificationAreaType & NotificationAreaType.Popup) == NotificationAreaType.Popup,
                                                                                            (request.NotificationAreaType & NotificationAreaType.Email) == NotificationAreaType.Email,
                                                                                            (request.NotificationAreaType & NotificationAreaType.RecordOnly) == NotificationAreaType.RecordOnly,
                                                                                            fieldDefinitions);
            // UpdatedWatchlistSubscriptionDetails is filled only when the subscriber returns the
            // updated subscription.
            if (updatedWatchlistSubscription != null)
            {
                result.UpdatedWatchlistSubscriptionDetails = mapper.Map<Belnevo.NotificationsEngine.EntityModel.IWatchlistSubscription, WatchlistSubscriptionDto>(updatedWatchlistSubscription);
            }

            this.logger.Debug("Updating watchlist item {0} requested by {1} successfully completed", new object[] { request.ItemToWatchIdentifier, request.Creator });

            return result;
            }
        }
}
