/*
 * Reads a user's change notifications by chaining filters onto a repository specification, then
 * sorting the matches newest first into a list. Each public method follows the same path: log the
 * request, start from `Specify<IChangeNotificationSpecification>()`, add filters, call `ToResult`,
 * order by `DateOfChange` descending, copy into a list with `ToList`, and log completion. Any
 * exception inside the `try` is logged and rethrown unchanged. The two inbox methods take their
 * day bounds from the injected date and time provider's `Today`, cut to midnight. Apart from the
 * injected collaborators, no state is kept between calls.
 */
namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    /// <summary>
    /// Default implementation of the notifications retriever
    /// </summary>
    public class DefaultNotificationsRetriever : INotificationsRetriever
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger<DefaultNotificationsRetriever> logger;

        /// <summary>
        /// The change notifications repository
        /// </summary>
        private readonly IChangeNotificationsRepository changeNotificationsRepository;

        /// <summary>
        /// The date and time provider.
        /// </summary>
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultNotificationsRetriever" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="changeNotificationsRepository">The change notifications repository.</param>
        /// <param name="dateTimeProvider">The date and time provider.</param>
        public DefaultNotificationsRetriever(
            ILogger<DefaultNotificationsRetriever> logger,
            IChangeNotificationsRepository changeNotificationsRepository,
            IDateTimeProvider dateTimeProvider)
        {
            // The dependencies are stored without null checks, so a missing one only fails when a
            // method first uses it.
            this.logger = logger;
            this.changeNotificationsRepository = changeNotificationsRepository;
            this.dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Retrieves all change notifications of the specified user.
        /// </summary>
        /// <param name="owner">The inbox owner.</param>
        /// <param name="onlyUnread">Indicates whether only unread.</param>
        /// <param name="dateOfChangeFrom">Date the of change from.</param>
        /// <returns>Collection of <see cref="IChangeNotification" />.</returns>
        /// <exception cref="InvalidOperationException">Specification function was not invoked.</exception>
        public IList<IChangeNotification> RetrieveAllNotifications(long owner, bool onlyUnread, DateTime? dateOfChangeFrom)
        {
            this.logger.Debug("Retrieving all change notifications owned by user {0} requested", owner);

            // The `null` start value is never returned: either the `try` assigns a list from
            // `ToList`, possibly empty, or the exception is rethrown.
            IList<IChangeNotification> result = null;
            try
            {
                // Every query here starts with `OnlyActive` and `OwnedBy`, and the optional
                // filters are added after them. `FindNotifications` leaves out `OnlyActive`, so it
                // can match notifications this method would skip.
                var resultSpecification = this.changeNotificationsRepository.Specify<IChangeNotificationSpecification>()
                    .OnlyActive().OwnedBy(owner);

                // Each filter call's result is reassigned, so later filters are chained onto the
                // specification that the previous call returned.
                if (onlyUnread)
                {
                    resultSpecification = resultSpecification.OnlyUnread();
                }

                // A null `dateOfChangeFrom` applies no lower bound, so notifications of any age
                // are returned.
                if (dateOfChangeFrom.HasValue)
                {
                    resultSpecification = resultSpecification.ChangedAfter(dateOfChangeFrom.Value);
                }

                // Sorting by `DateOfChange` descending puts the newest notification first.
                // `ToList` copies the results, so the caller gets its own list.
                result = resultSpecification.ToResult().OrderByDescending(n => n.DateOfChange).ToList();
                this.logger.Debug("Retrieving all change notifications owned by user {0} successfully completed", owner);
            }
            catch (Exception exception)
            {
                // The bare `throw` rethrows the original exception with its stack trace, so
                // callers see the same exception type that was logged here.
                this.logger.Error(exception, "Error occured during a getting change notifications.");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Finds notifications.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>The list of notifications which meet the search criteria.</returns>
        public IList<IChangeNotification> FindNotifications(FindNotificationsCriteria criteria)
        {
            // `criteria` is used here before the `try`, so a null `criteria` fails at this line
            // and bypasses the error log in the catch below.
            this.logger.Debug("Finding all change notifications owned by user {0} requested", criteria.InboxOwner);

            IList<IChangeNotification> result = null;

            try
            {
                // Only the owner filter is fixed. Every other criterion is applied only when it is
                // set, so a criteria object with nothing else set returns all of the owner's
                // notifications, active or not.
                var resultSpecification = this.changeNotificationsRepository.Specify<IChangeNotificationSpecification>().OwnedBy(criteria.InboxOwner);
                if (criteria.Author != null)
                {
                    // `Author` is nullable, and the cast to `long` only runs after the null check.
                    resultSpecification = resultSpecification.AuthoredBy((long)criteria.Author);
                }

                // Both watch item filters treat null and empty strings as unset, but a
                // whitespace-only string is still applied as a filter value.
                if (!string.IsNullOrEmpty(criteria.WatchItemType))
                {
                    resultSpecification = resultSpecification.RelatedToWatchItemType(criteria.WatchItemType);
                }

                if (!string.IsNullOrEmpty(criteria.WatchItemIdentifier))
                {
                    resultSpecification = resultSpecification.RelatedToWatchItemIdentifier(criteria.WatchItemIdentifier);
                }

                // The two date bounds are independent. Setting only one gives an open-ended range,
                // and setting both gives a window.
                if (criteria.FromDateOfChange != null)
                {
                    resultSpecification = resultSpecification.ChangedAfter((DateTime)criteria.FromDateOfChange);
                }

                if (criteria.ToDateOfChange != null)
                {
                    resultSpecification = resultSpecification.ChangedBefore((DateTime)criteria.ToDateOfChange);
                }

                // `IsRead` is three-valued: null applies no read filter, true keeps only read
                // notifications, and false keeps only unread ones.
                if (criteria.IsRead != null)
                {
                    if ((bool)criteria.IsRead)
                    {
                        resultSpecification = resultSpecification.OnlyRead();
                    }
                    else
                    {
                        resultSpecification = resultSpecification.OnlyUnread();
                    }
                }

                // This filter is applied on every call, and the four flags are passed as they are.
                // How unset flags are treated is decided by the specification.
                resultSpecification = resultSpecification.WithOneOfNotificationOption(
                    criteria.IsDashboardNotification,
                    criteria.IsPopupNotification,
                    criteria.IsEmailNotification,
                    criteria.IsRecordOnlyNotification);

                // A null or zero-length `ChangedFields` array skips the field filter entirely.
                if (criteria.ChangedFields != null && criteria.ChangedFields.Length != 0)
                {
                    resultSpecification = resultSpecification.WithChangedFields(criteria.ChangedFields);
                }

                result = resultSpecification.ToResult().OrderByDescending(n => n.DateOfChange).ToList();

                this.logger.Debug("Finding all change notifications owned by user {0} successfully completed", criteria.InboxOwner);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a finding change notifications.");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Retrieves all recent notifications which meet the conditions: period in days, 
        /// only unread, flagged for dashboard area notification.
        /// </summary>
        /// <param name="inboxOwner">The inbox owner.</param>
        /// <param name="periodInDays">The period in days.</param>
        /// <returns>Collection of <see cref="IChangeNotification" />.</returns>
        /// <exception cref="InvalidPeriodInDaysException">Indicates that was specified incorrect period in days parameter.</exception>
        /// <exception cref="InvalidOperationException">Specification function was not invoked.</exception>
        public IList<IChangeNotification> RetrieveAllMyRecentNotifications(long inboxOwner, int periodInDays)
        {
            this.logger.Debug("Retrieving all recent change notifications owned by user {0} requested", inboxOwner);

            IList<IChangeNotification> result = null;

            try
            {
                // The check sits inside the `try`, so a zero or negative period, such as 0 or -3,
                // is logged by the catch before `InvalidPeriodInDaysException` reaches the caller.
                if (periodInDays <= 0)
                {
                    throw new InvalidPeriodInDaysException(periodInDays);
                }

                // The time of day is dropped so that the window bounds fall on midnight. A
                // `DateTime` built this way has an unspecified `Kind`.
                var today = new DateTime(
                    this.dateTimeProvider.Today.Year,
                    this.dateTimeProvider.Today.Month,
                    this.dateTimeProvider.Today.Day,
                    0,
                    0,
                    0);

                // Example with `periodInDays` = 7 and T as today's midnight: the window runs from
                // T minus 7 days to T plus 23:59:59. That covers the seven previous days and all
                // of today. Only active, unread dashboard notifications owned by `inboxOwner` are
                // kept.
                result = this.changeNotificationsRepository.Specify<IChangeNotificationSpecification>()
                    .OnlyActive().OwnedBy(inboxOwner)
                    .OnlyUnread().IsDashboardNotification(true)
                    .ChangedAfter(today.AddDays(-periodInDays))
                    .ChangedBefore(today.AddDays(1).AddSeconds(-1))
                    .ToResult().OrderByDescending(n => n.DateOfChange).ToList();

                this.logger.Debug(
                    "Retrieving all recent change notifications owned by user {0} successfully completed",
                    inboxOwner);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a getting my recent change notifications.");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Retrieves all my today's unread notifications which are flagged for dashboard area notification.
        /// </summary>
        /// <param name="inboxOwner">The inbox owner.</param>
        /// <returns>Collection of <see cref="IChangeNotification" />.</returns>
        /// <exception cref="InvalidOperationException">Specification function was not invoked.</exception>
        public IList<IChangeNotification> RetrieveAllMyTodayNotifications(long inboxOwner)
        {
            this.logger.Debug("Retrieving all today's change notifications owned by user {0} requested", inboxOwner);

            IList<IChangeNotification> result = null;

            try
            {
                // The time of day is again dropped, so the window starts at today's midnight.
                var today = new DateTime(
                    this.dateTimeProvider.Today.Year,
                    this.dateTimeProvider.Today.Month,
                    this.dateTimeProvider.Today.Day,
                    0,
                    0,
                    0);

                // The window runs from midnight to one second before the next midnight, so only
                // today's active, unread dashboard notifications are returned. There is no period
                // argument to validate here.
                result = this.changeNotificationsRepository.Specify<IChangeNotificationSpecification>()
                    .OnlyActive().OwnedBy(inboxOwner)
                    .OnlyUnread().IsDashboardNotification(true)
                    .ChangedAfter(today)
                    .ChangedBefore(today.AddDays(1).AddSeconds(-1))
                    .ToResult().OrderByDescending(n => n.DateOfChange).ToList();

                this.logger.Debug("Retrieving all today's change notifications owned by user {0} successfully completed", inboxOwner);
            }
            catch (Exception exception)
            {
                this.logger.Error(exception, "Error occured during a getting my today's change notifications.");
                throw;
            }

            return result;
        }
    }
}
