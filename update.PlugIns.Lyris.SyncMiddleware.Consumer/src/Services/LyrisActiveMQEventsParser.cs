/*
 * Turns a broker message into a Lyris event type and a deserialized payload object. ParseMessage
 * first gets an id and body text from the message. It then parses the text as XML and unwraps a
 * SOAP envelope when the root is named Envelope. Next it looks up the payload element's local name
 * in a fixed mapping table, which gives both the event type and the class that XmlSerializer
 * should build. Several failures end in a result with event type Unknown and a logged warning
 * instead of an exception: unsupported message objects, XML or deserialization errors, and element
 * names that have no mapping.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Apache.NMS;
using Apache.NMS.ActiveMQ.Commands;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisEventsParser), Scope = "update/Application/CrmBase")]
    internal class LyrisActiveMQEventsParser : ILyrisEventsParser
    {
        private readonly IServiceLocator _services;
        /// <summary>
        /// Each row ties a payload element's local name to its event type and the class
        /// XmlSerializer builds for it. Because GetMapping uses SingleOrDefault, node names must
        /// stay unique, or a lookup of a duplicated name throws. The event type and payload class
        /// come from the same row, so a successful parse always pairs an event type with Data of
        /// that row's class, which is what the consumer's cast relies on.
        /// </summary>
        private static readonly MessageNodeMapping[] MessageNodeMappingMatrix =
        {
            new MessageNodeMapping
            {
                NodeName = "ContactDataUpdateMessage",
                LyrisEventType = LyrisEventType.ContactUpdate,
                MessageType = typeof(ContactDataUpdateMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "RecipientsDataMessage",
                LyrisEventType = LyrisEventType.RecipientsData,
                MessageType = typeof(RecipientsDataMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "DeliveryStatusMessage",
                LyrisEventType = LyrisEventType.DeliveryStatus,
                MessageType = typeof(DeliveryStatusMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "EmailOpenMessage",
                LyrisEventType = LyrisEventType.EmailOpen,
                MessageType = typeof(EmailOpenMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "BounceDetailsMessage",
                LyrisEventType = LyrisEventType.BounceDetails,
                MessageType = typeof(BounceDetailsMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "ClickedDetailsMessage",
                LyrisEventType = LyrisEventType.ClickedDetails,
                MessageType = typeof(ClickedDetailsMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "MessageDeletedMessage",
                LyrisEventType = LyrisEventType.MessageDeleted,
                MessageType = typeof(MessageDeletedMessage)
            },
            new MessageNodeMapping
            {
                NodeName = "SegmentGeneratedMessage",
                LyrisEventType = LyrisEventType.SegmentGenerated,
                MessageType = typeof(SegmentGeneratedMessage)
            }
        };

        public LyrisActiveMQEventsParser(IServiceLocator services)
        {
            _services = services;
        }

        public ParseMessageResult ParseMessage<TMessage>(TMessage message)
        {
            var extracted = ExtractMessage(message);
            // Only ITextMessage or ActiveMQMessage instances pass this check; for anything else no
            // text can be read, so the result is Unknown with Data left null.
            if (!extracted.Success)
            {
                LogWarning("Error during parsing Lyris event message. Message received was not in a supported format.");
                return new ParseMessageResult
                {
                    LyrisEventType = LyrisEventType.Unknown
                };
            }
            var messageContent = extracted.Message;
            LogDebug(
                $"Lyris event message with NMS message id {messageContent.Id} has started being parsed. Message content: {messageContent.Text}");
            var parseMessageResult = ParseSyncMiddlewareMessage(messageContent);
            return new ParseMessageResult
            {
                LyrisEventType = parseMessageResult.LyrisEventType,
                Data = parseMessageResult.Data
            };
        }

        private ParseMessageContentResult ParseSyncMiddlewareMessage(CoreMessage message)
        {
            DeserializeMessageResult parsedXmlMessage;
            // Any exception from XML parsing, envelope unwrapping or XmlSerializer is caught here,
            // so a malformed body produces Unknown instead of an exception.
            try
            {
                parsedXmlMessage = DeserializeMessage(message);
            }
            catch (Exception exception)
            {
                LogWarning(
                    $"Lyris event message with NMS message id {message.Id} parsing failed. Message content: {message.Text}.",
                    exception);
                return new ParseMessageContentResult {LyrisEventType = LyrisEventType.Unknown};
            }
            switch (parsedXmlMessage.Outcome)
            {
                case DeserializeMessageOutcome.Success:
                {
                    LogDebug(
                        $"Lyris event message with NMS message id {message.Id} and type {parsedXmlMessage.LyrisEventType} was successfully parsed.");
                    return new ParseMessageContentResult
                    {
                        LyrisEventType = parsedXmlMessage.LyrisEventType,
                        Data = parsedXmlMessage.Data
                    };
                }
                case DeserializeMessageOutcome.MessageTypeNotExpected:
                {
                    // Ignore unknown messages
                    LogWarning(
                        $"{parsedXmlMessage.ReceivedMessageType} was not an expected message type for Lyris event with NMS message id {message.Id}. Message content: {message.Text}");
                    return new ParseMessageContentResult
                    {
                        LyrisEventType = LyrisEventType.Unknown
                    };
                }
                // Reached only if DeserializeMessageOutcome gains a value that has no case in this
                // switch.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static DeserializeMessageResult DeserializeMessage(CoreMessage message)
        {
            var xDocument = ParseToXDocument(message);
            // Only the root's local name is compared, so an Envelope element in any namespace, or
            // in none, is treated as a SOAP envelope. Example: a SOAP-ENV:Envelope root whose Body
            // holds an EmailOpenMessage element yields that element, which maps to
            // LyrisEventType.EmailOpen and is deserialized as EmailOpenMessage.
            var xElement = xDocument.Root.Name.LocalName == "Envelope"
                ? ExtractMessageElementFromEnvelopedMessage(xDocument)
                : xDocument.Root;
            
            var rootNodeName = xElement.Name.LocalName;
            var mapping = GetMapping(rootNodeName);
            // When no row matches, nothing is deserialized and the result holds Data null, Outcome
            // MessageTypeNotExpected, event type Unknown and the unmatched name for the warning.
            // Example: a root named FooMessage gives ReceivedMessageType "FooMessage".
            var deserialized = mapping != null ? XmlDeserializeFromString(xElement, mapping.MessageType) : null;
            return new DeserializeMessageResult
            {
                Data = deserialized,
                Outcome = mapping != null
                    ? DeserializeMessageOutcome.Success
                    : DeserializeMessageOutcome.MessageTypeNotExpected,
                LyrisEventType = mapping?.LyrisEventType ?? LyrisEventType.Unknown,
                ReceivedMessageType = rootNodeName
            };
        }

        private static XDocument ParseToXDocument(CoreMessage message)
        {
            var xDocument = XDocument.Parse(message.Text);
            // XDocument.Parse already throws XmlException on text that is not well-formed XML;
            // that exception and this DataException are both caught in ParseSyncMiddlewareMessage.
            if (xDocument.Root == null)
            {
                throw new DataException($"XML Message has no root. Message text: {message.Text}");
            }
            return xDocument;
        }
        
        private static XElement ExtractMessageElementFromEnvelopedMessage(XDocument doc)
        {
            var nsMan = new XmlNamespaceManager(new NameTable());
            nsMan.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            nsMan.AddNamespace("ns2", "http://www.example.org/JMSMessageFormat");
                        
            // The prefix resolves through the namespace manager, so Body is matched by its
            // namespace URI and not by the prefix the sender used. Descendants() runs in document
            // order, so First() takes the first element inside Body, which is the payload element.
            // A missing Body makes XPathSelectElement return null, and an empty Body makes First()
            // throw; the catch in ParseSyncMiddlewareMessage handles both exceptions.
            return doc.Root.XPathSelectElement("SOAP-ENV:Body", nsMan).Descendants().First();
        }

        private static ExtractMessageContentResult ExtractMessage<TMessage>(TMessage message)
        {
            // ITextMessage is tested first, so a text message is read through its Text property;
            // any other ActiveMQMessage has its raw Content bytes decoded as UTF-8.
            var textMessage = message as ITextMessage;
            if (textMessage != null)
            {
                return new ExtractMessageContentResult
                {
                    Success = true,
                    Message = new CoreMessage
                    {
                        Id = textMessage.NMSMessageId,
                        Text = textMessage.Text
                    }
                };
            }
            var activeMQMessage = message as ActiveMQMessage;
            if (activeMQMessage != null)
            {
                var content = activeMQMessage.Content;
                var contentAsString = Encoding.UTF8.GetString(content);
                return new ExtractMessageContentResult
                {
                    Success = true,
                    Message = new CoreMessage
                    {
                        Id = activeMQMessage.NMSMessageId,
                        Text = contentAsString
                    }
                };
            }
            return new ExtractMessageContentResult
            {
                Success = false
            };
        }
        
        private static MessageNodeMapping GetMapping(string rootNodeName)
        {
            // The match is exact, case-sensitive string equality on the local name, and null is
            // returned when no row matches.
            return MessageNodeMappingMatrix.SingleOrDefault(item => item.NodeName == rootNodeName);
        }

        private static object XmlDeserializeFromString(XNode element, Type type)
        {
            // The serializer reads the element through an XmlReader, so the payload element acts
            // as its document root; any exception thrown by Deserialize is caught by the try in
            // ParseSyncMiddlewareMessage.
            var serializer = new XmlSerializer(type);
            using (var reader = element.CreateReader())
            {
                return serializer.Deserialize(reader);
            }
        }

        private void LogDebug(string text)
        {
            // The logger is resolved from the service locator on each call instead of being held
            // in a field.
            _services.Get<ILyrisLogger>().Debug(text);
        }

        private void LogWarning(string text)
        {
            _services.Get<ILyrisLogger>().Warning(text);
        }
        
        private void LogWarning(string text, Exception exception)
        {
            _services.Get<ILyrisLogger>().Warning(text, exception);
        }

        /// <summary>
        /// Carries the broker message id and body text through parsing so that every log line can
        /// name the message.
        /// </summary>
        private class CoreMessage
        {
            public string Text { get; set; }
            public string Id { get; set; }
        }

        private class ExtractMessageContentResult
        {
            public CoreMessage Message { get; set; }
            public bool Success { get; set; }
        }

        private class ParseMessageContentResult
        {
            public LyrisEventType LyrisEventType { get; set; }
            public object Data { get; set; }
        }

        private class MessageNodeMapping
        {
            public string NodeName { get; set; }
            public LyrisEventType LyrisEventType { get; set; }
            public Type MessageType { get; set; }
        }

        private enum DeserializeMessageOutcome
        {
            Success,
            MessageTypeNotExpected
        }

        private class DeserializeMessageResult
        {
            public DeserializeMessageOutcome Outcome { get; set; }
            public LyrisEventType LyrisEventType { get; set; }
            public string ReceivedMessageType { get; set; }
            public object Data { get; set; }
        }
    }
}
