/*
 * Kinds of sync run, stored on a user and printed in reports.
 */
namespace update.Mobile.SynchronizationLogger
{
    public enum SyncLogType
    {
        Logon,
        FullSync,
        IncrementalSync,
        FetchRecordData,
        SaveRecords,
        CatalogSync
    }
}
