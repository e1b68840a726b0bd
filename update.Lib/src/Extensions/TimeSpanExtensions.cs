/*
 * TimeSpan helpers for trimming components and for scaling; each builds a new value and leaves the
 * input unchanged.
 */
using System;

namespace update.Lib.Extensions
{
	public static class TimeSpanExtensions
	{
		public static TimeSpan GetHourSpan(this TimeSpan timeSpan)
		{
			// Only the hours component (-23 to 23) survives, so 1 day 5 h 30 min gives 5 hours.
			return new TimeSpan(timeSpan.Hours, 0, 0);
		}
		public static TimeSpan StripMillis(this TimeSpan timeSpan)
		{
			return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
		public static TimeSpan StripSeconds(this TimeSpan timeSpan)
		{
			return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, 0);
		}
		public static TimeSpan Multiply(this TimeSpan timeSpan, int multiplier)
		{
			return TimeSpan.FromTicks(timeSpan.Ticks * multiplier);
		}
		public static TimeSpan Multiply(this TimeSpan timeSpan, double multiplier)
		{
			// The product is truncated toward zero to whole ticks.
			return TimeSpan.FromTicks((long)(timeSpan.Ticks * multiplier));
		}
	}
}
