/*
 * Bundles settings for a calendar query: days, a date-time range, rep names, per-provider options,
 * an item limit, a rep set, a filter set and fixed filter names. No constructor runs, so lists
 * stay null and ItemLimit stays 0 until set.
 */
namespace update.Crm.Contracts.Services
{
    using System;
    using System.Collections.Generic;
    using update.Lib.Contracts;

    public class CalendarOptions
    {
        public IList<DateTime> Days { get; set; }
        public DateTimeInterval Range { get; set; }
        public IList<string> Reps { get; set; }
        public IList<CalendarProviderOptions> Providers { get; set; }
        public int ItemLimit { get; set; }
        public RepSet RepSet { get; set; }
        public FilterSet FilterSet { get; set; }
        public string[] FixedFilterNames { get; set; }
    }
}
