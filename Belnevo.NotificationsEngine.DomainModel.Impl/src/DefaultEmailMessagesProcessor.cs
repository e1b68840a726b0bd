namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    using System;
    using System.Linq;

    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.PersistenceModel.Specifications;

    /// <summary>
    /// Default implementation of <see cref="IEmailMessagesProcessor"/>.
    /// </summary>
    public class DefaultEmailMessagesProcessor : IEmailMessagesProcessor
    {
        #region Fields

        /// <summary>
        /// The type safe logger.
        /// </summary>
        private readonly ILogger<DefaultEmailMessagesProcessor> logger;

        /// <summary>
        /// The unit of work.
        /// </summary>
        private readonly IUnitOfWork unitOfWork;

        /// <summary>
        /// The date time provider.
        /// </summary>
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// The email messages repository.
        /// </summary>
        private readonly IEmailMessagesRepository emailMessagesRepository;

        /// <summary>
        /// The change notifications repository.
        /// </summary>
        private readonly IChangeNotificationsRepository changeNotificationsRepository;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultEmailMessagesProcessor"/> class. 
        /// </summary>
        /// <param name="logger">The type safe logger. </param>
        /// <param name="unitOfWork">The unit of work. </param>
        /// <param name="dateTimeProvider">The date time provider. </param>
        /// <param name="emailMessagesRepository">The email messages repository. </param>
        /// <param name="changeNotificationsRepository">The change notifications repository.</param>
        public DefaultEmailMessagesProcessor(
            ILogger<DefaultEmailMessagesProcessor> logger,
            IUnitOfWork unitOfWork,
            IDateTimeProvider dateTimeProvider,
            IEmailMessagesRepository emailMessagesRepository,
            IChangeNotificationsRepository changeNotificationsRepository)
        {
            this.logger = logger;
            this.unitOfWork = unitOfWork;
            this.dateTimeProvider = dateTimeProvider;
            this.emailMessagesRepository = emailMessagesRepository;
            this.changeNotificationsRepository = changeNotificationsRepository;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Confirms email message as failed to send.
        /// </summary>
        /// <param name="emailMessageId">
        /// The email message ID. 
        /// </param>
        /// <param name="errorMessage">
        /// The error message description occurred during operation. 
        /// </param>
        /// <returns>
        /// The confirmed email message with a specified ID. 
        /// </returns>
        public IEmailMessage ConfirmEmailMessageAsFailed(long emailMessageId, string errorMessage)
        {
            this.logger.Debug("Confirm email message {0} as failed to send requested", emailMessageId);
            IEmailMessage confirmedEmailMessage = null;
            try
            {
                // An empty or null description is rejected before any lookup, so a failure is
                // never recorded without a reason.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    throw new EmailErrorMessageRequiredException();
                }

                confirmedEmailMessage = this.emailMessagesRepository.GetById(emailMessageId);
                if (confirmedEmailMessage == null)
                {
                    throw new EmailMessageNotExistException(emailMessageId);
                }

                // A failed send still counts as an attempt, so CurrentAttempt grows by one per
                // call. For example, three failures move it from 0 to 3, and SentTime is left
                // unset.
                this.unitOfWork.ExecuteTransactional(
                    () =>
                        {
                            // The increment happens inside the transactional block, so if Update
                            // throws, the attempt count and error text are applied together or the
                            // call fails as a whole.
                            confirmedEmailMessage.CurrentAttempt++;
                            confirmedEmailMessage.ErrorMessage = errorMessage;
                            this.emailMessagesRepository.Update(confirmedEmailMessage);
                        });
                this.logger.Debug(
                    "Confirm email message {0} as failed to send successfully completed", emailMessageId);
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    exception, "Error occured during a confirming email message as failed to send.");
                throw;
            }

            return confirmedEmailMessage;
        }

        /// <summary>
        /// Confirms email message as successfully sent.
        /// </summary>
        /// <param name="emailMessageId">The email message ID.</param>
        /// <returns>
        /// The confirmed email message with a specified ID.
        /// </returns>
        public IEmailMessage ConfirmEmailMessageAsSuccessfullySent(long emailMessageId)
        {
            this.logger.Debug(
                "Confirm email message {0} as successfully sent requested", emailMessageId);
            IEmailMessage confirmedEmailMessage = null;
            try
            {
                confirmedEmailMessage = this.emailMessagesRepository.GetById(emailMessageId);
                if (confirmedEmailMessage == null)
                {
                    throw new EmailMessageNotExistException(emailMessageId);
                }

                // A successful send also counts as an attempt. A message that failed twice and
                // then went out ends with CurrentAttempt equal to 3 and SentTime set from the
                // provider.
                this.unitOfWork.ExecuteTransactional(
                    () =>
                    {
                        // The time comes from IDateTimeProvider rather than DateTime.Now, so the
                        // stored send time follows whatever clock the provider supplies.
                        confirmedEmailMessage.SentTime = this.dateTimeProvider.Now;
                        confirmedEmailMessage.CurrentAttempt++;
                        this.emailMessagesRepository.Update(confirmedEmailMessage);
                    });
                this.logger.Debug(
                    "Confirm email message {0} as successfully sent successfully completed", emailMessageId);
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    exception, "Error occured during a confirming email message as successfully sent completed.");
                throw;
            }

            return confirmedEmailMessage;
        }

        /// <summary>
        /// Confirms email message as successfully read.
        /// </summary>
        /// <param name="readEmailMessageHash">The email message hash.</param>
        /// <returns>
        /// The confirmed email message with a specified hash.
        /// </returns>
        public IEmailMessage ConfirmEmailMessageAsSuccessfullyRead(string readEmailMessageHash)
        {
            this.logger.Debug(
                "Confirm email message {0} as successfully read requested", readEmailMessageHash);
            IEmailMessage confirmedEmailMessage = null;
            try
            {
                // SingleOrDefault throws if more than one message carries the same hash. The
                // lookup relies on each hash being unique, which the publisher aims for by
                // deriving it from a fresh GUID.
                confirmedEmailMessage = this.emailMessagesRepository.Specify<IEmailMessageSpecification>()
                    .ByHash(readEmailMessageHash)
                    .ToResult()
                    .SingleOrDefault();
                if (confirmedEmailMessage == null)
                {
                    throw new EmailMessageNotFoundByHashException(readEmailMessageHash);
                }

                this.unitOfWork.ExecuteTransactional(
                    () =>
                    {
                        // Reading an e-mail marks the related notification as read, not the e-mail
                        // itself. Every e-mail of that notification therefore counts as read from
                        // this point on.
                        confirmedEmailMessage.RelatedNotification.IsRead = true;
                        this.changeNotificationsRepository.Update(confirmedEmailMessage.RelatedNotification);
                    });
                this.logger.Debug(
                    "Confirm email message {0} as successfully read successfully completed", readEmailMessageHash);
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    exception, "Error occured during a confirming email message as successfully read completed.");
                throw;
            }

            return confirmedEmailMessage;
        }
        #endregion
    }
}
