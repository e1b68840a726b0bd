/*
 * Creates, removes, activates, deactivates and reconfigures a user's watchlist subscriptions. A
 * subscription is found by creator id, watched item identifier and item type through
 * `CreatedBy(...).SubscribedToWatch(...)` followed by `SingleOrDefault`. `Subscribe` requires that
 * no match exists, while the other methods require one and throw
 * `WatchlistSubscriptionNotExistException` if it is missing. All input checks run before any
 * write, and each write happens inside `unitOfWork.ExecuteTransactional`. For the
 * `ChangeOnSpecificField` option, the caller's field list is validated and copied into new field
 * entities, which are then linked to the subscription inside the transaction. Every method logs
 * the request, success or error, and rethrows any exception.
 */
namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.EntityModel.PocoEntities;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    /// <summary>
    /// Default implementation of the subscription for watchlist items
    /// </summary>
    /// <seealso cref="IWatchlistSubscriber" />
    public class DefaultWatchlistSubscriber : IWatchlistSubscriber
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger<DefaultWatchlistSubscriber> logger;

        /// <summary>
        /// The persistence model access unit of work
        /// </summary>
        private readonly IUnitOfWork unitOfWork;

        /// <summary>
        /// The date and time provider.
        /// </summary>
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// The watchlist subscriptions repository
        /// </summary>
        private readonly IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultWatchlistSubscriber" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="unitOfWork">The persistence model access unit of work.</param>
        /// <param name="dateTimeProvider">The date and time provider.</param>
        /// <param name="watchlistSubscriptionsRepository">The watchlist subscriptions repository.</param>
        public DefaultWatchlistSubscriber(
            ILogger<DefaultWatchlistSubscriber> logger,
            IUnitOfWork unitOfWork,
            IDateTimeProvider dateTimeProvider,
            IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository)
        {
            // The dependencies are stored without null checks. The unit of work is used for
            // writes, while lookups go straight to the repository.
            this.logger = logger;
            this.unitOfWork = unitOfWork;
            this.dateTimeProvider = dateTimeProvider;
            this.watchlistSubscriptionsRepository = watchlistSubscriptionsRepository;
        }

        /// <summary>
        /// Subscribes and creates new watchlist subscription.
        /// </summary>
        /// <param name="creator">The identifier of the creator of new watchlist subscription.</param>
        /// <param name="creatorUsername">The user name of the creator of new watchlist subscription.</param>
        /// <param name="creatorFullname">The qualifying name of the creator of new watchlist subscription.</param>
        /// <param name="creatorEmail">The email of the creator of new watchlist subscription.</param>
        /// <param name="itemToSubscribe">The item identifier to subscribe on watch it changes.</param>
        /// <param name="watchItemType">Watch item type.</param>
        /// <param name="notifyOnOption">Notify-on option is a enumerate value which contains a notification
        /// areas where the alert will be send.</param>
        /// <param name="isDashboardNotification">Alert on notification to show it on the dashboard.</param>
        /// <param name="isPopupNotification">Alert on notification to show it in the pop-up window.</param>
        /// <param name="isEmailNotification">Alert on notification to send it by e-mail.</param>
        /// <param name="isRecordOnlyNotification">Notification without showing.</param>
        /// <param name="notifyOnThisSpecificFields">The notify on this specific fields. This list of objects
        /// contains the information about the specified watch item fields names
        /// for which you want to receive notifications.</param>
        /// <returns>The new created watchlist subscription.</returns>
        public IWatchlistSubscription Subscribe(long creator, string creatorUsername, string creatorFullname, string creatorEmail, string itemToSubscribe, string watchItemType, NotifyOnOptionEnumeration notifyOnOption, bool isDashboardNotification, bool isPopupNotification, bool isEmailNotification, bool isRecordOnlyNotification, List<FieldDefinition> notifyOnThisSpecificFields)
        {
            this.logger.Debug("Subscription to watch about changes of {0} item with type {1} requested by {2}", itemToSubscribe, watchItemType, creator);

            // This is declared outside the lambda so that the closure can assign the new entity
            // inside `ExecuteTransactional` and the method can return it afterwards.
            IWatchlistSubscription newSubscription = null;

            try
            {
                // Creator ids must be positive, so both 0 and negative ids are rejected.
                if (creator <= 0)
                {
                    throw new UserIdRequiredException();
                }

                // Null, empty and whitespace-only strings are rejected for the username, full
                // name, email and item identifier.
                if (string.IsNullOrWhiteSpace(creatorUsername))
                {
                    throw new UsernameRequiredException();
                }

                if (string.IsNullOrWhiteSpace(creatorFullname))
                {
                    throw new UserFullNameRequiredException();
                }

                if (string.IsNullOrWhiteSpace(creatorEmail))
                {
                    throw new EmailRequiredException();
                }

                if (string.IsNullOrWhiteSpace(itemToSubscribe))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                // The item type is checked with `IsNullOrEmpty`, unlike the strings above, so a
                // whitespace-only type passes this check.
                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // At least one of the four channel flags must be true. For example, all four false
                // throws `AtLeastOneNotificationAreaRequiredException`.
                if (!isDashboardNotification && !isPopupNotification && !isEmailNotification && !isRecordOnlyNotification)
                {
                    throw new AtLeastOneNotificationAreaRequiredException();
                }

                // The duplicate check uses creator, item and type without an active filter, so an
                // existing inactive subscription also blocks a new one. If more than one match
                // exists, `SingleOrDefault` throws `InvalidOperationException`, which is logged
                // and rethrown.
                if (this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>().CreatedBy(creator).SubscribedToWatch(itemToSubscribe, watchItemType).ToResult().SingleOrDefault() != null)
                {
                    throw new WatchlistSubscriptionAlreadyExistException(creator, itemToSubscribe, watchItemType);
                }

                // The field entities are built before the transaction, so any invalid field aborts
                // the call before anything is written.
                var fieldDefinitions = new List<IFieldDefinition>();

                // The field list is only read for `ChangeOnSpecificField`. With any other option,
                // `notifyOnThisSpecificFields` is ignored even when it contains items.
                if (notifyOnOption == NotifyOnOptionEnumeration.ChangeOnSpecificField)
                {
                    if (notifyOnThisSpecificFields == null || notifyOnThisSpecificFields.Count == 0)
                    {
                        throw new WatchlistSubscriptionFieldsRequiredException();
                    }

                    // The first invalid field throws and ends the call, so a list with one bad
                    // entry saves no fields at all. A null element in the list fails on its first
                    // property access.
                    foreach (var specificField in notifyOnThisSpecificFields)
                    {
                        if (specificField.FieldDefinitionId <= 0)
                        {
                            throw new FieldDefinitionIdRequiredException();
                        }

                        if (string.IsNullOrEmpty(specificField.FieldDefinitionName))
                        {
                            throw new FieldDefinitionNameRequiredException();
                        }

                        if (string.IsNullOrEmpty(specificField.FieldDefinitionType))
                        {
                            throw new FieldDefinitionTypeRequiredException();
                        }

                        // Each field's id, name and type are copied into a new
                        // `FieldDefinitionEntity`, so the caller's `FieldDefinition` objects are
                        // not attached to the subscription.
                        fieldDefinitions.Add(
                            new FieldDefinitionEntity()
                                {
                                    FieldDefinitionId = specificField.FieldDefinitionId,
                                    FieldDefinitionName = specificField.FieldDefinitionName,
                                    FieldDefinitionType = specificField.FieldDefinitionType
                                });
                    }
                }

                // The entity is created, linked to its fields and inserted within one
                // transactional call.
                this.unitOfWork.ExecuteTransactional(() =>
                    {
                        // New subscriptions always start active, and their creation time comes
                        // from the provider's `Now`.
                        newSubscription = new WatchlistSubscriptionEntity
                                              {
                                                  CreatedBy = creator,
                                                  CreatedByUserName = creatorUsername,
                                                  CreatedByFullName = creatorFullname,
                                                  CreatedByEmail = creatorEmail,
                                                  CreatedDate = this.dateTimeProvider.Now,
                                                  NotifyOnOption = notifyOnOption,
                                                  WatchedItemIdentifier = itemToSubscribe,
                                                  WatchedItemType = watchItemType,
                                                  IsActive = true,
                                                  IsDashboardNotification = isDashboardNotification,
                                                  IsPopupNotification = isPopupNotification,
                                                  IsEmailNotification = isEmailNotification,
                                                  IsRecordOnlyNotification = isRecordOnlyNotification
                                              };

                        // The collection is always created, so subscriptions without specific
                        // fields get an empty list rather than null.
                        newSubscription.NotifyOnSpecificFields = new List<IFieldDefinition>();

                        // `fieldDefinitions` is never null and only has entries when the option is
                        // `ChangeOnSpecificField`, so in effect this tests whether any fields were
                        // supplied.
                        if (fieldDefinitions != null && fieldDefinitions.Count > 0 && notifyOnOption == NotifyOnOptionEnumeration.ChangeOnSpecificField)
                        {
                            foreach (var changedField in fieldDefinitions)
                            {
                                // The back-reference is set on each field before it is added, so
                                // both sides of the link are filled in when `Insert` runs.
                                changedField.RelatedWatchlistSubscription = newSubscription;
                                newSubscription.NotifyOnSpecificFields.Add(changedField);
                            }
                        }

                        this.watchlistSubscriptionsRepository.Insert(newSubscription);
                    });

                this.logger.Debug("Subscription to watch about changes of {0} item with type {1} requested by {2} successfully completed", itemToSubscribe, watchItemType, creator);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a new watchlist item subscription.");
                throw;
            }

            // This returns the entity built inside the transaction, the same instance that was
            // passed to `Insert`.
            return newSubscription;
        }

        /// <summary>
        /// Unsubscribes the specified user whis is watching item.
        /// </summary>
        /// <param name="creator">The creator of watchlist subscription.</param>
        /// <param name="itemToUnsubscribe">The item which is watched.</param>
        /// <param name="watchItemType">Watch item type.</param>
        /// <returns>True if watchlist subscription for specified watch item exist, otherwise - false</returns>
        public bool Unsubscribe(long creator, string itemToUnsubscribe, string watchItemType)
        {
            this.logger.Debug("Unsubscribe from watch about changes of {0} item with type {1} requested by {2}", itemToUnsubscribe, watchItemType, creator);

            try
            {
                // Unsubscribe uses the same creator, item and type checks as `Subscribe`,
                // including a type check that accepts whitespace-only values.
                if (creator <= 0)
                {
                    throw new UserIdRequiredException();
                }

                if (string.IsNullOrWhiteSpace(itemToUnsubscribe))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // This lookup does not filter by active state, so an inactive subscription can
                // also be removed.
                var existingWatchlistSubscription =
                    this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                        .CreatedBy(creator).SubscribedToWatch(itemToUnsubscribe, watchItemType).ToResult()
                        .SingleOrDefault();

                // A missing subscription throws instead of returning false.
                if (existingWatchlistSubscription == null)
                {
                    throw new WatchlistSubscriptionNotExistException(creator, itemToUnsubscribe, watchItemType);
                }

                // `Delete` removes the subscription, whereas `DeactivateSubscription` keeps it and
                // only clears `IsActive`.
                this.unitOfWork.ExecuteTransactional(() => this.watchlistSubscriptionsRepository.Delete(existingWatchlistSubscription));

                this.logger.Debug("Unsubscribe from watch about changes of {0} item with type {1} requested by {2} successfully completed", itemToUnsubscribe, watchItemType, creator);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a watchlist item un-subscription.");
                throw;
            }

            // This is reached only after a successful delete, so the method returns true or throws
            // and never returns false.
            return true;
        }

        /// <summary>
        /// Activates specified subscription.
        /// </summary>
        /// <param name="creator">The creator of watchlist subscription.</param>
        /// <param name="itemToActivate">The item which is watched.</param>
        /// <param name="watchItemType">Watch item type.</param>
        /// <returns>The activated subscription.</returns>
        public IWatchlistSubscription ActivateSubscription(long creator, string itemToActivate, string watchItemType)
        {
            this.logger.Debug("Subscription activation of {0} item with type {1} requested by {2}", itemToActivate, watchItemType, creator);

            IWatchlistSubscription subscription = null;

            try
            {
                // Activation uses the same creator, item and type checks as the other methods in
                // this class.
                if (creator <= 0)
                {
                    throw new UserIdRequiredException();
                }

                if (string.IsNullOrWhiteSpace(itemToActivate))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // The lookup matches regardless of current state, so activating an already active
                // subscription also succeeds and still calls `Update`.
                subscription =
                    this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                        .CreatedBy(creator).SubscribedToWatch(itemToActivate, watchItemType).ToResult()
                        .SingleOrDefault();

                if (subscription == null)
                {
                    throw new WatchlistSubscriptionNotExistException(creator, itemToActivate, watchItemType);
                }

                this.unitOfWork.ExecuteTransactional(
                    () =>
                        {
                            // The flag is changed on the loaded instance itself, so the object
                            // returned below reflects the new state.
                            subscription.IsActive = true;
                            this.watchlistSubscriptionsRepository.Update(subscription);
                        });

                this.logger.Debug("Subscription activation of {0} item with type {1} requested by {2} successfully completed", itemToActivate, watchItemType, creator);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during an activating watchlist item subscription.");
                throw;
            }

            // This returns the loaded subscription with `IsActive` set to true.
            return subscription;
        }

        /// <summary>
        /// Deactivates specified subscription.
        /// </summary>
        /// <param name="creator">The creator of watchlist subscription.</param>
        /// <param name="itemToDeactivate">The item which is watched.</param>
        /// <param name="watchItemType">Watch item type.</param>
        /// <returns>The deactivated subscription.</returns>
        public IWatchlistSubscription DeactivateSubscription(long creator, string itemToDeactivate, string watchItemType)
        {
            this.logger.Debug("Subscription deactivation of {0} item with type {1} requested by {2}", itemToDeactivate, watchItemType, creator);

            IWatchlistSubscription subscription = null;

            try
            {
                // Deactivation uses the same creator, item and type checks as activation.
                if (creator <= 0)
                {
                    throw new UserIdRequiredException();
                }

                if (string.IsNullOrWhiteSpace(itemToDeactivate))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // The lookup ignores the current state, so deactivating an already inactive
                // subscription still succeeds.
                subscription =
                    this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                        .CreatedBy(creator).SubscribedToWatch(itemToDeactivate, watchItemType).ToResult()
                        .SingleOrDefault();

                if (subscription == null)
                {
                    throw new WatchlistSubscriptionNotExistException(creator, itemToDeactivate, watchItemType);
                }

                this.unitOfWork.ExecuteTransactional(
                    () =>
                        {
                            // Setting `IsActive` to false keeps the subscription and its field
                            // list, so `ActivateSubscription` can restore it with its settings
                            // unchanged.
                            subscription.IsActive = false;
                            this.watchlistSubscriptionsRepository.Update(subscription);
                        });

                this.logger.Debug("Subscription deactivation of {0} item with type {1} requested by {2} successfully completed", itemToDeactivate, watchItemType, creator);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during deactivating watchlist item subscription.");
                throw;
            }

            // This returns the loaded subscription with `IsActive` now false.
            return subscription;
        }

        /// <summary>
        /// Updates specified subscription.
        /// </summary>
        /// <param name="creator">The creator of watchlist subscription.</param>
        /// <param name="itemToUpdate">The item identifier to update.</param>
        /// <param name="watchItemType">Watch item type.</param>
        /// <param name="notifyOnOption">Notify-on option is a enumerate value which contains a notification
        /// areas where the alert will be send.</param>
        /// <param name="isDashboardNotification">Alert on notification to show it on the dashboard.</param>
        /// <param name="isPopupNotification">Alert on notification to show it in the pop-up window.</param>
        /// <param name="isEmailNotification">Alert on notification to send it by e-mail.</param>
        /// <param name="isRecordOnlyNotification">Notification without showing.</param>
        /// <param name="notifyOnThisSpecificFields">The notify on this specific fields. This list of objects
        /// contains the information about the specified watch item fields names
        /// for which you want to receive notifications.</param>
        /// <returns>The updated watchlist subscription.</returns>
        public IWatchlistSubscription UpdateSubscription(long creator, string itemToUpdate, string watchItemType, NotifyOnOptionEnumeration notifyOnOption, bool isDashboardNotification, bool isPopupNotification, bool isEmailNotification, bool isRecordOnlyNotification, List<FieldDefinition> notifyOnThisSpecificFields)
        {
            this.logger.Debug("Subscription to watch about changes of {0} item with type {1} update requested by {2}", itemToUpdate, watchItemType, creator);

            IWatchlistSubscription updatedSubscription = null;

            try
            {
                // Update uses the same creator, item and type checks as `Subscribe`.
                if (creator <= 0)
                {
                    throw new UserIdRequiredException();
                }

                if (string.IsNullOrWhiteSpace(itemToUpdate))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // As in `Subscribe`, an update cannot leave all four channel flags false.
                if (!isDashboardNotification && !isPopupNotification && !isEmailNotification && !isRecordOnlyNotification)
                {
                    throw new AtLeastOneNotificationAreaRequiredException();
                }

                // The fields are validated before the subscription lookup, so an invalid field
                // list throws its field exception even when no matching subscription exists.
                var fieldDefinitions = new List<IFieldDefinition>();

                if (notifyOnOption == NotifyOnOptionEnumeration.ChangeOnSpecificField)
                {
                    if (notifyOnThisSpecificFields == null || notifyOnThisSpecificFields.Count == 0)
                    {
                        throw new WatchlistSubscriptionFieldsRequiredException();
                    }

                    foreach (var specificField in notifyOnThisSpecificFields)
                    {
                        if (specificField.FieldDefinitionId <= 0)
                        {
                            throw new FieldDefinitionIdRequiredException();
                        }

                        if (string.IsNullOrEmpty(specificField.FieldDefinitionName))
                        {
                            throw new FieldDefinitionNameRequiredException();
                        }

                        if (string.IsNullOrEmpty(specificField.FieldDefinitionType))
                        {
                            throw new FieldDefinitionTypeRequiredException();
                        }

                        fieldDefinitions.Add(
                            new FieldDefinitionEntity()
                                {
                                    FieldDefinitionId = specificField.FieldDefinitionId,
                                    FieldDefinitionName = specificField.FieldDefinitionName,
                                    FieldDefinitionType = specificField.FieldDefinitionType
                                });
                    }
                }

                // The lookup ignores active state, and the update leaves `IsActive`, the creator
                // details and `CreatedDate` unchanged.
                updatedSubscription =
                    this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                        .CreatedBy(creator).SubscribedToWatch(itemToUpdate, watchItemType).ToResult()
                        .SingleOrDefault();

                if (updatedSubscription == null)
                {
                    throw new WatchlistSubscriptionNotExistException(creator, itemToUpdate, watchItemType);
                }

                // All settings and the field list are replaced within one transactional call.
                this.unitOfWork.ExecuteTransactional(() =>
                    {
                        updatedSubscription.IsDashboardNotification = isDashboardNotification;
                        updatedSubscription.IsPopupNotification = isPopupNotification;
                        updatedSubscription.IsEmailNotification = isEmailNotification;
                        updatedSubscription.IsRecordOnlyNotification = isRecordOnlyNotification;
                        updatedSubscription.NotifyOnOption = notifyOnOption;

                        // The existing field list is emptied first, so switching away from
                        // `ChangeOnSpecificField` leaves the subscription with no specific fields.
                        updatedSubscription.NotifyOnSpecificFields.Clear();

                        // As in `Subscribe`, this effectively tests whether validated fields were
                        // supplied, because the list is only filled for `ChangeOnSpecificField`.
                        if (fieldDefinitions != null && fieldDefinitions.Count > 0 && notifyOnOption == NotifyOnOptionEnumeration.ChangeOnSpecificField)
                        {
                            foreach (var changedField in fieldDefinitions)
                            {
                                // Each new field is linked back to the subscription before
                                // `Update` runs, just as in `Subscribe`.
                                changedField.RelatedWatchlistSubscription = updatedSubscription;
                                updatedSubscription.NotifyOnSpecificFields.Add(changedField);
                            }
                        }

                        this.watchlistSubscriptionsRepository.Update(updatedSubscription);
                    });

                this.logger.Debug("Subscription to watch about changes of {0} item with type {1} requested by {2} update successfully completed", itemToUpdate, watchItemType, creator);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during updating watchlist item subscription.");
                throw;
            }

            // This returns the loaded instance after its settings and field list have been
            // replaced.
            return updatedSubscription;
        }
    }
}
