using System;
using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.DomainModel;
using Belnevo.NotificationsEngine.EntityModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class InboxTests
    {
        private readonly Engine engine;
        public InboxTests(Engine engine) { this.engine = engine; }

        private IList<long> Ids(Func<INotificationsRetriever, IList<IChangeNotification>> call) =>
            engine.Call<INotificationsRetriever, IList<IChangeNotification>>(call).Select(n => n.NotificationId).ToList();

        [Fact]
        public void ReadAllRecentAndTodayAndMarkOneRead()
        {
            engine.Subscribe(21, "I-1");
            var old = engine.Publish("I-1", DateTime.Today.AddDays(-5), 1).Single().NotificationId;
            var now = engine.Publish("I-1", DateTime.Now, 2).Single().NotificationId;

            Assert.Equal(new[] { now, old }, Ids(r => r.RetrieveAllNotifications(21, false, null)));
            Assert.Equal(new[] { now }, Ids(r => r.RetrieveAllMyRecentNotifications(21, 3)));
            Assert.Equal(new[] { now, old }, Ids(r => r.RetrieveAllMyRecentNotifications(21, 7)));
            Assert.Equal(new[] { now }, Ids(r => r.RetrieveAllMyTodayNotifications(21)));
            Assert.Throws<InvalidPeriodInDaysException>(() => Ids(r => r.RetrieveAllMyRecentNotifications(21, 0)));

            Assert.Throws<ChangeNotificationAccessDeniedException>(() =>
                engine.Call<INotificationsManager, IList<IChangeNotification>>(m => m.MarkAsRead(22, new List<long> { now }, true)));
            engine.Call<INotificationsManager, IList<IChangeNotification>>(m => m.MarkAsRead(21, new List<long> { now }, true));
            Assert.Equal(new[] { old }, Ids(r => r.RetrieveAllNotifications(21, true, null)));
            Assert.Empty(Ids(r => r.RetrieveAllMyTodayNotifications(21)));
        }
    }
}
