/*
 * Maps WatchlistSubscriptionEntity, a user's subscription to changes on one watched item, to a
 * table and key sequence whose names pass through MappingKeysWithPrefixHelper.ResolveName. It
 * stores the creator's details, the item's identifier and type, the notify-on option and the
 * delivery flags. It also maps two lazily loaded child collections keyed by
 * WatchlistSubscriptionId, the same column FieldDefinitionEntityMap uses for its reference.
 */
using FluentNHibernate.Mapping;
using System;
using System.Linq;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.Infrastructure.PersistenceModel.NHibernate.UserTypes;
using Belnevo.NotificationsEngine.EntityModel.PocoEntities;

namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    public class WatchlistSubscriptionEntityMap : ClassMap<WatchlistSubscriptionEntity>
    {
        public WatchlistSubscriptionEntityMap()
        {
            Table(MappingKeysWithPrefixHelper.ResolveName("WatchlistSubscriptions"));

            Id(e => e.WatchlistSubscriptionId).Column("WatchlistSubscriptionId").GeneratedBy.Sequence(MappingKeysWithPrefixHelper.ResolveName("WatchSubscrSeq"));
            Map(e => e.CreatedBy).Column("CreatedBy").Not.Nullable();
            Map(e => e.CreatedByUserName).Column("CreatedByUserName").Length(100).Not.Nullable();
            Map(e => e.CreatedByFullName).Column("CreatedByFullName").Length(100).Not.Nullable();
            Map(e => e.CreatedByEmail).Column("CreatedByEmail").Length(100).Not.Nullable();
            Map(e => e.CreatedDate).Column("CreatedDate").Not.Nullable();
            Map(e => e.WatchedItemIdentifier).Column("WatchedItemIdentifier").Length(20).Not.Nullable();
            Map(e => e.WatchedItemType).Column("WatchedItemType").Length(100).Not.Nullable();
            // The enum value is converted to and from the column by the EnumerationType user type,
            // not by NHibernate's default enum handling.
            Map(e => e.NotifyOnOption).Column("NotifyOnOption").Not.Nullable().CustomType<EnumerationType<NotifyOnOptionEnumeration>>();
            Map(e => e.IsActive).Column("IsActive").Not.Nullable().Default("1");
            Map(e => e.IsDashboardNotification).Column("IsDashboardNotification").Not.Nullable().Default("0");
            Map(e => e.IsPopupNotification).Column("IsPopupNotification").Not.Nullable().Default("0");
            Map(e => e.IsEmailNotification).Column("IsEmailNotification").Not.Nullable().Default("0");
            Map(e => e.IsRecordOnlyNotification).Column("IsRecordOnlyNotification").Not.Nullable().Default("0");

            // Because the collection is inverse, the children's many-to-one writes the foreign
            // key. AllDeleteOrphan saves field definitions with the subscription and deletes any
            // that are removed from this collection. Loading sorts them by FieldDefinitionId
            // descending in SQL.
            HasMany<FieldDefinitionEntity>(e => e.NotifyOnSpecificFields).Inverse().LazyLoad()
                                    .Cascade.AllDeleteOrphan()
                                    .OrderBy("FieldDefinitionId DESC")
                                    .KeyColumn("WatchlistSubscriptionId");

            // Cascade.All saves and deletes notifications together with the subscription, but
            // removing a notification from this collection does not delete it.
            HasMany<ChangeNotificationEntity>(e => e.ChangeNotifications).Inverse().LazyLoad().Cascade.All()
                                                .OrderBy("NotificationId DESC")
                                                .KeyColumn("WatchlistSubscriptionId");
        }
    }
}
