/*
 * Prepares DateTime values for storage: StripMillis drops the sub-second part, so 12:30:45.678
 * becomes 12:30:45, and ToObject also turns the MinValue and MaxValue sentinels into null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace @update.Configuration.Data {
	static class DatabaseTools {
		[Obsolete("Use Sql.Value(...) instead.")]
		public static object ToObject(DateTime dateTime) {
			return dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue ? null : (object)StripMillis(dateTime);
		}

		[SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
		public static DateTime StripMillis(DateTime dateTime) {
			if(dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
				return dateTime;
			else
				return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
		}
	}
}
