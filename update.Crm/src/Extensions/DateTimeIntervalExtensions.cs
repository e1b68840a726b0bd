/*
 * Builds filter trees that select records whose date range, and optionally time range, overlaps
 * given intervals. A record matches an interval when its end lies at or after the interval start
 * and its start lies before the interval end. Optional parts add records with an empty end field
 * whose start falls inside the interval, and a lower bound on the start derived from maxAge.
 * Per-interval filters are combined with Filter.Or, and the time variants fall back to dates when
 * either time field id is -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Filters;
using update.Lib.Contracts;

namespace update.Crm.Extensions
{
    public static class DateTimeIntervalExtensions
    {
        /// <summary>
        /// Shortcut with no age limit and without the empty-end branch.
        /// </summary>
        public static FilterNodeBase BuildDateFilter(this IEnumerable<DateTimeInterval> intervals, DateTimeIntervalFieldIds fieldIds)
        {
            return intervals.BuildDateFilter(fieldIds, TimeSpan.Zero, false);
        }

        public static FilterNodeBase BuildDateFilter(this DateTimeInterval interval, DateTimeIntervalFieldIds fieldIds, TimeSpan maxAge, bool includeEmptyEnds = false)
        {
            FilterNodeBase filter = interval.BuildDateFilter(fieldIds, false);

            if (includeEmptyEnds)
            {
                // The second branch uses the start date field for both bounds. A record qualifies
                // through it when its start lies in [Start, End) and its end date field equals
                // string.Empty.
                filter |= interval.BuildDateFilter(fieldIds, true) & Filter.Equals(fieldIds.EndDateFieldId, string.Empty);
            }
            if (maxAge != TimeSpan.Zero)
            {
                // Age limit: the record start must be on or after interval.Start minus maxAge. For
                // example, Start at day 40 with a maxAge of 30 days requires a start on or after
                // day 10. TimeSpan.Zero turns this off.
                filter &= interval.Start.Subtract(maxAge).BuildDateStartFilter(fieldIds, true);
            }

            return filter;
        }

        public static FilterNodeBase BuildTimeFilter(this DateTimeInterval interval, DateTimeIntervalFieldIds fieldIds, TimeSpan maxAge, bool includeEmptyEnds = false)
        {
            // If either time field id is -1, only dates are compared and the time of day plays no
            // part.
            if (fieldIds.StartTimeFieldId == -1 || fieldIds.EndTimeFieldId == -1)
            {
                return interval.BuildDateFilter(fieldIds, maxAge, includeEmptyEnds);
            }

            FilterNodeBase filter = interval.BuildTimeFilter(fieldIds, false);

            if (includeEmptyEnds)
            {
                filter |= interval.BuildTimeFilter(fieldIds, true) & Filter.Equals(fieldIds.EndDateFieldId, string.Empty);
            }
            if (maxAge != TimeSpan.Zero)
            {
                filter &= interval.Start.Subtract(maxAge).BuildTimeStartFilter(fieldIds, true);
            }

            return filter;
        }

        private static FilterNodeBase BuildDateFilter(this DateTimeInterval interval, DateTimeIntervalFieldIds fieldIds, bool useStartAsEndFields = false)
        {
            return interval.Start.BuildDateStartFilter(fieldIds, useStartAsEndFields) & interval.End.BuildDateEndFilter(fieldIds);
        }

        private static FilterNodeBase BuildDateStartFilter(this DateTime start, DateTimeIntervalFieldIds fieldIds, bool useStartAsEndFields = false)
        {
            // With useStartAsEndFields false, this tests the record's end date against the
            // interval start, which is the overlap test. With true, it tests the record's start
            // date instead.
            return Filter.GreaterEqual(useStartAsEndFields ? fieldIds.StartDateFieldId : fieldIds.EndDateFieldId, Filter.Value(start));
        }

        private static FilterNodeBase BuildDateEndFilter(this DateTime end, DateTimeIntervalFieldIds fieldIds)
        {
            // The comparison is strict, so a record starting exactly at interval.End does not
            // match, which keeps the interval half-open.
            return Filter.Less(fieldIds.StartDateFieldId, Filter.Value(end));
        }

        private static FilterNodeBase BuildTimeFilter(this DateTimeInterval interval, DateTimeIntervalFieldIds fieldIds, bool useStartAsEndFields = false)
        {
            return interval.Start.BuildTimeStartFilter(fieldIds, useStartAsEndFields) & interval.End.BuildTimeEndFilter(fieldIds);
        }

        private static FilterNodeBase BuildTimeStartFilter(this DateTime start, DateTimeIntervalFieldIds fieldIds, bool useStartAsEndFields = false)
        {
            int dateFieldId = useStartAsEndFields ? fieldIds.StartDateFieldId : fieldIds.EndDateFieldId;
            int timeFieldId = useStartAsEndFields ? fieldIds.StartTimeFieldId : fieldIds.EndTimeFieldId;
            // Date and time fields are compared separately. A later date matches outright, and on
            // the same date the time field must be strictly greater than start.TimeOfDay.
            return
                Filter.Greater(dateFieldId, Filter.Value(start))
                |
                (
                    Filter.Equals(dateFieldId, Filter.Value(start))
                    &
                    Filter.Greater(timeFieldId, Filter.Value(start.TimeOfDay))
                );
        }

        private static FilterNodeBase BuildTimeEndFilter(this DateTime end, DateTimeIntervalFieldIds fieldIds)
        {
            // Mirrors the start test against the record's start date and time. An earlier date
            // matches, or the same date with a start time strictly before end.TimeOfDay.
            return
                Filter.Less(fieldIds.StartDateFieldId, Filter.Value(end))
                |
                (
                    Filter.Equals(fieldIds.StartDateFieldId, Filter.Value(end))
                    &
                    Filter.Less(fieldIds.StartTimeFieldId, Filter.Value(end.TimeOfDay))
                );
        }

        public static FilterNodeBase BuildDateFilter(this IEnumerable<DateTimeInterval> intervals, DateTimeIntervalFieldIds fieldIds, TimeSpan maxAge, bool includeEmptyEnds)
        {
            return Filter.Or(intervals.Select(
                interval => interval.BuildDateFilter(fieldIds, maxAge, includeEmptyEnds)));
        }

        public static FilterNodeBase BuildTimeFilter(this IEnumerable<DateTimeInterval> intervals, DateTimeIntervalFieldIds fieldIds, TimeSpan maxAge, bool includeEmptyEnds)
        {
            return Filter.Or(intervals.Select(
                interval => interval.BuildTimeFilter(fieldIds, maxAge, includeEmptyEnds)));
        }

        public static FilterNodeBase BuildDateFilterFirstHalf(this IEnumerable<DateTimeInterval> intervals, DateTimeIntervalFieldIds fieldIds)
        {
            return Filter.Or(intervals.Select(
                interval => interval.BuildDateFilter(fieldIds, false)));
        }

        /// <summary>
        /// Returns only the empty-end branch of each interval, ORed together. Used with
        /// BuildDateFilterFirstHalf, it gives the two parts that BuildDateFilter combines when
        /// includeEmptyEnds is true and maxAge is zero.
        /// </summary>
        public static FilterNodeBase BuildDateFilterSecondtHalf(this IEnumerable<DateTimeInterval> intervals, DateTimeIntervalFieldIds fieldIds)
        {
            return Filter.Or(intervals.Select(
                interval => interval.BuildDateFilter(fieldIds, true) & Filter.Equals(fieldIds.EndDateFieldId, string.Empty)));
        }
    }
}
