/*
 * Maps FieldDefinitionEntity, a field that a watchlist subscription is limited to, to a table and
 * key sequence whose names pass through MappingKeysWithPrefixHelper.ResolveName.
 */
using System;
using FluentNHibernate.Mapping;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.NotificationsEngine.EntityModel.PocoEntities;

namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    public class FieldDefinitionEntityMap : ClassMap<FieldDefinitionEntity>
    {
        public FieldDefinitionEntityMap()
        {
            Table(MappingKeysWithPrefixHelper.ResolveName("WatchSubscrFlds"));

            // The surrogate key is separate from FieldDefinitionId, and nothing here makes
            // FieldDefinitionId unique, so one field id can appear under several subscriptions.
            Id(e => e.FieldDefinitionPrimaryKey).Column("FieldDefinitionPrimaryKey").GeneratedBy.Sequence(MappingKeysWithPrefixHelper.ResolveName("WatchSubscrFieldSeq"));
            Map(e => e.FieldDefinitionId).Column("FieldDefinitionId").Not.Nullable();
            Map(e => e.FieldDefinitionName).Column("FieldDefinitionName").Length(100).Not.Nullable();
            Map(e => e.FieldDefinitionType).Column("FieldDefinitionType").Length(100).Not.Nullable();

            // This many-to-one writes the WatchlistSubscriptionId foreign key, because the
            // subscription's NotifyOnSpecificFields collection is mapped as inverse.
            References(e => e.RelatedWatchlistSubscription).Column("WatchlistSubscriptionId").Not.Nullable().Class<WatchlistSubscriptionEntity>().LazyLoad();
        }
    }
}
