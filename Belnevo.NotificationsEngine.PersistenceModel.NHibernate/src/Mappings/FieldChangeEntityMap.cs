/*
 * Maps FieldChangeEntity, one row per changed field within a change notification, to a table and
 * key sequence whose names pass through MappingKeysWithPrefixHelper.ResolveName.
 */
using System;
using FluentNHibernate.Mapping;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.NotificationsEngine.EntityModel.PocoEntities;

namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    public class FieldChangeEntityMap: ClassMap<FieldChangeEntity>
    {
        public FieldChangeEntityMap()
        {
            Table(MappingKeysWithPrefixHelper.ResolveName("FieldChanges"));

            Id(e => e.FieldChangeId).Column("FieldChangeId").GeneratedBy.Sequence(MappingKeysWithPrefixHelper.ResolveName("FieldChangesSeq"));
            Map(e => e.FieldDefinitionId).Column("FieldDefinitionId").Not.Nullable();
            Map(e => e.FieldDefinitionName).Column("FieldDefinitionName").Length(100).Not.Nullable();
            Map(e => e.FieldDefinitionType).Column("FieldDefinitionType").Length(100).Not.Nullable();
            // Both value columns are nullable, so a change from or to no value can be stored; text
            // over 4000 characters does not fit either column.
            Map(e => e.UpdatedValue).Column("UpdatedValue").Length(4000).Nullable();
            Map(e => e.OldValue).Column("OldValue").Length(4000).Nullable();

            // Every field change must point at a notification, which is loaded lazily.
            References(e => e.RelatedNotification).Column("NotificationId").Not.Nullable().Class<ChangeNotificationEntity>().LazyLoad();
        }
    }
}
