/*
 * Resolves a standard time zone name from login data: either the name supplied, or the first
 * system zone whose UTC offset, in minutes, matches every day of each range in the offset
 * signature.
 */
using System;
using System.Collections.Generic;
using update.Crm.WebServices.Authentication;

namespace update.Web.Lib
{
    static class TimeZoneTools
    {
        public static string GetTimeZoneStandardNameFromInfo(LoginTimeZoneInfo loginTimeZoneInfo)
        {
            if (null == loginTimeZoneInfo) return null;
            if (loginTimeZoneInfo.StandardName!=null) return loginTimeZoneInfo.StandardName;
            var signature = loginTimeZoneInfo.Signature;
            if (signature == null) return null;
            foreach(var tz in TimeZoneInfo.GetSystemTimeZones())
            {
                if (IsMatch(tz, signature))
                {
                    return tz.StandardName;
                }
            }
            
            return null;
        }

        private static bool IsMatch(TimeZoneInfo timeZoneInfo, IEnumerable<LoginTimeZoneOffsetRange> loginTimeZoneSignature)
        {
            foreach (var range in loginTimeZoneSignature)
            {
                // Both ends of each range are checked day by day. An empty signature matches the
                // first system zone.
                for(var d = range.Start;d<=range.End;d=d.AddDays(1))
                {
                    var offset = timeZoneInfo.GetUtcOffset(d);
                    // The offset is compared in whole minutes; for example +05:30 gives 330.
                    if (offset.Hours * 60 + offset.Minutes != range.Offset)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
