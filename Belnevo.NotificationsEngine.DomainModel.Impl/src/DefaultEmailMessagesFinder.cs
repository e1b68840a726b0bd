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
    /// Default implementation of <see cref="IEmailMessagesFinder"/>.
    /// </summary>
    public class DefaultEmailMessagesFinder : IEmailMessagesFinder
    {
        #region Fields

        /// <summary>
        /// The type safe logger.
        /// </summary>
        private readonly ILogger<DefaultEmailMessagesFinder> logger;

        /// <summary>
        /// The email messages repository.
        /// </summary>
        private readonly IEmailMessagesRepository emailMessagesRepository;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultEmailMessagesFinder"/> class. 
        /// </summary>
        /// <param name="logger">The type safe logger. </param>
        /// <param name="emailMessagesRepository">The email messages repository. </param>
        public DefaultEmailMessagesFinder(
            ILogger<DefaultEmailMessagesFinder> logger,
            IEmailMessagesRepository emailMessagesRepository)
        {
            this.logger = logger;
            this.emailMessagesRepository = emailMessagesRepository;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The get email messages ready to send.
        /// </summary>
        /// <returns>
        /// The list of <see cref="IEmailMessage"/>.
        /// </returns>
        public IList<IEmailMessage> GetEmailMessagesReadyToSend()
        {
            this.logger.Debug("Getting email messages that ready to send requested");
            // Starts as an empty list so a caller never gets null back, though any failure below
            // is rethrown and this value is then not returned.
            IList<IEmailMessage> resultCollection = new List<IEmailMessage>();
            try
            {
                // The list is built with ToList before the method returns, so callers get a
                // finished list rather than a deferred query against the repository.
                resultCollection =
                    this.emailMessagesRepository.Specify<IEmailMessageSpecification>()
                        .NotSent().ToResult().ToList();
                this.logger.Debug(
                    "Getting email messages that ready to send completed");
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    exception, "Error occured during a getting email messages that ready to send.");
                // The error is logged here and then rethrown unchanged, so the caller still sees
                // the original exception and its stack trace.
                throw;
            }

            return resultCollection;
        }
        #endregion
    }

}
