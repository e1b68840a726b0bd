/*
 * Tracks one user's sync runs. StartLogging begins a run and drops the previous run's objects,
 * GetObject creates or returns per-object entries by name, and FinishLogging or CancelLogging
 * closes the run. Closing takes the end time from the objects, records the run's duration, and
 * updates max, min and average over every closed run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace update.Mobile.SynchronizationLogger
{
    public class SyncLogUser
    {
        public string Username { get; set; }
        public SyncLogStatus SyncStatus { get; private set; }
        public SyncLogType SyncType { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public TimeSpan Duration { get; private set; }
        /// <summary>
        /// Grows by one for each closed run that had objects and is never cleared, so the
        /// indicators span all runs since construction.
        /// </summary>
        public List<TimeSpan> Durations { get; private set; }
        public TimeSpan MaxTime { get; private set; }
        public TimeSpan MinTime { get; private set; }
        public TimeSpan AverageTime { get; private set; }
        public List<SyncLogObject> LogObjects { get; set; }

        public SyncLogUser()
        {
            LogObjects = new List<SyncLogObject>();
            Durations = new List<TimeSpan>();
        }

        private void AddLogObject(string objectName)
        {
            if (!LogObjects.Exists(o => o.ObjectName == objectName))
            {
                LogObjects.Add(new SyncLogObject { ObjectName = objectName, SyncStatus = SyncLogStatus.Idle });
            }
        }

        public SyncLogObject GetObject(string objectName)
        {
            // Creating on demand means the first mention of a name adds an Idle entry; names match
            // by exact string equality.
            AddLogObject(objectName);
            return LogObjects.Where(o => o.ObjectName == objectName).First();
        }

        public void StartLogging(SyncLogType syncType)
        {
            StartTime = DateTime.Now;
            LogObjects = new List<SyncLogObject>();
            SyncStatus = SyncLogStatus.Syncing;
            SyncType = syncType;
        }

        public void FinishLogging()
        {
            SyncStatus = SyncLogStatus.Finished;
            // With no objects nothing is recorded, and EndTime and Duration keep their values from
            // the last run. Example: a run started at 10:00:00 with objects ending at 10:00:05 and
            // 10:00:12 gets a Duration of 12 s.
            if (LogObjects.Count > 0)
            {
                EndTime = LogObjects.Max(o => o.EndTime);
                Duration = EndTime.Subtract(StartTime);
                CalculateIndicators();
            }
        }

        public void CancelLogging()
        {
            SyncStatus = SyncLogStatus.Cancelled;
            if (LogObjects.Count > 0)
            {
                // A cancelled run ends at the latest object start rather than the latest end.
                EndTime = LogObjects.Max(o => o.StartTime);
                Duration = EndTime.Subtract(StartTime);
                CalculateIndicators();
            }
        }

        private void CalculateIndicators()
        {
            Durations.Add(Duration);
            MaxTime = Durations.Max();
            MinTime = Durations.Min();
            AverageTime = new TimeSpan((long)Durations.Select(d => d.Ticks).Average());
        }
    }
}
