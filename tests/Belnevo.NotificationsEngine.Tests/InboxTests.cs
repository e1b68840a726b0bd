/*
 * Tests the notification inbox channels for owner 21: the full list, recent notifications within a
 * number of days, today's notifications, and marking a notification as read, including refusal for
 * another owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.ServiceModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class InboxTests
    {
        private readonly Engine engine;
        public InboxTests(Engine engine) { this.engine = engine; }

        /// <summary>
        /// PeriodInDays sets how many days back a notification still counts as recent.
        /// </summary>
        private IList<long> Recent(int days) => engine.Call<IChangeNotificationsInbox, RetrieveAllMyRecentNotificationsResponse>(i =>
            i.RetrieveAllMyRecentNotifications(new RetrieveAllMyRecentNotificationsRequest { InboxOwner = 21, PeriodInDays = days })).AllMyRecentNotifications.Select(n => n.NotificationId).ToList();

        private IList<long> Today() => engine.Call<IChangeNotificationsInbox, RetrieveAllMyTodayNotificationsResponse>(i =>
            i.RetrieveAllMyTodayNotifications(new RetrieveAllMyTodayNotificationsRequest { InboxOwner = 21 })).AllMyTodayNotifications.Select(n => n.NotificationId).ToList();

        private MarkNotificationsAsReadResponse MarkRead(long owner, long id) => engine.Call<IChangeNotificationsManager, MarkNotificationsAsReadResponse>(m =>
            m.MarkNotificationsAsRead(new MarkNotificationsAsReadRequest { Owner = owner, Notifications = new List<long> { id }, IsRead = true }));

        [Fact]
        public void ReadAllRecentAndTodayAndMarkOneRead()
        {
            engine.Subscribe(21, "I-1");
            // Dated five days before today's midnight, it falls outside a 3-day window and inside
            // a 7-day one.
            var old = engine.Publish("I-1", DateTime.Today.AddDays(-5), 1).Single().NotificationId;
            var now = engine.Publish("I-1", DateTime.Now, 2).Single().NotificationId;

            // The inbox lists the newest notification first.
            Assert.Equal(new[] { now, old }, engine.Inbox(21).Select(n => n.NotificationId));
            Assert.Equal(new[] { now }, Recent(3));
            Assert.Equal(new[] { now, old }, Recent(7));
            Assert.Equal(new[] { now }, Today());
            // A period of 0 days is rejected.
            Assert.Throws<InvalidPeriodInDaysException>(() => Recent(0));

            // User 22 does not own this notification, so marking it is denied.
            Assert.Throws<ChangeNotificationAccessDeniedException>(() => MarkRead(22, now));
            Assert.True(MarkRead(21, now).MarkedNotifications.Single().IsRead);
            Assert.Equal(new[] { old }, engine.Inbox(21, true).Select(n => n.NotificationId));
            // Once the only notification from today is read, Today returns nothing, so it lists
            // only unread notifications.
            Assert.Empty(Today());
        }
    }
}
