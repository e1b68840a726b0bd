/*
 * Drives the email path of the notifications engine: subscribers with the email area get queued
 * messages when a change is published, and send results are confirmed against the queue. A message
 * leaves the queue once it is sent or has failed the maximum number of times. A read is confirmed
 * by message hash, which marks the matching inbox notification as read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.ServiceModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    /// <summary>
    /// The collection shares one Engine and database with other test classes, so the queue may hold
    /// their messages, which is why results are filtered by address and id.
    /// </summary>
    [Collection("engine")]
    public class EmailTests
    {
        private readonly Engine engine;
        public EmailTests(Engine engine) { this.engine = engine; }

        /// <summary>
        /// Each call resolves the retriever in its own scope and returns the current unsent queue.
        /// </summary>
        private IList<EmailMessageDto> Unsent() => engine.Call<IEmailMessagesRetriever, RetrieveEmailMessagesToSendResponse>(r => r.RetrieveEmailMessagesToSend()).EmailMessagesToSend;
        private TResult Process<TResult>(Func<IEmailSendProcessor, TResult> call) => engine.Call(call);
        /// <summary>
        /// Every call records one failed send attempt for that message.
        /// </summary>
        private void Fail(long id) => Process(p => p.ConfirmEmailMessageAsFailedToSend(new ConfirmEmailMessageAsFailedToSendRequest { FailedEmailMessageId = id, ErrorMessage = "SMTP refused" }));

        [Fact]
        public void QueueSendFailAndConfirmReadByHash()
        {
            engine.Subscribe(31, "E-1", true);
            engine.Subscribe(32, "E-1", true);
            // User 33 subscribes without the email flag, so only the dashboard gets its
            // notification.
            engine.Subscribe(33, "E-1");
            engine.Publish("E-1", DateTime.Now, 4);

            // Ordering by address puts user31 first, so that one becomes the sent message and
            // user32's becomes the failing one.
            var queued = Unsent().Where(m => m.EmailTo == "user31@example.com" || m.EmailTo == "user32@example.com").OrderBy(m => m.EmailTo).ToList();
            Assert.Equal(2, queued.Count);
            Assert.DoesNotContain(Unsent(), m => m.EmailTo == "user33@example.com");
            var (sent, failing) = (queued[0], queued[1]);
            Assert.Equal("Record changed", sent.Subject);
            // The {0} in the tracking-URL template given by Publish is replaced with the message's
            // hash.
            Assert.Equal("http://127.0.0.1/EmailTracker.ashx?emailMessageHash=" + sent.EmailMessageHash, sent.EmailOpenTrackingUrl);

            Process(p => p.ConfirmEmailMessageAsSuccessfullySent(new ConfirmEmailMessageAsSuccessfullySentRequest { SentEmailMessageId = sent.EmailMessageId }));
            // Two failures stay under the limit of 3 set in Publish, so the failing message is
            // still queued while the sent one is gone.
            for (var i = 0; i < 2; i++) Fail(failing.EmailMessageId);
            Assert.Equal(new[] { failing.EmailMessageId }, Unsent().Where(m => m.EmailMessageId == sent.EmailMessageId || m.EmailMessageId == failing.EmailMessageId).Select(m => m.EmailMessageId));
            // The third failure reaches the limit, and the message leaves the queue.
            Fail(failing.EmailMessageId);
            Assert.DoesNotContain(Unsent(), m => m.EmailMessageId == failing.EmailMessageId);

            Process(p => p.ConfirmEmailMessageAsSuccessfullyRead(new ConfirmEmailMessageAsSuccessfullyReadRequest { ReadEmailMessageHash = sent.EmailMessageHash }));
            // Only user31's notification is marked read, because the hash belongs to that message.
            Assert.Equal(new[] { true, false }, new long[] { 31, 32 }.Select(u => engine.Inbox(u).Single().IsRead));
            // An unknown hash throws rather than being ignored.
            Assert.Throws<EmailMessageNotFoundByHashException>(() => Process(p => p.ConfirmEmailMessageAsSuccessfullyRead(new ConfirmEmailMessageAsSuccessfullyReadRequest { ReadEmailMessageHash = "no-such-hash" })));
        }
    }
}
