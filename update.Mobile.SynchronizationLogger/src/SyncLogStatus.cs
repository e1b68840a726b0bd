/*
 * Sync states; ForceResynchronization shares Syncing's value, so they compare equal.
 */
namespace update.Mobile.SynchronizationLogger
{
    public enum SyncLogStatus
    {
        Idle,
        Syncing,
        Finished,
        Cancelled,
        ForceResynchronization = Syncing
    }
}
