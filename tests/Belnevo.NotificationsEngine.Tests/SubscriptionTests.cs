/*
 * Drives the shared engine's subscription manager and retriever through its Call helper. It adds,
 * lists, updates and deletes watchlist entries for Company items. It also checks the refusals for
 * a duplicate, a missing entry and a subscription with no notification area. Watchers flattens
 * each listing into strings ordered by creator so whole listings compare in one assertion.
 */
using System.Collections.Generic;
using System.Linq;
using Belnevo.NotificationsEngine.ServiceModel;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class SubscriptionTests
    {
        private readonly Engine engine;
        public SubscriptionTests(Engine engine) { this.engine = engine; }

        /// <summary>Each watcher as "user:option:fields:dashboard/popup".</summary>
        private IList<string> Watchers(string item) =>
            engine.Call<IWatchlistSubscriptionsRetriever, RetrieveWatchlistSubscriptionsResponse>(r => r.RetrieveWatchlistSubscriptions(new RetrieveWatchlistSubscriptionsRequest { ItemToWatchIdentifier = item, WatchItemType = "Company" }))
                .WatchlistSubscriptions.OrderBy(w => w.CreatedBy)
                .Select(w => $"{w.CreatedBy}:{w.NotifyOnOption}:{string.Join(",", w.NotifyOnSpecificFields.Select(d => d.FieldDefinitionId))}:{w.IsDashboardNotification}/{w.IsPopupNotification}").ToList();

        /// <summary>
        /// Returns the response's IsDeleted. When no entry matches, the manager throws
        /// WatchlistSubscriptionNotExistException rather than returning false.
        /// </summary>
        private bool Delete(long user, string item) => engine.Call<IWatchlistSubscriptionsManager, DeleteItemFromWatchlistResponse>(m =>
            m.DeleteItemFromWatchlist(new DeleteItemFromWatchlistRequest { Creator = user, ItemToWatchIdentifier = item, WatchItemType = "Company" })).IsDeleted;

        [Fact]
        public void SubscribeListUpdateAndUnsubscribe()
        {
            // Subscriber 1 names fields 7 and 8, so it is stored as ChangeOnSpecificField.
            // Subscriber 2 names none and gets EveryChange. Both come out as dashboard and not
            // popup notifications.
            engine.Subscribe(1, "S-1", false, 7, 8);
            engine.Subscribe(2, "S-1");

            // The retriever lists subscriber 1's fields as "8,7", so the expected string depends
            // on that order, not on the order they were given.
            Assert.Equal(new[] { "1:ChangeOnSpecificField:8,7:True/False", "2:EveryChange::True/False" }, Watchers("S-1"));

            Assert.Throws<WatchlistSubscriptionAlreadyExistException>(() => engine.Subscribe(1, "S-1"));

            // The update replaces both the option and the area. EveryChange empties the field
            // list, and Popup turns the dashboard flag off.
            engine.Call<IWatchlistSubscriptionsManager, UpdateWatchlistItemResponse>(m => m.UpdateWatchlistItem(new UpdateWatchlistItemRequest
                { Creator = 1, ItemToWatchIdentifier = "S-1", WatchItemType = "Company", NotifyOn = NotifyOnOptions.EveryChange, NotificationAreaType = NotificationAreaType.Popup }));
            Assert.Equal("1:EveryChange::False/True", Watchers("S-1")[0]);

            Assert.True(Delete(1, "S-1"));
            Assert.Equal(new[] { "2:EveryChange::True/False" }, Watchers("S-1"));
            // The second delete of the same entry throws instead of returning false.
            Assert.Throws<WatchlistSubscriptionNotExistException>(() => Delete(1, "S-1"));
        }

        [Fact]
        public void SubscriptionWithoutAnyNotificationAreaIsRefused()
        {
            // The request sets neither dashboard nor popup, so it is refused, and the listing
            // afterwards shows that nothing was stored for S-2.
            Assert.Throws<AtLeastOneNotificationAreaRequiredException>(() => engine.Call<IWatchlistSubscriptionsManager, AddItemToWatchlistResponse>(m => m.AddItemToWatchlist(new AddItemToWatchlistRequest
                { Creator = 3, CreatorUsername = "u3", CreatorFullName = "User 3", CreatorEmail = "u3@example.com", ItemToWatchIdentifier = "S-2", WatchItemType = "Company" })));
            Assert.Empty(Watchers("S-2"));
        }
    }
}
