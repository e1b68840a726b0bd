/*
 * Maps ChangeNotificationEntity to a prefixed table through FluentNHibernate, with a
 * sequence-generated key, required author and change-date columns, a read flag, a required lazy
 * link to a watchlist subscription, and two lazily loaded child collections keyed by
 * NotificationId.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    using FluentNHibernate.Mapping;

    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.EntityModel.PocoEntities;

    public class ChangeNotificationEntityMap : ClassMap<ChangeNotificationEntity>
    {
        public ChangeNotificationEntityMap()
        {
            // Table and sequence names are resolved when the map is constructed, so the prefix
            // must be set before this runs.
            Table(MappingKeysWithPrefixHelper.ResolveName("ChangeNotifications"));

            // The key comes from a database sequence, which NHibernate reads before inserting the
            // row.
            Id(e => e.NotificationId)
                .Column("NotificationId")
                .GeneratedBy.Sequence(MappingKeysWithPrefixHelper.ResolveName("ChangeNotSeq"));

            Map(e => e.AuthorId)
                .Column("AuthorId")
                .Not.Nullable();

            Map(e => e.AuthorUsername)
                .Column("AuthorUsername")
                .Length(100)
                .Not.Nullable();

            Map(e => e.AuthorFullName)
                .Column("AuthorFullName")
                .Length(100)
                .Not.Nullable();

            Map(e => e.DateOfChange)
                .Column("DateOfChange")
                .Not.Nullable();

            // The default of 0 only shapes generated schema; NHibernate still writes the
            // property's own value on insert.
            Map(e => e.IsRead)
                .Column("IsRead")
                .Default("0")
                .Not.Nullable();

            // Class<> makes the reference load a WatchlistSubscriptionEntity through the
            // WatchlistSubscriptionId column.
            References(e => e.NotificationSubscription)
                .Column("WatchlistSubscriptionId")
                .Not.Nullable()
                .Class<WatchlistSubscriptionEntity>()
                .LazyLoad();

            // Inverse: the changed-field rows own the foreign key, and saving or deleting a
            // notification cascades to them.
            HasMany<FieldChangeEntity>(e => e.ChangedFields).Inverse()
                .LazyLoad()
                .Cascade.All()
                .OrderBy("FieldChangeId DESC")
                .KeyColumn("NotificationId");

            // Emails follow the same inverse, cascading pattern, but without a load order.
            HasMany<EmailMessageEntity>(e => e.Emails).Inverse()
                .LazyLoad()
                .Cascade.All()
                .KeyColumn("NotificationId");
        }
    }
}
