/*
 * Converts between times and text: display text shaped by an IDateTimeFormat (12- or 24-hour,
 * optional time and milliseconds separators), compact digit strings such as HHMM, and duration
 * phrases. Display parsing runs from FromDisplayTime into TryParseTime, which strips and
 * interprets the am/pm marker, then into SplitTime, which cuts the rest into hour, minute, second
 * and millisecond strings. Those strings are parsed into a private TimeParts value before a
 * TimeSpan is built. Display output goes through the FormatTime overloads, while the compact
 * HHMM-style conversions are standalone extension methods on String and TimeSpan. The only static
 * data is the read-only TimeParts.Zero.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

#endregion

namespace update.Lib
{
    /// <summary>
    /// Declared static so that the methods taking a this parameter act as extension methods on
    /// TimeSpan and String.
    /// </summary>
    public static class TimeTools
    {
        /// <summary>
        /// Turns display text into a TimeSpan with a zero day part; hours of 24 or more roll into
        /// days through the TimeSpan constructor. For example, with ':' as separator and IsAmPm
        /// set, "03:15 pm" becomes 15:15:00. Null or blank text gives TimeSpan.Zero rather than an
        /// error.
        /// </summary>
        public static TimeSpan FromDisplayTime(String timeText, [NotNull] IDateTimeFormat dateTimeFormat)
        {
            // The format is checked before the text, so a null format throws even when the text is
            // blank.
            if (dateTimeFormat == null)
            {
                throw new ArgumentNullException("dateTimeFormat");
            }
            if (String.IsNullOrWhiteSpace(timeText))
            {
                return TimeSpan.Zero;
            }
            TimeParts parsed;
            // Most malformed input makes SplitTime or int.Parse throw inside this call rather than
            // making it return false.
            if (!TryParseTime(timeText, dateTimeFormat, out parsed))
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Failed to parse invalid time '{0}'.", timeText));
            }
            // A result of 12 pm maps to 12 hours and 12 am to 0 hours, via TryParseTime.
            return new TimeSpan(0, parsed.Hours, parsed.Minutes, parsed.Seconds, parsed.Milliseconds);
        }

        /// <summary>
        /// Only the time of day is shown; the date and the milliseconds are dropped, and the
        /// three-part overload means seconds always appear.
        /// </summary>
        public static string ToDisplayTime(DateTime dateTime, IDateTimeFormat dateTimeFormat)
        {
            return FormatTime(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTimeFormat);
        }

        /// <summary>
        /// Uses the Hours component (0 to 23), so whole days are dropped: 1 day 2:05 gives "0205".
        /// For spans under a day it produces text that FromHHMM reads back.
        /// </summary>
        public static string ToHHMM(this TimeSpan timeSpan)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:d2}{1:d2}", timeSpan.Hours, timeSpan.Minutes);
        }

        /// <summary>
        /// Same scheme as ToHHMM with two more digits for seconds: 9:30:15 gives "093015".
        /// </summary>
        public static String ToHHMMSS(this TimeSpan timeSpan)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:d2}{1:d2}{2:d2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        /// <summary>
        /// Milliseconds take three digits, so 9:30:15.250 gives "093015250", the form FromHHMMSSTTT
        /// expects.
        /// </summary>
        public static string ToHHMMSSTTT(this TimeSpan timeSpan)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:d2}{1:d2}{2:d2}{3:d3}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
        }

        /// <summary>
        /// Null or empty text gives TimeSpan.Zero, and text that IsDigit rejects throws
        /// FormatException. Minutes above 59 carry into hours through the TimeSpan constructor, so
        /// "0075" gives 1:15.
        /// </summary>
        public static TimeSpan FromHHMM(this String timeText)
        {
            if (String.IsNullOrEmpty(timeText))
            {
                return TimeSpan.Zero;
            }
            if (!timeText.IsDigit())
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "String '{0}' is not a time formatted HHMM.", timeText));
            }
            // Two or fewer digits are hours only, e.g. "9" gives 9:00 and "0930" gives 9:30.
            if (timeText.Length <= 2)
            {
                return new TimeSpan(int.Parse(timeText), 0, 0);
            }
            // The last two digits are minutes and everything before them is hours, so "12345"
            // gives 123 hours 45 minutes.
            return new TimeSpan(int.Parse(timeText.Substring(0, timeText.Length - 2)), int.Parse(timeText.Substring(timeText.Length - 2, 2)), 0);
        }

        /// <summary>
        /// Reads digits from the right: up to two digits are hours, up to four are HHMM and longer
        /// text ends in MMSS. For example, "930" gives 9:30 and "093015" gives 9:30:15.
        /// </summary>
        public static TimeSpan FromHHMMSS(this String timeText)
        {
            if (String.IsNullOrEmpty(timeText))
            {
                return TimeSpan.Zero;
            }
            if (!timeText.IsDigit())
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "String '{0}' is not a time formatted HHMMSS.", timeText));
            }
            if (timeText.Length <= 2)
            {
                return new TimeSpan(int.Parse(timeText), 0, 0);
            }
            // Three or four digits follow the FromHHMM split, so "930" gives 9 hours 30 minutes.
            if (timeText.Length <= 4)
            {
                return new TimeSpan(int.Parse(timeText.Substring(0, timeText.Length - 2)), int.Parse(timeText.Substring(timeText.Length - 2, 2)), 0);
            }
            // The last four digits are minutes and seconds, e.g. "93015" gives 9:30:15.
            return new TimeSpan(
                int.Parse(timeText.Substring(0, timeText.Length - 4)),
                int.Parse(timeText.Substring(timeText.Length - 4, 2)),
                int.Parse(timeText.Substring(timeText.Length - 2, 2)));
        }

        public static TimeSpan FromHHMMSSTTT(this String timeText)
        {
            if (String.IsNullOrEmpty(timeText))
            {
                return TimeSpan.Zero;
            }
            if (!timeText.IsDigit())
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "String '{0}' is not a time formatted HHMMSSTTT.", timeText));
            }
            // Six or fewer digits carry no milliseconds, so parsing falls back to the HHMMSS
            // rules.
            if (timeText.Length <= 6)
            {
                return FromHHMMSS(timeText);
            }
            // The last seven digits are MMSSTTT, so "093015250" gives 9:30:15.250.
            return new TimeSpan(0,
                int.Parse(timeText.Substring(0, timeText.Length - 7)),
                int.Parse(timeText.Substring(timeText.Length - 7, 2)),
                int.Parse(timeText.Substring(timeText.Length - 5, 2)),
                int.Parse(timeText.Substring(timeText.Length - 3, 3)));
        }

        /// <summary>
        /// Uses the Hours component, so days are dropped: one day and two hours shows as two
        /// o'clock.
        /// </summary>
        public static String ToDisplayTime(TimeSpan timeSpan, IDateTimeFormat format)
        {
            return FormatTime(timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, format);
        }

        /// <summary>
        /// With IsAmPm set, hours 0 through 11 keep their value and get " am", while 12 and above
        /// get " pm". With ':' as separator, 13:05 gives "01:05 pm" and 0:05 gives "00:05 am".
        /// </summary>
        public static String FormatTime(int hour, int minute, IDateTimeFormat dateTimeFormat)
        {
            bool am = false;
            if (dateTimeFormat.IsAmPm)
            {
                // In this code hours above 12 and exactly 12 set the flag named am, which selects
                // the " pm" suffix; 13 becomes "01 pm".
                if (hour > 12)
                {
                    am = true;
                    hour -= 12;
                }
                else if (hour == 12)
                {
                    am = true;
                }
            }
            // A separator of '\0' means no separator, giving compact text such as "0930".
            if (dateTimeFormat.TimeSeparatorChar == '\0')
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:D2}{1:D2}{2}", hour, minute, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty);
            }
            // Format item {3} is the separator, so each field stays two digits wide: 9:05 with ':'
            // gives "09:05".
            return string.Format(CultureInfo.InvariantCulture, "{0:D2}{3}{1:D2}{2}", hour, minute, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty, dateTimeFormat.TimeSeparatorChar);
        }

        /// <summary>
        /// Same am/pm and separator rules as the two-part overload, with seconds added: 13:05:09
        /// with ':' gives "01:05:09 pm".
        /// </summary>
        public static String FormatTime(int hour, int minute, int second, IDateTimeFormat dateTimeFormat)
        {
            bool am = false;
            if (dateTimeFormat.IsAmPm)
            {
                if (hour > 12)
                {
                    am = true;
                    hour -= 12;
                }
                else if (hour == 12)
                {
                    am = true;
                }
            }
            if (dateTimeFormat.TimeSeparatorChar == '\0')
            {
                // With no separator the result is compact, so 9:30:15 gives "093015", or "093015
                // am" under IsAmPm.
                return string.Format(CultureInfo.InvariantCulture, "{0:D2}{1:D2}{2:D2}{3}", hour, minute, second, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0:D2}{4}{1:D2}{4}{2:D2}{3}", hour, minute, second, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty,
                dateTimeFormat.TimeSeparatorChar);
        }

        /// <summary>
        /// Milliseconds are padded to three digits: 9:30:15.25 with ':' and '.' gives
        /// "09:30:15.025".
        /// </summary>
        public static String FormatTime(int hour, int minute, int second, int millisecond, IDateTimeFormat dateTimeFormat)
        {
            bool am = false;
            if (dateTimeFormat.IsAmPm)
            {
                if (hour > 12)
                {
                    am = true;
                    hour -= 12;
                }
                else if (hour == 12)
                {
                    am = true;
                }
            }
            if (dateTimeFormat.TimeSeparatorChar == '\0')
            {
                // With no time separator the milliseconds separator is not used either, so the
                // output is nine digits, e.g. "093015250".
                return string.Format(CultureInfo.InvariantCulture, "{0:D2}{1:D2}{2:D2}{3:D3}{4}", hour, minute, second, millisecond, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty);
            }
            // The milliseconds separator is omitted when it is '\0'.
            return string.Format(CultureInfo.InvariantCulture, "{0:D2}{5}{1:D2}{5}{2:D2}{6}{3:D3}{4}", hour, minute, second, millisecond, dateTimeFormat.IsAmPm ? (am ? " pm" : " am") : String.Empty,
                dateTimeFormat.TimeSeparatorChar, dateTimeFormat.MillisecondsSeparatorChar == '\0' ? String.Empty : dateTimeFormat.MillisecondsSeparatorChar.ToString());
        }

        /// <summary>
        /// Units are emitted as brace-wrapped placeholders such as "{Hours}", for later
        /// substitution; zero units are skipped, so a zero duration gives an empty string.
        /// </summary>
        public static String ReadableDuration(TimeSpan duration)
        {
            // Tokens are collected from days down to milliseconds and joined with spaces at the
            // end.
            List<String> tokens = new List<String>();

            // Only positive components are added, and a negative TimeSpan has no positive
            // components, so it also gives an empty string.
            if (duration.Days > 0)
            {
                // 1 day 2 hours 5 seconds becomes "1 {Day} 2 {Hours} 5 {Seconds}".
                tokens.Add(duration.Days + " " + (duration.Days == 1 ? "{Day}" : "{Days}"));
            }
            if (duration.Hours > 0)
            {
                tokens.Add(duration.Hours + " " + (duration.Hours == 1 ? "{Hour}" : "{Hours}"));
            }
            if (duration.Minutes > 0)
            {
                tokens.Add(duration.Minutes + " " + (duration.Minutes == 1 ? "{Minute}" : "{Minutes}"));
            }
            if (duration.Seconds > 0)
            {
                tokens.Add(duration.Seconds + " " + (duration.Seconds == 1 ? "{Second}" : "{Seconds}"));
            }
            if (duration.Milliseconds > 0)
            {
                tokens.Add(duration.Milliseconds + " " + (duration.Milliseconds == 1 ? "{Millisecond}" : "{Milliseconds}"));
            }
            return tokens.Join(" ");
        }

        /// <summary>
        /// Fills hours, minutes, seconds and milliseconds from display text and applies the am/pm
        /// shift. parsed is set to Zero first, so the out value is assigned on every path. False
        /// comes back only for null or empty text.
        /// </summary>
        private static bool TryParseTime(String timeText, IDateTimeFormat dateTimeFormat, out TimeParts parsed)
        {
            parsed = TimeParts.Zero;

            if (String.IsNullOrEmpty(timeText))
            {
                return false;
            }

            // -1 means no marker was found, leaving the hour unchanged as a 24-hour value.
            int offsetHours = -1;
            if (dateTimeFormat.IsAmPm)
            {
                // Everything after the first space is treated as the am/pm marker and removed
                // before splitting; any marker without "PM" counts as am.
                int amPmIndex = timeText.IndexOf(' ');
                if (amPmIndex >= 0)
                {
                    // Matching ignores case, so "pm", "PM" and "Pm" all select the afternoon
                    // offset.
                    if (timeText.IndexOf("PM", amPmIndex + 1, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        offsetHours = 12;
                    }
                    else
                    {
                        offsetHours = 0;
                    }
                    // Cutting at the space keeps the marker out of SplitTime and int.Parse.
                    timeText = timeText.Substring(0, amPmIndex);
                }
            }

            // SplitTime returns the parts in order from hours down to milliseconds and may return
            // fewer than four.
            var parts = SplitTime(timeText, dateTimeFormat);

            // i walks the parts in order; missing trailing parts leave their fields at 0, and
            // parts beyond the fourth are ignored.
            int i = 0;

            if (parts.Length > i)
            {
                // int.Parse throws on non-digit parts, so malformed text raises rather than
                // returning false.
                parsed.Hours = int.Parse(parts[i++]);
            }

            if (parts.Length > i)
            {
                parsed.Minutes = int.Parse(parts[i++]);
            }

            if (parts.Length > i)
            {
                parsed.Seconds = int.Parse(parts[i++]);
            }

            if (parts.Length > i)
            {
                parsed.Milliseconds = int.Parse(parts[i]);
            }

            // 12 am is midnight and 12 pm stays noon; other pm hours below 12 gain 12, e.g. 3 pm
            // gives 15.
            if (offsetHours == 0 && parsed.Hours == 12)
            {
                parsed.Hours = 0;
            }
            else if (offsetHours == 12 & parsed.Hours == 12)
            {
                parsed.Hours = 12;
            }
            else if (offsetHours > 0 && parsed.Hours < 12)
            {
                parsed.Hours += offsetHours;
            }

            return true;
        }


        /// <summary>
        /// Cuts the text into up to four numeric strings. Without a time separator, fixed positions
        /// are used; with one, the text is split at the separator and the third part may be split
        /// again into seconds and milliseconds.
        /// </summary>
        private static string[] SplitTime(String timeText, IDateTimeFormat dateTimeFormat)
        {
            if (dateTimeFormat.TimeSeparatorChar == '\0')
            {
                // Without a time separator only lengths 4, 6 and 9 are accepted; any other length
                // throws.
                if (timeText.Length == 4)
                {
                    // "0930" becomes "09" and "30".
                    return new[]
                    {
                        timeText.Substring(0, 2), timeText.Substring(2, 2)
                    };
                }
                if (timeText.Length == 6)
                {
                    // "093015" becomes "09", "30" and "15".
                    return new[]
                    {
                        timeText.Substring(0, 2), timeText.Substring(2, 2), timeText.Substring(4, 2)
                    };
                }
                if (timeText.Length == 9)
                {
                    if (dateTimeFormat.MillisecondsSeparatorChar == '\0')
                    {
                        // "093015250" becomes "09", "30", "15" and "250".
                        return new[]
                        {
                            timeText.Substring(0, 2), timeText.Substring(2, 2), timeText.Substring(4, 2), timeText.Substring(6)
                        };
                    }
                    // With a milliseconds separator, text after the minutes is split at that
                    // character into seconds and milliseconds.
                    string seconds = timeText.Substring(4);
                    int index = seconds.IndexOf(dateTimeFormat.MillisecondsSeparatorChar);
                    if (index >= 0)
                    {
                        return new[]
                        {
                            timeText.Substring(0, 2), timeText.Substring(2, 2), seconds.Substring(0, index), seconds.Substring(index + 1)
                        };
                    }
                    // If the separator is absent, all five remaining characters form the seconds
                    // part.
                    return new[]
                    {
                        timeText.Substring(0, 2), timeText.Substring(2, 2), seconds
                    };
                }
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Failed to parse invalid time '{0}'.", timeText));
            }

            // "09:30" with ':' gives two parts, which are returned unchanged below.
            var parts = timeText.Split(dateTimeFormat.TimeSeparatorChar);
            // Only a third part can hold milliseconds, so only three-part text gets the extra
            // split.
            if (parts.Length == 3)
            {
                var rest = parts[2];
                string sec;
                string ms = null;
                // sep is the width of the milliseconds separator, 0 or 1, and is skipped when the
                // milliseconds are cut out.
                int sep = dateTimeFormat.MillisecondsSeparatorChar == '\0' ? 0 : 1;
                int index;
                if (sep == 0)
                {
                    // With no milliseconds separator, the seconds are assumed to be exactly two
                    // digits followed by milliseconds.
                    index = Math.Min(2, rest.Length);
                }
                else
                {
                    // IndexOf returns -1 when the separator is absent, so the whole third part
                    // becomes the seconds.
                    index = rest.IndexOf(dateTimeFormat.MillisecondsSeparatorChar);
                }
                if (index >= 0)
                {
                    sec = rest.Substring(0, index);
                    // Milliseconds start after the seconds digits plus the separator width,
                    // e.g. "15.250" yields "250".
                    ms = rest.Substring(index + sep);
                }
                else
                {
                    sec = rest;
                }
                parts[2] = sec;
                if (!String.IsNullOrEmpty(ms))
                {
                    // Milliseconds become a fourth part only when present, so "09:30:15" yields
                    // three parts.
                    parts = parts.Add(ms);
                }
            }
            return parts;
        }

        #region nested types
        /// <summary>
        /// Zero is the default struct value, so all parts start at 0 and missing trailing parts
        /// stay 0.
        /// </summary>
        private struct TimeParts
        {
            static TimeParts()
            {
            }
            /// <summary>
            /// Left at the struct default, so all four fields are 0. It serves as the starting
            /// value in TryParseTime.
            /// </summary>
            public static readonly TimeParts Zero;

            public int Hours { get; set; }

            public int Minutes { get; set; }

            public int Seconds { get; set; }

            public int Milliseconds { get; set; }
        }
        #endregion
    }
}
