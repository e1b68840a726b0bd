using System;
using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.DomainModel;
using Belnevo.NotificationsEngine.EntityModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class EmailTests
    {
        private readonly Engine engine;
        public EmailTests(Engine engine) { this.engine = engine; }

        private IList<IEmailMessage> Unsent() => engine.Call<IEmailMessagesFinder, IList<IEmailMessage>>(f => f.GetEmailMessagesReadyToSend());
        private IEmailMessage Process(Func<IEmailMessagesProcessor, IEmailMessage> call) => engine.Call(call);

        [Fact]
        public void QueueSendFailAndConfirmReadByHash()
        {
            engine.Subscribe(31, "E-1", true);
            engine.Subscribe(32, "E-1", true);
            engine.Subscribe(33, "E-1");
            engine.Publish("E-1", DateTime.Now, 4);

            var queued = Unsent().Where(m => m.EmailTo == "user31@example.com" || m.EmailTo == "user32@example.com").OrderBy(m => m.EmailTo).ToList();
            Assert.Equal(2, queued.Count);
            Assert.DoesNotContain(Unsent(), m => m.EmailTo == "user33@example.com");
            var (sent, failing) = (queued[0], queued[1]);
            Assert.Equal("Record changed", sent.Subject);
            Assert.Equal("http://127.0.0.1/EmailTracker.ashx?emailMessageHash=" + sent.EmailMessageHash, sent.EmailOpenTrackingUrl);

            Assert.NotNull(Process(p => p.ConfirmEmailMessageAsSuccessfullySent(sent.EmailMessageId)).SentTime);
            for (var i = 0; i < 2; i++) Process(p => p.ConfirmEmailMessageAsFailed(failing.EmailMessageId, "SMTP refused"));
            Assert.Equal(new[] { failing.EmailMessageId }, Unsent().Where(m => m.EmailMessageId == sent.EmailMessageId || m.EmailMessageId == failing.EmailMessageId).Select(m => m.EmailMessageId));
            Process(p => p.ConfirmEmailMessageAsFailed(failing.EmailMessageId, "SMTP refused"));
            Assert.DoesNotContain(Unsent(), m => m.EmailMessageId == failing.EmailMessageId);

            Process(p => p.ConfirmEmailMessageAsSuccessfullyRead(sent.EmailMessageHash));
            Assert.Equal(new[] { true, false }, new long[] { 31, 32 }.Select(u => engine.Call<INotificationsRetriever, IList<IChangeNotification>>(r => r.RetrieveAllNotifications(u, false, null)).Single().IsRead));
            Assert.Throws<EmailMessageNotFoundByHashException>(() => Process(p => p.ConfirmEmailMessageAsSuccessfullyRead("no-such-hash")));
        }
    }
}
