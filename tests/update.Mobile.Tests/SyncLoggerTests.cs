/*
 * Calls the static SyncLogger directly. One test runs a user's full sync with one timed object and
 * reads the finished report from Output. The other shows that calls without a matching sync or
 * user change nothing. User names match regardless of case, as the mixed "Alice", "alice" and
 * "ALICE" calls show.
 */
using System.Linq;
using update.Mobile.SynchronizationLogger;
using Xunit;

namespace update.Mobile.Tests
{
    public class SyncLoggerTests
    {
        // The mobile handler finishes a user's sync (and queues the report) when a request other than
        // "Synchronization" comes while the user is in ForceResynchronization.
        [Fact]
        public void FullSyncIsTimedPerObjectAndReportedWhenTheClientMovesOn()
        {
            SyncLogger.AddLog("Alice");
            SyncLogger.StartSyncUser("alice", SyncLogType.FullSync);
            Assert.Equal(SyncLogStatus.ForceResynchronization, SyncLogger.GetSyncStatus("ALICE"));
            // The compact timestamp appears in the report formatted with milliseconds, and the 12
            // passed on finishing appears before a column separator.
            SyncLogger.StartSyncObject("alice", "KP", "20240131T104500");
            SyncLogger.FinishSyncObject("alice", "KP", 12);
            SyncLogger.FinishSyncUser("alice");

            Assert.Equal(SyncLogStatus.Finished, SyncLogger.GetSyncStatus("alice"));
            var report = SyncLogger.Output.Last();
            Assert.Contains("Sync Type:  FullSync", report);
            Assert.Contains("2024-01-31 10:45:00,000", report);
            Assert.Contains("12 |", report);
        }

        [Fact]
        public void ObjectsOutsideASyncAndUnknownUsersAreIgnored()
        {
            SyncLogger.AddLog("bob");
            // bob has a log but no sync has started, so this object is not recorded.
            SyncLogger.StartSyncObject("bob", "KP");
            SyncLogger.StartSyncUser("nobody", SyncLogType.CatalogSync);

            Assert.Empty(SyncLogger.SyncUsers["bob"].LogObjects);
            Assert.Equal(SyncLogStatus.Idle, SyncLogger.GetSyncStatus("nobody"));
        }
    }
}
