namespace Belnevo.NotificationsEngine.DomainModel.Impl
{
    using System;
    using System.Collections.Generic;

    using Belnevo.Infrastructure.Diagnostics.Logging;
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.PersistenceModel.Repositories;

    /// <summary>
    /// The default notifications manager.
    /// </summary>
    public class DefaultNotificationsManager : INotificationsManager
    {
        #region Fields

        /// <summary>
        /// The type safe logger.
        /// </summary>
        private readonly ILogger<DefaultNotificationsManager> logger;

        /// <summary>
        /// The unit of work.
        /// </summary>
        private readonly IUnitOfWork unitOfWork;

        /// <summary>
        /// The change notifications repository.
        /// </summary>
        private readonly IChangeNotificationsRepository changeNotificationsRepository;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultNotificationsManager"/> class. 
        /// </summary>
        /// <param name="logger">The type safe logger. </param>
        /// <param name="unitOfWork">The unit of work. </param>
        /// <param name="changeNotificationsRepository">The change notifications repository.</param>
        public DefaultNotificationsManager(
            ILogger<DefaultNotificationsManager> logger,
            IUnitOfWork unitOfWork,
            IChangeNotificationsRepository changeNotificationsRepository)
        {
            this.logger = logger;
            this.unitOfWork = unitOfWork;
            this.changeNotificationsRepository = changeNotificationsRepository;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Marks all passed notifications as read or unread and returns them.
        /// </summary>
        /// <param name="owner">The notifications owner ID.</param>
        /// <param name="notifications">The notifications list to mark.</param>
        /// <param name="isRead">The is read.</param>
        /// <returns>
        ///  The list of <see cref="IChangeNotification"/>.
        /// </returns>
        public IList<IChangeNotification> MarkAsRead(
            long owner,
            List<long> notifications,
            bool isRead)
        {
            this.logger.Debug("Mark as read requested by {0}", owner);
            IList<IChangeNotification> markedChangeNotifications = new List<IChangeNotification>();
            try
            {
                this.logger.Debug(
                    "Marking notifications as read requested by {0} successfully completed", owner);
                // Every id is checked before anything is changed. One missing id, or one
                // notification owned by someone else, fails the whole call and leaves all of them
                // unchanged.
                foreach (var notificationId in notifications)
                {
                    var notification = this.changeNotificationsRepository.GetById(notificationId);
                    if (notification == null)
                    {
                        throw new ChangeNotificationNotFoundException(notificationId);
                    }

                    // Ownership means the notification's subscription was created by this owner.
                    // Any other owner is refused even when the notification exists.
                    if (notification.NotificationSubscription.CreatedBy != owner)
                    {
                        throw new ChangeNotificationAccessDeniedException(notificationId, owner);
                    }
                    
                    // Duplicate ids are not filtered out, so the same notification can appear more
                    // than once in the returned list and be updated more than once.
                    markedChangeNotifications.Add(notification);
                }

                // All updates run in one transactional call, setting IsRead to the given value, so
                // the call can mark notifications read or unread. An empty list returns an empty
                // result without any update.
                this.unitOfWork.ExecuteTransactional(
                    () =>
                        {
                            foreach (var changeNotification in markedChangeNotifications)
                            {
                                changeNotification.IsRead = isRead;
                                this.changeNotificationsRepository.Update(changeNotification);
                            }
                        });
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    exception, "Error occured during a marking change notifications as read.");
                throw;
            }

            return markedChangeNotifications;
        }
        #endregion
    }
}
