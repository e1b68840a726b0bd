/*
 * Looks up watchlist subscriptions by building a repository specification, narrowing it step by
 * step, and then turning it into a list. One method requires an item and a type and asks for the
 * subscriptions that watch that pair. The other applies only the criteria that are set and returns
 * the results newest first by creation date. Both log a debug entry when they start and when they
 * succeed. On any failure they log an error and rethrow the same exception, so callers see the
 * original type and stack trace.
 */
using System;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
using Belnevo.NotificationsEngine.PersistenceModel.Specifications;
using System.Collections.Generic;
using System.Linq;

namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    public class DefaultWatchlistSubscriptionsFinder : IWatchlistSubscriptionsFinder
    {
        private readonly ILogger<DefaultWatchlistSubscriptionsFinder> logger;
        private readonly IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository;

        public DefaultWatchlistSubscriptionsFinder(
            ILogger<DefaultWatchlistSubscriptionsFinder> logger,
            IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository)
        {
            this.logger = logger;
            this.watchlistSubscriptionsRepository = watchlistSubscriptionsRepository;
        }

        public IList<IWatchlistSubscription> GetItemRelatedSubscriptions(string itemToSubscribe, string watchItemType)
        {
            this.logger.Debug("Getting item {0} and type {1} related watchlist subscriptions requested", itemToSubscribe, watchItemType);

            IList<IWatchlistSubscription> result = null;
            try
            {
                // The item must contain at least one non-whitespace character. The type is only
                // checked for null or empty, so a type of "  " passes through to the query.
                if (string.IsNullOrWhiteSpace(itemToSubscribe))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(watchItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // ToList runs inside the try, so any error while reading the results is caught and
                // logged here.
                result = watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                    .SubscribedToWatch(itemToSubscribe, watchItemType)
                    .ToResult()
                    .ToList();

                this.logger.Debug("Getting item {0} and type {1} related watchlist subscriptions successfully completed", itemToSubscribe, watchItemType);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a getting watchlist subscriptions related to specific item.");

                throw;
            }

            return result;
        }

        public IList<IWatchlistSubscription> FindWatchlistSubscriptions(FindWatchlistSubscriptionsCriteria criteria)
        {
            logger.Debug("Finding watchlist subscriptions requested");

            IList<IWatchlistSubscription> result = null;
            try
            {
                // Each narrowing call returns a specification that is reassigned, so filters build
                // up. A criterion that is left unset puts no restriction on that field.
                var specification = watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>();

                // A null criteria object fails here with a NullReferenceException, which is logged
                // and rethrown like any other error.
                if (criteria.InboxOwner.HasValue)
                {
                    specification = specification.CreatedBy((long)criteria.InboxOwner);
                }

                if (criteria.FromCreationDate.HasValue)
                {
                    specification = specification.CreatedAfter((DateTime)criteria.FromCreationDate);
                }

                if (criteria.ToCreationDate.HasValue)
                {
                    specification = specification.CreatedBefore((DateTime)criteria.ToCreationDate);
                }

                if (!String.IsNullOrEmpty(criteria.WatchItemIdentifier))
                {
                    specification = specification.SubscribedToWatchItem(criteria.WatchItemIdentifier);
                }

                if (!String.IsNullOrEmpty(criteria.WatchItemType))
                {
                    specification = specification.SubscribedToWatchItemType(criteria.WatchItemType);
                }

                // A null IsActive adds no activity filter. True keeps only active subscriptions,
                // and false keeps only inactive ones.
                if (criteria.IsActive.HasValue)
                {
                    if (criteria.IsActive == true)
                    {
                        specification = specification.OnlyActive();
                    }
                    else
                    {
                        specification = specification.OnlyNotActive();
                    }
                }

                // Unlike the other criteria, the four notification flags are always passed,
                // whatever their values. How unset flags narrow the result is up to the
                // specification.
                specification = specification.WithOneOfNotificationOption(criteria.IsDashboardNotification, criteria.IsPopupNotification, criteria.IsEmailNotification, criteria.IsRecordOnlyNotification);

                // A null or empty array of field definitions adds no filter.
                if (criteria.FieldDefinitions != null && criteria.FieldDefinitions.Length > 0)
                {
                    specification = specification.WithFieldDefinitions(criteria.FieldDefinitions);
                }

                // Results come back newest first: subscriptions created at 10:00 and 12:00 are
                // returned as 12:00, then 10:00.
                result = specification.ToResult()
                    .OrderByDescending(n => n.CreatedDate)
                    .ToList();

                logger.Debug("Finding watchlist subscriptions completed");
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Error occured during a finding watchlist subscriptions.");

                throw;
            }

            return result;
        }
    }
}
