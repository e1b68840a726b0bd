using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.DomainModel;
using Belnevo.NotificationsEngine.EntityModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class SubscriptionTests
    {
        private readonly Engine engine;
        public SubscriptionTests(Engine engine) { this.engine = engine; }

        /// <summary>Each watcher as "user:option:fields:dashboard/popup", read inside the call's unit of work.</summary>
        private IList<string> Watchers(string item) =>
            engine.Call<IWatchlistSubscriptionsFinder, IList<string>>(f => f.GetItemRelatedSubscriptions(item, "Company").OrderBy(w => w.CreatedBy)
                .Select(w => $"{w.CreatedBy}:{w.NotifyOnOption.ShortName}:{string.Join(",", w.NotifyOnSpecificFields.Select(d => d.FieldDefinitionId))}:{w.IsDashboardNotification}/{w.IsPopupNotification}").ToList());

        [Fact]
        public void SubscribeListUpdateAndUnsubscribe()
        {
            engine.Subscribe(1, "S-1", false, 7, 8);
            engine.Subscribe(2, "S-1");

            Assert.Equal(new[] { "1:ChangeOnSpecificField:8,7:True/False", "2:EveryChange::True/False" }, Watchers("S-1"));

            Assert.Throws<WatchlistSubscriptionAlreadyExistException>(() => engine.Subscribe(1, "S-1"));

            engine.Call<IWatchlistSubscriber, IWatchlistSubscription>(s => s.UpdateSubscription(1, "S-1", "Company",
                NotifyOnOptionEnumeration.EveryChange, false, true, false, false, null));
            Assert.Equal("1:EveryChange::False/True", Watchers("S-1")[0]);

            Assert.True(engine.Call<IWatchlistSubscriber, bool>(s => s.Unsubscribe(1, "S-1", "Company")));
            Assert.Equal(new[] { "2:EveryChange::True/False" }, Watchers("S-1"));
            Assert.Throws<WatchlistSubscriptionNotExistException>(() => engine.Call<IWatchlistSubscriber, bool>(s => s.Unsubscribe(1, "S-1", "Company")));
        }

        [Fact]
        public void SubscriptionWithoutAnyNotificationAreaIsRefused()
        {
            Assert.Throws<AtLeastOneNotificationAreaRequiredException>(() => engine.Call<IWatchlistSubscriber, IWatchlistSubscription>(s =>
                s.Subscribe(3, "u3", "User 3", "u3@example.com", "S-2", "Company", NotifyOnOptionEnumeration.EveryChange, false, false, false, false, null)));
            Assert.Empty(Watchers("S-2"));
        }
    }
}
