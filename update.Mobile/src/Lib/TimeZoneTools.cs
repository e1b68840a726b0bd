/*
 * Maps a login time zone to a system time zone standard name: a supplied standard name wins;
 * otherwise the first system zone whose UTC offset matches its signature ranges is returned, or
 * null.
 */
using System;
using System.Collections.Generic;
using update.Crm.WebServices.Authentication;
using update.Lib.Extensions;

namespace update.Mobile.Lib
{
	internal static class TimeZoneTools
	{
		public static string GetTimeZoneStandardNameFromInfo(LoginTimeZoneInfo loginTimeZoneInfo)
		{
			if (loginTimeZoneInfo == null)
			{
				return null;
			}

			if (loginTimeZoneInfo.StandardName != null)
			{
				return loginTimeZoneInfo.StandardName;
			}

			if (loginTimeZoneInfo.Signature == null)
			{
				return null;
			}

			foreach (var tzi in TimeZoneInfo.GetSystemTimeZones())
			{
				if (IsMatch(tzi, loginTimeZoneInfo.Signature))
				{
					return tzi.StandardName;
				}
			}

			return null;
		}

		private static bool IsMatch(TimeZoneInfo timeZoneInfo, IEnumerable<LoginTimeZoneOffsetRange> loginTimeZoneSignature)
		{
			foreach (var range in loginTimeZoneSignature)
			{
				// Checks every day from Start to End inclusive; one mismatching day rejects the
				// zone.
				for (var date = range.Start; date <= range.End; date = date.AddDays(1))
				{
					var offset = timeZoneInfo.GetUtcOffset(date);
					// Whole offset in minutes, e.g. +05:30 gives 330 and -03:30 gives -210.
					var offsetInMinutes = offset.Hours*60 + offset.Minutes;
					if (offsetInMinutes != range.Offset)
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
