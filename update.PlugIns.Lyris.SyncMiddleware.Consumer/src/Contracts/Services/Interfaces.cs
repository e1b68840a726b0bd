/*
 * Declares the services that take messages from Apache NMS queues and apply them to the CRM. The
 * listener and its initializer are both disposable and work from an IConnectionFactory; the
 * listener also receives the names of the queues. The consumer and parser are generic over the
 * message type, and the parser yields a ParseMessageResult. The validator checks site and message
 * ids, and the processor has one method per message class. The handlers receive an IServiceLocator
 * along with each message. The configuration provider supplies the connection settings, the site
 * id and the names of the triggers to run.
 */
using System;
using System.Collections.Generic;
using Apache.NMS;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Processing;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services
{
    public interface ILyrisEventsListenerInitializer : IDisposable
    {
        void Initialize(IConnectionFactory connectionFactory);
    }

    public interface ILyrisEventsListener : IDisposable
    {
        void Start(IConnectionFactory connectionFactory, IEnumerable<string> queues);
    }

    public interface ILyrisEventsConsumer
    {
        void Consume<TMessage>(TMessage message);
    }

    public interface ILyrisEventsParser
    {
        ParseMessageResult ParseMessage<TMessage>(TMessage message);
    }

    public interface ILyrisEventsValidator
    {
        bool ValidateSiteId(string receivedSiteId);
        bool ValidateMessageId(string messageId);
        bool ValidateMessageId(string messageId, IEnumerable<IBusinessObject> activityExecutions);
    }

    public interface ILyrisEventsProcessor
    {
        void ProcessEmailBounced(BounceDetailsMessage bounceDetailsMessage);
        void ProcessEmailUrlClicked(ClickedDetailsMessage clickedDetailsMessage);
        void ProcessDeliveryStatusMessage(DeliveryStatusMessage deliveryStatusMessage);
        void ProcessRecipientsData(RecipientsDataMessage recipientsDataMessage);
        void ProcessEmailOpenMessage(EmailOpenMessage emailOpenMessage);
        void ProcessContactDataUpdate(ContactDataUpdateMessage contactDataUpdateMessage);
        void ProcessMessageDeleted(MessageDeletedMessage messageDeleted);
        void ProcessSegmentGenerated(SegmentGeneratedMessage segmentGenerated);
    }

    public interface ILyrisEmailEventsHandler
    {
        void Handle(IServiceLocator services, DeliveryStatusMessage deliveryStatusMessage);
        void Handle(IServiceLocator services, RecipientsDataMessage recipientsDataMessage);
        void Handle(IServiceLocator services, EmailOpenMessage emailOpenMessage);
        void Handle(IServiceLocator services, BounceDetailsMessage bounceDetailsMessage);
        void Handle(IServiceLocator services, ClickedDetailsMessage clickedDetailsMessage);
    }

    public interface ILyrisMessageEventsHandler
    {
        void Handle(IServiceLocator services, MessageDeletedMessage messageDeleted);
    }

    public interface ILyrisSegmentEventsHandler
    {
        void Handle(IServiceLocator services, SegmentGeneratedMessage segmentGenerated);
    }

    public interface ILyrisContactUpdateHandler
    {
        /// <summary>
        /// The returned result carries the record uid and field schema that
        /// IRepLyrisTaskCreator.CreateForFailedFieldUpdate also takes, together with the same
        /// DemographicValueType.
        /// </summary>
        LyrisSetFieldByDemographicValueResult SetCrmFieldByLyrisDemographicValue(DemographicValueType demographicValueType, IBusinessObject targetGroupEntity);
        void ProcessLyrisContactStatusActive(IBusinessObject targetGroup);
        void ProcessLyrisContactStatusBounced(IBusinessObject targetGroupEntity);
        void ProcessLyrisContactStatusTrashed(IBusinessObject targetGroup);
        void ProcessLyrisContactStatusUnsubscribed(IBusinessObject targetGroupEntity);
        void HandleDoubleOptin(ContactsUpdateDetailType updateDetail);
    }

    public interface IRepLyrisTaskCreator
    {
        void CreateForFailedFieldUpdate(RecordUid recordToBeAffectedUid, RecordUid targetGroupUid, IFieldSchema crmField, DemographicValueType demographicValue);
        void CreateForUnexpectedErrorDuringFieldUpdate(RecordUid targetGroupUid);
        /// <summary>
        /// The trigger name is a plain string, the same type the Trigger... properties of the
        /// configuration provider return.
        /// </summary>
        void CreateForFailedTriggerExecution(RecordUid targetGroupUid, string triggerName, string lyrisContactStatus);
    }

    public interface ILyrisEventsConsumerConfigurationProvider
    {
        bool Enabled { get; }
        string SiteId { get; }
        LanguageUid EnumeratedValuesLanguage { get; }
        string SyncMiddlewareUri { get; }
        string SyncMiddlewareUsername { get; }
        string SyncMiddlewarePassword { get; }
        string TriggerOnLyrisContactBounced { get; }
        string TriggerOnLyrisContactUnsubscribed { get; }
        string TriggerOnLyrisMessageDeleted { get; }
    }
}
