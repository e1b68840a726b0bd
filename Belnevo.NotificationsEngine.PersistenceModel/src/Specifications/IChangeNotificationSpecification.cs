/*
 * Declares chainable filters for change notifications. Every method returns
 * IChangeNotificationSpecification, so calls compose, as in
 * OnlyActive().OwnedBy(7).ChangedAfter(start). The filters cover state, time, owner and author,
 * watch item, changed fields and notification channels.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.Specifications
{
    using System;

    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Filters of change notifications; each call narrows the query and returns the specification.
    /// </summary>
    public interface IChangeNotificationSpecification : ISpecification<IChangeNotification, long>
    {
        IChangeNotificationSpecification OnlyActive();

        IChangeNotificationSpecification OnlyUnread();

        IChangeNotificationSpecification OnlyRead();

        /// <summary>
        /// ChangedAfter and ChangedBefore can be chained to bound a time range from both ends.
        /// </summary>
        IChangeNotificationSpecification ChangedAfter(DateTime value);

        IChangeNotificationSpecification ChangedBefore(DateTime value);

        IChangeNotificationSpecification OwnedBy(long ownerId);

        IChangeNotificationSpecification AuthoredBy(long authorId);

        IChangeNotificationSpecification RelatedToWatchItemType(string watchItemType);

        IChangeNotificationSpecification RelatedToWatchItemIdentifier(string watchItemIdentifier);

        IChangeNotificationSpecification WithChangedFields(long[] changedFields);

        /// <summary>
        /// Takes one nullable flag per channel, unlike IsDashboardNotification below, which takes a
        /// plain bool.
        /// </summary>
        IChangeNotificationSpecification WithOneOfNotificationOption(bool? isDashboardNotification, bool? isPopupNotification, bool? isEmailNotification, bool? isRecordOnlyNotification);

        IChangeNotificationSpecification IsDashboardNotification(bool isDashboardNotification);
    }
}
