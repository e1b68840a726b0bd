/*
 * Turns a change to a watched item into stored change notifications, one for each matching active
 * watchlist subscription, and attaches a queued email message for subscriptions that ask for
 * email. PublishNotification first checks every argument. It then loads the subscriptions and
 * builds an in-memory map from each subscription to its own copies of the field changes it should
 * see. Only after all checks pass does it open one transaction in the unit of work, which inserts
 * the notifications, links them to their subscriptions and updates those subscriptions. Any
 * exception is logged and rethrown, so callers get either the created notifications or an error.
 */
namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Web;

    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.EntityModel.PocoEntities;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    /// <summary>
    /// Default implementation of <see cref="INotificationPublisher"/>.
    /// </summary>
    public class DefaultNotificationPublisher : INotificationPublisher
    {
        #region Fields

        /// <summary>
        /// The type safe logger.
        /// </summary>
        private readonly ILogger<DefaultNotificationPublisher> logger;
        
        /// <summary>
        /// The unit of work.
        /// </summary>
        private readonly IUnitOfWork unitOfWork;

        /// <summary>
        /// The date time provider.
        /// </summary>
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// The watchlist subscriptions repository.
        /// </summary>
        private readonly IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository;

        /// <summary>
        /// The change notifications repository;
        /// </summary>
        private readonly IChangeNotificationsRepository changeNotificationsRepository;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultNotificationPublisher"/> class. 
        /// </summary>
        /// <param name="logger">The type safe logger. </param>
        /// <param name="unitOfWork">The unit of work. </param>
        /// <param name="dateTimeProvider">The date time provider. </param>
        /// <param name="watchlistSubscriptionsRepository">The watchlist subscriptions repository. </param>
        /// <param name="changeNotificationsRepository">The change notifications repository.</param>
        public DefaultNotificationPublisher(
            ILogger<DefaultNotificationPublisher> logger,
            IUnitOfWork unitOfWork,
            IDateTimeProvider dateTimeProvider,
            IWatchlistSubscriptionsRepository watchlistSubscriptionsRepository,
            IChangeNotificationsRepository changeNotificationsRepository)
        {
            // Dependencies are kept for the life of the instance and shared by every call to
            // PublishNotification.
            this.logger = logger;
            this.unitOfWork = unitOfWork;
            this.dateTimeProvider = dateTimeProvider;
            this.watchlistSubscriptionsRepository = watchlistSubscriptionsRepository;
            this.changeNotificationsRepository = changeNotificationsRepository;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The publish notification.
        /// </summary>
        /// <param name="authorId">The author id.</param>
        /// <param name="authorUsername">The author username.</param>
        /// <param name="authorFullName">The author full name.</param>
        /// <param name="changedItemIdentifier">The changed item identifier.</param>
        /// <param name="changedItemType">The changed item type.</param>
        /// <param name="dateOfChange">The date of change.</param>
        /// <param name="changes">The changes.</param>
        /// <param name="emailFrom">The email from.</param>
        /// <param name="emailSubject">The email subject.</param>
        /// <param name="emailBody">The email body.</param>
        /// <param name="emailIsHtml">The email is html.</param>
        /// <param name="emailOpenTrackingUrl">The email open tracking url.</param>
        /// <param name="maximumEmailSendAttempts">The maximum email send attempts.</param>
        /// <returns>The list of <see cref="IChangeNotification"/>.</returns>
        public IList<IChangeNotification> PublishNotification(
            long authorId,
            string authorUsername,
            string authorFullName,
            string changedItemIdentifier,
            string changedItemType,
            DateTime dateOfChange,
            List<FieldChange> changes,
            string emailFrom,
            string emailSubject,
            string emailBody,
            bool emailIsHtml,
            string emailOpenTrackingUrl,
            int? maximumEmailSendAttempts)
        {
            // Logging comes before validation, so a rejected request still leaves this debug
            // entry, followed by the error entry from the catch block.
            this.logger.Debug(
                "Publishing notification about changes of {0} item with type {1} requested by {2}",
                changedItemIdentifier,
                changedItemType,
                authorId);
            // Starts empty and is filled inside the transaction. If the specific-field rule
            // filters out every subscription, the transaction adds nothing and this empty list is
            // returned.
            IList<IChangeNotification> newChangeNotifications = new List<IChangeNotification>();
            try
            {
                // Ids of zero or less count as missing. The string checks below reject null, empty
                // and whitespace-only values, except the item type, which only needs to be
                // non-empty.
                if (authorId <= 0)
                {
                    throw new UserIdRequiredException();
                }

                if (string.IsNullOrWhiteSpace(authorUsername))
                {
                    throw new UsernameRequiredException();
                }

                if (string.IsNullOrWhiteSpace(authorFullName))
                {
                    throw new UserFullNameRequiredException();
                }

                if (string.IsNullOrWhiteSpace(changedItemIdentifier))
                {
                    throw new WatchlistSubscriptionItemRequiredException();
                }

                if (string.IsNullOrEmpty(changedItemType))
                {
                    throw new WatchlistSubscriptionItemTypeRequiredException();
                }

                // A change dated after the provider's current time is rejected, while a date equal
                // to Now passes.
                if (dateOfChange > this.dateTimeProvider.Now)
                {
                    throw new InvalidDateOfChangeException(dateOfChange);
                }

                // Every field change must have a positive definition id and a non-empty name and
                // type. The first bad entry stops the whole call before any subscription is
                // loaded.
                if (changes == null || changes.Count == 0)
                {
                    throw new FieldsChangesRequiredException();
                }

                foreach (var fieldChange in changes)
                {
                    if (fieldChange.FieldDefinitionId <= 0)
                    {
                        throw new FieldDefinitionIdRequiredException();
                    }

                    if (string.IsNullOrEmpty(fieldChange.FieldDefinitionName))
                    {
                        throw new FieldDefinitionNameRequiredException();
                    }

                    if (string.IsNullOrEmpty(fieldChange.FieldDefinitionType))
                    {
                        throw new FieldDefinitionTypeRequiredException();
                    }
                }

                // Only active subscriptions watching this identifier and type pair are considered.
                // ToList materialises the result, so the count check and the loop work on one
                // fixed list.
                var watchlistSubscriptions =
                    this.watchlistSubscriptionsRepository.Specify<IWatchlistSubscriptionSpecification>()
                        .SubscribedToWatch(changedItemIdentifier, changedItemType).OnlyActive().ToResult().ToList();
                var subscriptionsChangesMap =
                    new Dictionary<IWatchlistSubscription, List<IFieldChange>>();

                // Having no subscriber is an error rather than an empty result, so publishing for
                // an unwatched item always throws.
                if (watchlistSubscriptions == null || watchlistSubscriptions.Count == 0)
                {
                    throw new WatchlistSubscriptionNotExistException(changedItemIdentifier, changedItemType);
                }

                foreach (var watchlistSubscription in watchlistSubscriptions)
                {
                    // Email arguments are required only when a subscription wants email, and they
                    // are checked for each such subscription before any notification is built. The
                    // attempts limit must be present and positive, which makes reading its Value
                    // when building the message safe.
                    if (watchlistSubscription.IsEmailNotification)
                    {
                        if (string.IsNullOrWhiteSpace(emailFrom))
                        {
                            throw new EmailFromRequiredException();
                        }

                        if (string.IsNullOrWhiteSpace(emailSubject))
                        {
                            throw new EmailSubjectRequiredException();
                        }

                        if (string.IsNullOrWhiteSpace(emailBody))
                        {
                            throw new EmailBodyRequiredException();
                        }

                        if (!maximumEmailSendAttempts.HasValue || maximumEmailSendAttempts.Value <= 0)
                        {
                            throw new MaximumEmailSendAttemptsRequiredException();
                        }
                    }

                    // For specific-field subscriptions, a change is kept when its
                    // FieldDefinitionId matches one of the subscription's chosen fields. With
                    // changes to fields 3, 7 and 9 and chosen fields 7 and 12, only field 7 is
                    // copied. With chosen field 12 alone, nothing matches and the subscription
                    // gets no notification.
                    if (watchlistSubscription.NotifyOnOption == NotifyOnOptionEnumeration.ChangeOnSpecificField)
                    {
                        var subscriptionChanges = new List<IFieldChange>();
                        foreach (var fieldChange in changes)
                        {
                            var specificField =
                                watchlistSubscription.NotifyOnSpecificFields.FirstOrDefault(
                                    f => f.FieldDefinitionId == fieldChange.FieldDefinitionId);
                            if (specificField != null)
                            {
                                // Each subscription gets new FieldChangeEntity copies because each
                                // copy later receives its own RelatedNotification. One object
                                // shared across notifications could point at only one of them.
                                subscriptionChanges.Add(
                                    new FieldChangeEntity
                                    {
                                        FieldDefinitionId = fieldChange.FieldDefinitionId,
                                        FieldDefinitionName = fieldChange.FieldDefinitionName,
                                        FieldDefinitionType = fieldChange.FieldDefinitionType,
                                        UpdatedValue = fieldChange.UpdatedValue,
                                        OldValue = fieldChange.OldValue
                                    });
                            }
                        }

                        if (subscriptionChanges.Count > 0)
                        {
                            // Dictionary.Add throws ArgumentException if the same subscription
                            // instance is already a key; the same holds in the branch below.
                            subscriptionsChangesMap.Add(watchlistSubscription, subscriptionChanges);
                        }
                    }
                    else
                    {
                        // All other notify options receive a copy of every change, with the list
                        // sized to changes.Count up front.
                        var subscriptionChanges = new List<IFieldChange>(changes.Count);
                        foreach (var fieldChange in changes)
                        {
                            subscriptionChanges.Add(
                                new FieldChangeEntity
                                {
                                    FieldDefinitionId = fieldChange.FieldDefinitionId,
                                    FieldDefinitionName = fieldChange.FieldDefinitionName,
                                    FieldDefinitionType = fieldChange.FieldDefinitionType,
                                    UpdatedValue = fieldChange.UpdatedValue,
                                    OldValue = fieldChange.OldValue
                                });
                        }

                        subscriptionsChangesMap.Add(watchlistSubscription, subscriptionChanges);
                    }
                }

                // creating hash algorithm to generate email token
                using (var hashAlgorithm = new SHA1Managed())
                {
                    // One SHA1 instance serves every email in the loop, because ComputeHash starts
                    // fresh on each call. The using block disposes it after the transaction
                    // returns or throws.
                    this.unitOfWork.ExecuteTransactional(
                        () =>
                        {
                            // All inserts and updates for all subscriptions run in a single
                            // transactional call after validation and filtering have finished, so
                            // a validation failure never reaches the repositories.
                            foreach (
                                KeyValuePair<IWatchlistSubscription, List<IFieldChange>> watchlistSubscriptionChange in
                                    subscriptionsChangesMap)
                            {
                                IChangeNotification newChangeNotification = new ChangeNotificationEntity
                                {
                                    AuthorId = authorId,
                                    AuthorUsername = authorUsername,
                                    AuthorFullName = authorFullName,
                                    DateOfChange = dateOfChange,
                                    IsRead = false,
                                    ChangedFields = new List<IFieldChange>(),
                                    NotificationSubscription = watchlistSubscriptionChange.Key
                                };

                                // The back-reference on each field change is set before the
                                // notification is inserted, so the stored field changes point to
                                // their parent.
                                foreach (var fieldChange in watchlistSubscriptionChange.Value)
                                {
                                    fieldChange.RelatedNotification = newChangeNotification;
                                    newChangeNotification.ChangedFields.Add(fieldChange);
                                }

                                if (watchlistSubscriptionChange.Key.IsEmailNotification)
                                {
                                    var uniqueId = Guid.NewGuid();
                                    // A new GUID gives each email a fresh input. SHA1 yields 20
                                    // bytes, which Base64 turns into 28 characters ending in one
                                    // '='. URL encoding then escapes '=', '+' and '/', so the hash
                                    // can be placed in a query string.
                                    var emailHash =
                                        
                                        // Creating a hash for email message. This hash being generated from unique GUID identifier
                                        HttpUtility.UrlEncode(
                                            Convert.ToBase64String(hashAlgorithm.ComputeHash(uniqueId.ToByteArray())));

                                    // The message starts at attempt zero with no error. EmailTo
                                    // comes from the subscription's CreatedByEmail, and
                                    // MaximumAttempts uses the value checked earlier.
                                    // DefaultEmailMessagesProcessor later increments
                                    // CurrentAttempt and records errors, and
                                    // DefaultEmailMessagesFinder lists messages through its
                                    // NotSent query.
                                    IEmailMessage emailMessage = new EmailMessageEntity
                                    {
                                        Body = emailBody,
                                        CurrentAttempt = 0,
                                        ErrorMessage = null,
                                        From = emailFrom,
                                        EmailTo = watchlistSubscriptionChange.Key.CreatedByEmail,
                                        IsHtml = emailIsHtml,
                                        MaximumAttempts = maximumEmailSendAttempts.Value,
                                        Subject = emailSubject,
                                        EmailMessageHash = emailHash,
                                        RelatedNotification = newChangeNotification
                                    };

                                    // The tracking URL is used as a composite format string, with
                                    // the hash passed as argument {0}. A URL without a placeholder
                                    // is stored unchanged. Unescaped braces make string.Format
                                    // throw FormatException, which the catch block logs and
                                    // rethrows.
                                    if (!string.IsNullOrEmpty(emailOpenTrackingUrl))
                                    {
                                        emailMessage.EmailOpenTrackingUrl =
                                            string.Format(emailOpenTrackingUrl, emailHash);
                                    }

                                    newChangeNotification.Emails.Add(emailMessage);
                                }

                                // The notification is inserted and also added to the
                                // subscription's own collection before the subscription is
                                // updated, so both sides of the relation change within the same
                                // transaction.
                                this.changeNotificationsRepository.Insert(newChangeNotification);
                                watchlistSubscriptionChange.Key.ChangeNotifications.Add(newChangeNotification);
                                this.watchlistSubscriptionsRepository.Update(watchlistSubscriptionChange.Key);
                                // Results are collected inside the lambda, so the list holds only
                                // notifications already handed to the repository.
                                newChangeNotifications.Add(newChangeNotification);
                            }
                        });
                }

                this.logger.Debug(
                    "Publishing notification about changes of {0} item with type {1} requested by {2} successfully completed",
                    changedItemIdentifier,
                    changedItemType,
                    authorId);
            }
            catch (Exception exception)
            {
                // Every failure, whether a validation exception or a repository error, is logged
                // once here with its exception.
                this.logger.Error(
                    exception, "Error occured during a adding new change notifications in publish operation.");
                // A bare throw rethrows the original exception with its stack trace, so callers
                // still receive the specific validation exception types raised above.
                throw;
            }

            return newChangeNotifications;
        }
        #endregion
    }
}
