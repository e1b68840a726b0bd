/*
 * Maps EmailMessageEntity to a table and key sequence whose names pass through
 * MappingKeysWithPrefixHelper.ResolveName, one row per email tied to a change notification.
 * Columns hold the message content, the send result and retry counters, and the notification link
 * is a lazily loaded many-to-one.
 */
using System;
using FluentNHibernate.Mapping;
using Belnevo.NotificationsEngine.EntityModel;
using Belnevo.NotificationsEngine.EntityModel.PocoEntities;

namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    public class EmailMessageEntityMap: ClassMap<EmailMessageEntity>
    {
        public EmailMessageEntityMap()
        {
            Table(MappingKeysWithPrefixHelper.ResolveName("EmailMessages"));

            Id(e => e.EmailMessageId).Column("EmailMessageId").GeneratedBy.Sequence(MappingKeysWithPrefixHelper.ResolveName("EmailMsgSeq"));
            Map(e => e.From).Column("EmailFrom").Length(250).Not.Nullable();
            Map(e => e.EmailTo).Column("EmailTo").Length(250).Not.Nullable();
            Map(e => e.Subject).Column("Subject").Length(250).Not.Nullable();
            Map(e => e.Body).Column("Body").Length(4000).Not.Nullable();
            // These defaults apply only to generated schema; on insert, NHibernate writes the
            // entity's own property value for every mapped column.
            Map(e => e.IsHtml).Column("IsHtml").Default("1").Not.Nullable();
            Map(e => e.SentTime).Column("SentTime").Nullable();
            Map(e => e.ErrorMessage).Column("ErrorMessage").Length(4000).Nullable();
            Map(e => e.CurrentAttempt).Column("CurrentAttempt").Default("0").Not.Nullable();
            Map(e => e.MaximumAttempts).Column("MaximumAttempts").Default("3").Not.Nullable();
            Map(e => e.EmailOpenTrackingUrl).Column("EmailOpenTrackingUrl").Length(2000).Nullable();
            Map(e => e.EmailMessageHash).Column("EmailMessageHash").Length(100).Not.Nullable();

            // NotificationId is required, and the related notification is loaded only when the
            // property is first read.
            References(e => e.RelatedNotification).Column("NotificationId").Not.Nullable().Class<ChangeNotificationEntity>().LazyLoad();
        }
    }
}
