/*
 * Records the timing of one named object within a user's sync run. StartLogging stamps the start
 * and marks it Syncing, and FinishLogging stamps the end, derives Duration from the two and stores
 * the record count.
 */
using System;

namespace update.Mobile.SynchronizationLogger
{
    public class SyncLogObject
    {
        public string ObjectName { get; set; }
        public SyncLogStatus SyncStatus { get; set; }
        public DateTime LastSyncTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public TimeSpan Duration { get; set; }
        public int RecordCount { get; set; }

        public void StartLogging(string since = null)
        {
            StartTime = DateTime.Now;
            SyncStatus = SyncLogStatus.Syncing;

            // A 15-character stamp laid out as yyyyMMdd, one separator character, then HHmmss is
            // rebuilt as yyyy-MM-dd?HH:mm:ss before parsing. Any other length, or a failed parse,
            // keeps the previous LastSyncTime.
            if (!string.IsNullOrEmpty(since) && since.Length == 15)
            {
                since = since.Insert(4, @"-").Insert(7, @"-")
                            .Insert(13, @":").Insert(16, @":");
                if (DateTime.TryParse(since, out var dtLastSyncTime))
                {
                    LastSyncTime = dtLastSyncTime;
                }
            }
        }

        public void FinishLogging(int recordCount)
        {
            EndTime = DateTime.Now;
            SyncStatus = SyncLogStatus.Finished;
            Duration = EndTime.Subtract(StartTime);
            RecordCount = recordCount;
        }
    }
}
