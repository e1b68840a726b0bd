/*
 * Publishes changes through the shared engine and reads each watcher's inbox. The inbox shows who
 * was notified and with which old and new field values. A change to an unwatched record, or one
 * dated in the future, is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Belnevo.NotificationsEngine.Tests
{
    [Collection("engine")]
    public class PublishTests
    {
        private readonly Engine engine;
        public PublishTests(Engine engine) { this.engine = engine; }

        /// <summary>The owner's notifications as "author: field:old>new ...".</summary>
        private IList<string> Inbox(long owner) =>
            engine.Inbox(owner).Select(n => n.AuthorFullName + ":" + string.Concat(n.ChangedFields.Select(f => $" {f.FieldDefinitionId}:{f.OldValue}>{f.UpdatedValue}"))).ToList();

        [Fact]
        public void ChangeReachesEveryWatcherWithItsFields()
        {
            engine.Subscribe(11, "P-1");
            engine.Subscribe(12, "P-1", false, 7);
            engine.Subscribe(13, "P-1", false, 9);

            // Subscriber 11 watches every change and 12 watches field 7, so two notifications go
            // out. Subscriber 13 watches only field 9, which did not change, so it gets nothing.
            Assert.Equal(2, engine.Publish("P-1", DateTime.Now, 5, 7).Count);

            Assert.Equal(new[] { "The Author: 7:old7>new7 5:old5>new5" }, Inbox(11));
            // A field-specific watcher gets only its own field, not the other field that changed
            // in the same publish.
            Assert.Equal(new[] { "The Author: 7:old7>new7" }, Inbox(12));
            Assert.Empty(Inbox(13));
        }

        [Fact]
        public void ChangeOfUnwatchedOrFutureRecordIsRefused()
        {
            Assert.Throws<WatchlistSubscriptionNotExistException>(() => engine.Publish("P-none", DateTime.Now, 5));
            engine.Subscribe(14, "P-2");
            // The refused publish must leave nothing in the record watcher's inbox, which is
            // checked next.
            Assert.Throws<InvalidDateOfChangeException>(() => engine.Publish("P-2", DateTime.Now.AddHours(1), 5));
            Assert.Empty(Inbox(14));
        }
    }
}
