/*
 * Format and parse dates as yyyy-MM-dd and times as TimeSpan text with the invariant culture.
 * DateTime.MinValue and TimeSpan.MinValue stand for "no value" and map to and from an empty
 * string. IsIsoYmd delegates to DateTools, while IsIsoHms uses a local time-of-day pattern.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using update.Lib;

namespace update.Mobile.Extensions
{
	public static class MobileDateTools
	{
		/// <summary>
		/// Matches 00:00 through 23:59, with optional ":ss" seconds and an optional ".fff" of
		/// exactly three digits. For example, 09:30:15.250 matches and 24:00 does not.
		/// </summary>
		private static readonly Regex _isoTimeExpression = new Regex(@"^([01]\d|2[0-3]):([0-5]\d)(:[0-5]\d)?(\.(\d{3}))??$", RegexOptions.Compiled | RegexOptions.Singleline);

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ymd")]
		public static string ToIsoYmd(DateTime dateTime)
		{
			// MinValue is the sentinel for no date and is written as an empty string.
			if (dateTime == DateTime.MinValue) return String.Empty;
			// The invariant culture is passed, so the Gregorian calendar is always used for the
			// digits written.
			return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ymd")]
		public static DateTime FromIsoYmd(this string date)
		{
			// Null, empty or whitespace returns DateTime.MinValue, mirroring ToIsoYmd. Other text
			// must be exactly yyyy-MM-dd, or ParseExact throws FormatException.
			if (String.IsNullOrWhiteSpace(date)) return DateTime.MinValue;
            return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ymd")]
		public static bool IsIsoYmd(this string value)
		{
			return DateTools.IsIsoDate(value);
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hms")]
		public static string ToIsoHms(TimeSpan timeSpan)
		{
			if (timeSpan == TimeSpan.MinValue) return String.Empty;
			// The "c" constant format writes [-][d.]hh:mm:ss[.fffffff]; for example, 1 hour 2
			// minutes 3 seconds becomes 01:02:03.
			return timeSpan.ToString("c");
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hms")]
		public static TimeSpan FromIsoHms(this string time)
		{
			// Blank input maps back to TimeSpan.MinValue. Other text must fit the invariant "g"
			// format, or ParseExact throws FormatException.
			if (String.IsNullOrWhiteSpace(time)) return TimeSpan.MinValue;
            return TimeSpan.ParseExact(time, "g", CultureInfo.InvariantCulture);
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hms")]
		public static bool IsIsoHms(this string value)
		{
			return _isoTimeExpression.IsMatch(value);
		}
	}
}
