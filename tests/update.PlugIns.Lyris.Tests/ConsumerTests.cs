/*
 * Checks that XML sent to the broker queue reaches the events processor as a typed schema object,
 * chosen by its root element, and that a segment message becomes one refresh call on the business
 * service. The two broker tests share SegmentGenerated. They drain the recorded calls or the
 * host's logged warnings in the order the messages were sent, and each wait is bounded by twenty
 * seconds. The handler test builds its own service container and needs no broker.
 */
using System;
using System.Linq;
using update.Crm.Contracts.Services;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Services;
using Xunit;

namespace update.PlugIns.Lyris.Tests
{
    public class ConsumerTests
    {
        /// <summary>
        /// Wrapped in a SOAP envelope, unlike the bare delivery message of the first test, so both
        /// forms are parsed. Its two details must come back in document order, s1 then s2.
        /// </summary>
        private const string SegmentGenerated =
            "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>" +
            "<ns2:SegmentGeneratedMessage xmlns:ns2=\"http://www.example.org/JMSMessageFormat\" SiteID=\"site\" MailingListID=\"ml7\">" +
            "<ns2:SegmentGeneratedDetail SegmentID=\"s1\" TimeStamp=\"2026-01-02T03:04:05\"/>" +
            "<ns2:SegmentGeneratedDetail SegmentID=\"s2\" TimeStamp=\"2026-01-02T03:04:05\"/>" +
            "</ns2:SegmentGeneratedMessage></SOAP-ENV:Body></SOAP-ENV:Envelope>";

        [BrokerFact]
        public void MessageSentToTheBrokerQueueIsParsedAndDispatchedByEventType()
        {
            // Each call on the processor is recorded as a (method name, arguments) pair in Calls,
            // which the test takes from in order.
            var processor = new Recorder<ILyrisEventsProcessor>();
            using (var host = new BrokerHost(processor.Instance))
            {
                // A bare message in the default namespace with no envelope; its MessageID and
                // delivery time are checked after parsing.
                host.Send("<DeliveryStatusMessage xmlns=\"http://www.example.org/JMSMessageFormat\" SiteID=\"site\" MessageID=\"m1\" MailingListID=\"ml7\">" +
                          "<SentStatus SentStatus=\"true\" DeliveryDateTime=\"2026-01-02T03:04:05\"/></DeliveryStatusMessage>");
                host.Send(SegmentGenerated);

                // The warnings are joined into the failure text, so a broker or parsing problem
                // shows up instead of a bare timeout.
                Assert.True(processor.Calls.TryTake(out var first, TimeSpan.FromSeconds(20)), "no message was consumed from the broker: " + string.Join(" | ", host.Log.Warnings));
                Assert.Equal("ProcessDeliveryStatusMessage", first.Item1);
                var delivery = (DeliveryStatusMessage)first.Item2[0];
                Assert.Equal("m1", delivery.MessageID);
                // DateTime equality ignores Kind, so only the six components must match the
                // attribute.
                Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), delivery.SentStatus.DeliveryDateTime);

                // Messages are consumed in the order sent, so the segment call comes second.
                Assert.True(processor.Calls.TryTake(out var second, TimeSpan.FromSeconds(20)));
                Assert.Equal("ProcessSegmentGenerated", second.Item1);
                var segment = (SegmentGeneratedMessage)second.Item2[0];
                Assert.Equal("ml7", segment.MailingListID);
                Assert.Equal(new[] { "s1", "s2" }, segment.SegmentGeneratedDetail.Select(d => d.SegmentID));
            }
        }

        [BrokerFact]
        public void UnknownOrFailingMessagesAreLoggedAndTheNextMessageIsStillConsumed()
        {
            var processor = new Recorder<ILyrisEventsProcessor>();
            // Every processor call throws, so each valid message is dispatched and then goes down
            // the consumer's error path.
            processor.OnCall = (name, args) => throw new InvalidOperationException("CRM is down");
            using (var host = new BrokerHost(processor.Instance))
            {
                // An unknown root element is only logged and never reaches the processor.
                host.Send("<Unexpected/>");
                host.Send(SegmentGenerated);
                host.Send(SegmentGenerated);

                // Warnings arrive in consumption order: first the unknown type, then one for each
                // failing segment message.
                Assert.True(host.Log.Warnings.TryTake(out var unknown, TimeSpan.FromSeconds(20)), "no message was consumed from the broker: " + string.Join(" | ", host.Log.Warnings));
                Assert.Contains("Unexpected was not an expected message type", unknown);
                Assert.True(host.Log.Warnings.TryTake(out var failed, TimeSpan.FromSeconds(20)));
                Assert.Contains("Unexpected error during consuming", failed);
                // A warning for the third message proves that the exception on the second did not
                // stop the consumer loop.
                Assert.True(host.Log.Warnings.TryTake(out failed, TimeSpan.FromSeconds(20)), "the message after a failing one was not consumed");
                // Both segment messages reached the processor before throwing and the unknown one
                // did not, which gives exactly two calls.
                Assert.Equal(2, processor.Calls.Count);
            }
        }

        [Fact]
        public void SegmentGeneratedRefreshesTheSegmentContactsOfTheMailingList()
        {
            var businessService = new Recorder<ILyrisBusinessService>();
            var services = update.Lib.ComponentModel.ServiceContainerFactory.CreateRootContainer();
            // Handle is given this container, so registering the recorder here is all the wiring
            // the handler gets.
            update.Lib.Extensions.ServiceExtensions.Add(services, businessService.Instance);
            var message = new SegmentGeneratedMessage
            {
                MailingListID = "ml7",
                SegmentGeneratedDetail = new[] { new SegmentGeneratedDetailType { SegmentID = "s1" }, new SegmentGeneratedDetailType { SegmentID = "s2" } }
            };

            new LyrisSegmentEventsHandler().Handle(services, message);

            var call = businessService.Calls.Single();
            Assert.Equal("RefreshSegmentContacts", call.Item1);
            Assert.Equal("ml7", call.Item2[0]);
            // The cast accepts any string sequence, so the handler may pass the segment IDs in any
            // enumerable, but they must be in message order.
            Assert.Equal(new[] { "s1", "s2" }, (System.Collections.Generic.IEnumerable<string>)call.Item2[1]);
        }
    }
}
