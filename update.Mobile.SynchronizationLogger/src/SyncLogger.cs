/*
 * Keeps per-user sync logs in one static registry and renders a text report each time a user's run
 * finishes. Calls go AddLog, StartSyncUser, then StartSyncObject and FinishSyncObject for each
 * object, then FinishSyncUser, which closes the run and enqueues the report on Output. Object
 * calls take effect only while the user's status is Syncing, and calls naming an unknown or empty
 * user do nothing. The static statistics pool the run durations of all users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace update.Mobile.SynchronizationLogger
{
    public static class SyncLogger
    {
        /// <summary>
        /// Keys compare ignoring case, so differently cased names map to one SyncLogUser.
        /// </summary>
        public static SortedDictionary<string, SyncLogUser> SyncUsers { get; private set; } =
            new SortedDictionary<string, SyncLogUser>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Nothing in this class dequeues, so reports accumulate here.
        /// </summary>
        public static Queue<string> Output { get; private set; } = new Queue<string>();

        public static TimeSpan MaxTime {
            get
            {
                // Each getter rebuilds the pooled list of every user's durations on each access;
                // with no recorded runs it returns zero instead of calling Max on an empty
                // sequence, which throws.
                return SyncUsers.Count > 0 && SyncUsers.SelectMany(u => u.Value.Durations).Count() > 0
                        ? SyncUsers.SelectMany(u => u.Value.Durations).Max()
                        : TimeSpan.Zero;
            }
        }
        public static TimeSpan MinTime {
            get
            {
                return SyncUsers.Count > 0 && SyncUsers.SelectMany(u => u.Value.Durations).Count() > 0
                        ? SyncUsers.SelectMany(u => u.Value.Durations).Min()
                        : TimeSpan.Zero;
            }
        }
        public static TimeSpan AverageTime {
            get
            {
                if (SyncUsers.Count > 0 && SyncUsers.SelectMany(u => u.Value.Durations).Count() > 0)
                {
                    var ticksTotal = SyncUsers.SelectMany(u => u.Value.Durations.Select(d => d.Ticks));
                    if (ticksTotal.Any())
                    {
                        // Each duration's ticks are divided by the run count before summing, so
                        // runs of 10 s and 20 s give 5 s + 10 s = 15 s.
                        return new TimeSpan(
                            ticksTotal.Select(ticks => ticks / ticksTotal.Count())
                                .Sum()
                        );
                    }
                }

                return TimeSpan.Zero;
            }
        }
        public static int SyncCount {
            get
            {
                return SyncUsers.Count > 0
                        ? SyncUsers.SelectMany(u => u.Value.Durations).Count()
                        : 0;
            }
        }

        public static void AddLog(string username)
        {
            if(SyncUsers == null)
            {
                SyncUsers = new SortedDictionary<string, SyncLogUser>();
            }

            // Adding an existing name does nothing, so repeated calls keep the user's history.
            if (!SyncUserExists(username))
            {
                SyncUsers.Add(username, new SyncLogUser { Username = username });
            }
        }

        public static void StartSyncUser(string username, SyncLogType syncType)
        {
            // Starting clears the previous run's objects but keeps earlier durations for the
            // statistics.
            if (SyncUserExists(username))
            {
                SyncUsers?[username]?.StartLogging(syncType);
            }
        }

        public static void FinishSyncUser(string username)
        {
            if (SyncUserExists(username))
            {
                // The report is built after FinishLogging so it shows the closed run's end time,
                // duration and updated indicators.
                SyncUsers?[username]?.FinishLogging();
                Output.Enqueue(GenerateOutput(username));
            }
        }

        private static bool SyncUserExists(string username)
        {
            // The empty check comes first because SortedDictionary.ContainsKey throws on a null
            // key.
            return !string.IsNullOrEmpty(username) && SyncUsers.ContainsKey(username);
        }

        public static SyncLogStatus GetSyncStatus(string username)
        {
            if (!SyncUserExists(username))
            {
                // Unknown users report Idle, the same as a registered user that has never started.
                return SyncLogStatus.Idle;
            }
            return SyncUsers[username].SyncStatus;
        }

        public static void StartSyncObject(string username, string logObject, string since = null)
        {
            if (SyncUserExists(username))
            {
                var syncLogUser = SyncUsers[username];
                if (syncLogUser.SyncStatus == SyncLogStatus.Syncing)
                {
                    syncLogUser.GetObject(logObject).StartLogging(since);
                }
            }
        }

        /// <summary>
        /// The default record count of -1 prints as "-" in the report.
        /// </summary>
        public static void FinishSyncObject(string username, string logObject, int recordCount = -1)
        {
            if (SyncUserExists(username))
            {
                var syncLogUser = SyncUsers[username];
                if (syncLogUser.SyncStatus == SyncLogStatus.Syncing)
                {
                    // GetObject creates the entry if StartSyncObject was never called for it,
                    // leaving StartTime at its default so Duration spans from there.
                    syncLogUser.GetObject(logObject).FinishLogging(recordCount);
                }
            }
        }

        private static string GenerateOutput(string username)
        {
            var output = new StringBuilder();
            var firstColWidth = 10;
            var columnWidth = 23;
            if (!SyncUserExists(username))
            {
                return $"ERROR: {username} was not found in sync data";
            }
            var syncLogUser = SyncUsers[username];


            // The dash rule matches a row without its trailing space: 12 for the first cell with
            // padding, 26 per object column with padding and bar, and 2 for the outer bars. Two
            // objects give 12 + 50 + 2 + 2 = 66.
            var tableHeader = new string('-', firstColWidth + 2 + (columnWidth + 2) * syncLogUser.LogObjects.Count +
                                              syncLogUser.LogObjects.Count + 2);
            output.AppendLine(string.Empty);
            output.AppendLine($"User:       {username}");
            output.AppendLine($"Sync Type:  {syncLogUser.SyncType.ToString()}");
            output.AppendLine($"From:       {ShowFormatted(syncLogUser.StartTime)}");
            output.AppendLine($"To:         {ShowFormatted(syncLogUser.EndTime)}");
            output.AppendLine($"Total time: {ShowFormatted(syncLogUser.Duration)}");
            output.AppendLine($"Status:     {syncLogUser.SyncStatus.ToString()}");
            output.AppendLine(string.Empty);
            // Header row: a blank first cell, then each object name centred in its column, in the
            // order objects were first seen this run.
            var line = $"| {new string(' ', firstColWidth)} | ";
            syncLogUser.LogObjects.ForEach(obj =>
            {
                line += $"{FormatCentered(obj.ObjectName, columnWidth)} | ";
            });
            output.AppendLine(tableHeader);
            output.AppendLine(line);
            output.AppendLine(tableHeader);
            // Alignment widths keep cells under their headers: {0,-10} left-aligns the row label
            // and {0,23} right-aligns each value.
            var firstColFormat = "| {0,-" + firstColWidth + "} | ";
            var columnFormat = "{0," + columnWidth + "} | ";
            line = string.Format(firstColFormat, "Last Sync");
            foreach (var obj in syncLogUser.LogObjects)
            {
                line += string.Format(columnFormat, ShowFormatted(obj.LastSyncTime));
            }
            output.AppendLine(line);
            line = string.Format(firstColFormat, "Start Time");
            foreach (var obj in syncLogUser.LogObjects)
            {
                line += string.Format(columnFormat, ShowFormatted(obj.StartTime));
            }
            output.AppendLine(line);
            line = string.Format(firstColFormat, "End Time");
            foreach (var obj in syncLogUser.LogObjects)
            {
                line += string.Format(columnFormat, ShowFormatted(obj.EndTime));
            }
            output.AppendLine(line);
            line = string.Format(firstColFormat, "Total Time");
            foreach (var obj in syncLogUser.LogObjects)
            {
                line += string.Format(columnFormat, ShowFormatted(obj.Duration));
            }
            output.AppendLine(line);
            line = string.Format(firstColFormat, "# Records");
            foreach (var obj in syncLogUser.LogObjects)
            {
                line += string.Format(columnFormat, obj.RecordCount < 0 ? "-" : obj.RecordCount.ToString());
            }
            output.AppendLine(line);
            output.AppendLine(tableHeader);

            output.AppendLine(string.Empty);
            // The summary table reuses columnWidth at 13; its rule is five 15-wide cells plus six
            // bars, 81 characters, the width of the literal header line.
            columnWidth = 13;
            var tableHeader2 = new string('-', (columnWidth + 2) * 5 + 6);

            output.AppendLine(tableHeader2);
            output.AppendLine("|               | Sync Count    | Max Sync Time | Min Sync Time | Avg Sync Time |");
            output.AppendLine(tableHeader2);
            var statsFormat = "{0," + columnWidth + "} | {1," + columnWidth + "} | {2," + columnWidth + "} | {3," + columnWidth + "} | ";
            // The "Current user" row uses this user's own indicators; the "All users" row uses the
            // static getters that pool every user's durations.
            line = "| Current user  | " + string.Format(statsFormat, syncLogUser.Durations.Count, ShowFormatted(syncLogUser.MaxTime), ShowFormatted(syncLogUser.MinTime), ShowFormatted(syncLogUser.AverageTime));
            output.AppendLine(line);
            line = "| All users     | " + string.Format(statsFormat, SyncCount, ShowFormatted(MaxTime), ShowFormatted(MinTime), ShowFormatted(AverageTime));
            output.AppendLine(line);

            output.AppendLine(tableHeader2);
            output.AppendLine(string.Empty);
            return output.ToString();
        }

        private static string FormatCentered(string s, int width)
        {
            // Names at least as wide as the column are cut to its width; otherwise the odd space
            // goes to the right, so "Orders" in 23 gets 8 spaces left and 9 right.
            if (s.Length >= width)
            {
                return s.Substring(0, width);
            }

            var leftPadding = (width - s.Length) / 2;
            var rightPadding = width - s.Length - leftPadding;

            return new string(' ', leftPadding) + s + new string(' ', rightPadding);
        }

        private static string ShowFormatted(TimeSpan timeSpan)
        {
            // Ticks are clamped to DateTime's range, then shown as a time of day. Negative spans
            // show 00:00:00,000, and spans of a day or more wrap, so 25 hours shows 01:00:00,000.
            var ticks = Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, timeSpan.Ticks));
            var date = new DateTime(ticks);
            return date.ToString("HH:mm:ss,fff");
        }

        private static string ShowFormatted(DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd HH:mm:ss,fff");
        }
    }
}
