/*
 * Sends each broker message to the matching handler on the events processor. Consume asks the
 * parser for an event type and payload. For each known type, it calls ProcessEvent with the
 * payload class and a lambda naming the processor method. ProcessEvent resolves the processor and
 * checks the payload's type before calling that method. Unknown events are dropped here because
 * the parser has already logged why; exceptions from the type check or from a processor method go
 * back to Consume's caller, and the ActiveMQ listener catches and logs them.
 */
using System;
using System.Data;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisEventsConsumer), Scope = "update/Application/CrmBase")]
    internal class LyrisEventsConsumer : ILyrisEventsConsumer
    {
        private readonly IServiceLocator _services;

        public LyrisEventsConsumer(IServiceLocator services)
        {
            _services = services;
        }

        public void Consume<TMessage>(TMessage message)
        {
            // The parser is resolved for each message. For the failures it handles, it returns
            // Unknown instead of throwing, so those messages end in the Unknown case below.
            var parsedMessageResult = _services
                .Get<ILyrisEventsParser>()
                .ParseMessage(message);
            var data = parsedMessageResult.Data;
            switch (parsedMessageResult.LyrisEventType)
            {
                case LyrisEventType.ContactUpdate:
                    ProcessEvent<ContactDataUpdateMessage>(data,
                        (lyrisEventsProcessor, contactDataUpdate) =>
                            lyrisEventsProcessor.ProcessContactDataUpdate(contactDataUpdate));
                    break;
                case LyrisEventType.RecipientsData:
                    ProcessEvent<RecipientsDataMessage>(data,
                        (lyrisEventsProcessor, recipientsData) =>
                            lyrisEventsProcessor.ProcessRecipientsData(recipientsData));
                    break;
                case LyrisEventType.DeliveryStatus:
                    ProcessEvent<DeliveryStatusMessage>(data,
                        (lyrisEventsProcessor, deliveryStatusType) =>
                            lyrisEventsProcessor.ProcessDeliveryStatusMessage(deliveryStatusType));
                    break;
                case LyrisEventType.EmailOpen:
                    ProcessEvent<EmailOpenMessage>(data,
                        (lyrisEventsProcessor, openEvents) =>
                            lyrisEventsProcessor.ProcessEmailOpenMessage(openEvents));
                    break;
                case LyrisEventType.ClickedDetails:
                    ProcessEvent<ClickedDetailsMessage>(data,
                        (lyrisEventsProcessor, clickedDetails) =>
                            lyrisEventsProcessor.ProcessEmailUrlClicked(clickedDetails));
                    break;
                case LyrisEventType.BounceDetails:
                    ProcessEvent<BounceDetailsMessage>(data,
                        (lyrisEventsProcessor, bounceDetails) =>
                            lyrisEventsProcessor.ProcessEmailBounced(bounceDetails));
                    break;
                case LyrisEventType.MessageDeleted:
                    ProcessEvent<MessageDeletedMessage>(data,
                        (lyrisEventsProcessor, messageDeleted) =>
                            lyrisEventsProcessor.ProcessMessageDeleted(messageDeleted));
                    break;
                case LyrisEventType.SegmentGenerated:
                    ProcessEvent<SegmentGeneratedMessage>(data, (lyrisEventsProcessor, segmentGenerated) =>
                        lyrisEventsProcessor.ProcessSegmentGenerated(segmentGenerated));
                    break;
                case LyrisEventType.Unknown:
                    // Ignore unknown messages
                    break;
                // Thrown for any enum value with no case above, so a new event type needs both a
                // case here and a row in the parser's mapping table.
                default:
                    throw new ArgumentOutOfRangeException(nameof(parsedMessageResult.LyrisEventType),
                        parsedMessageResult.LyrisEventType, "Unexpected LyrisEventType");
            }
        }

        private void ProcessEvent<T>(object data, Action<ILyrisEventsProcessor, T> processAction) where T : class
        {
            // The processor is resolved for each event and not cached.
            var processor = _services.Get<ILyrisEventsProcessor>();
            var message = CastData<T>(data);
            processAction.Invoke(processor, message);
        }

        private static T CastData<T>(object data) where T : class
        {
            // The as-cast yields null both when data is null and when it is another type, so
            // either mismatch becomes a DataException. Example: a ContactUpdate result whose Data
            // is a RecipientsDataMessage fails here before processAction runs.
            var message = data as T;
            if (message == null)
            {
                throw new DataException(
                    $"Parsed data returned from Lyris Event Parser do not match the Lyris event type retrieved");
            }
            return message;
        }
    }
}
