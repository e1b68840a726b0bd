/*
 * Converts DateTime values to and from fixed digit layouts such as yyyyMMdd, yyyyMMddHHmmss and
 * HHmm, and turns user-entered display dates into DateTime or yyyyMMdd text using an
 * IDateTimeFormat that gives the position of year, month and day and the separator characters.
 * Each fixed layout is a private DateTimeFormatInfo whose ShortDatePattern holds the custom
 * pattern, so formatting or parsing with "d" applies it. Display text goes through SplitDateTime,
 * then SplitDate inside the string TryParseDate, then the integer TryParseDate, which widens
 * two-digit years with ToFullYear. Eight-digit text and ISO 8601 text are detected first and skip
 * this path. Further helpers keep wildcards while normalising, encode dates as integers, pick
 * minimum or maximum values, and merge dates into runs of whole days.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

using static System.String;

namespace update.Lib
{
    public static class DateTools
    {
        /// <summary>
        /// Each pattern is stored as ShortDatePattern so that ToString("d", ...) and
        /// ParseExact(..., "d", ...) use it; a DateTimeFormatInfo built with its default
        /// constructor carries invariant-culture settings, so output does not depend on the current
        /// culture.
        /// </summary>
        private static readonly DateTimeFormatInfo _dfiHHMM = new DateTimeFormatInfo { ShortDatePattern = "HHmm" };
        private static readonly DateTimeFormatInfo _dfiHHMMSS = new DateTimeFormatInfo { ShortDatePattern = "HHmmss" };
        private static readonly DateTimeFormatInfo _dfiHHMMSSFFF = new DateTimeFormatInfo { ShortDatePattern = "HHmmssfff" };
        private static readonly DateTimeFormatInfo _dfiYMD = new DateTimeFormatInfo { ShortDatePattern = "yyyy-M-d" };
        /// <summary>
        /// The trailing "00" is not a format specifier and is copied literally, so 2007-09-23
        /// becomes "20070900", which marks a date with no day.
        /// </summary>
        private static readonly DateTimeFormatInfo _dfiYYYYMM00 = new DateTimeFormatInfo { ShortDatePattern = "yyyyMM00" };
        private static readonly DateTimeFormatInfo _dfiYYYYMMDD = new DateTimeFormatInfo { ShortDatePattern = "yyyyMMdd" };

        [SuppressMessage("update.FxCop.NamingRules", "NC1001:PrivateFieldsNaming")]
        private static readonly DateTimeFormatInfo _dfiYYYYMMDD_HHMMSS = new DateTimeFormatInfo { ShortDatePattern = "yyyyMMdd HHmmss" };
        private static readonly DateTimeFormatInfo _dfiYYYYMMDDHHMMSSTTT = new DateTimeFormatInfo { ShortDatePattern = "yyyyMMddHHmmssfff" };
        private static readonly DateTimeFormatInfo _dfiYYYYMMDDHHMMSS = new DateTimeFormatInfo { ShortDatePattern = "yyyyMMddHHmmss" };

        /// <summary>
        /// Matches yyyy-MM-dd, optionally followed by T, hours and minutes, optional seconds, an
        /// optional three-digit fraction and an optional Z or ±hh:mm offset. Each field is checked
        /// only against its own range (day 01–31 in any month), and XmlConvert decides later
        /// whether the date exists.
        /// </summary>
        private static readonly Regex _isoDateExpression =
            new Regex(@"^(\d{4})\-(0[1-9]|1[0-2])\-([12]\d|0[1-9]|3[01])(T([01]\d|2[0-3]):([0-5]\d):([0-5]\d)?(\.(\d{3}))??([zZ]|([\+-])([01]\d|2[0-3]):([0-5]\d)?)?)?$",
                      RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// Accepts one or more characters, all of them digits, '?' or '*'.
        /// </summary>
        private static readonly Regex _digitsAndWildcards =
            new Regex(@"^[0-9\?\*]+$",
                      RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// For example 2007-09-23 gives "20070923"; any time of day is dropped.
        /// </summary>
        public static string ToYYYYMMDD(this DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiYYYYMMDD);
        }

        /// <summary>
        /// Used by the display-text overload of ToYYYYMMDD when the parsed text had no day.
        /// </summary>
        public static string ToYYYYMM00(DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiYYYYMM00);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public static string ToYYYYMMDD_HHMMSS(DateTime dateTime)
        {
            // Date and time are separated by one space, for example "20070923 142530".
            return dateTime.ToString("d", _dfiYYYYMMDD_HHMMSS);
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "YYYYMMDDHHMMSSTTT")]
        public static string ToYYYYMMDDHHMMSSTTT(this DateTime dateTime)
        {
            // Appends milliseconds as three digits, giving 17 characters in all.
            return dateTime.ToString("d", _dfiYYYYMMDDHHMMSSTTT);
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "YYYYMMDDHHMMSS")]
        public static string ToYYYYMMDDHHMMSS(this DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiYYYYMMDDHHMMSS);
        }

        /// <summary>
        /// Hours use the 24-hour clock, so 2:25 pm gives "1425".
        /// </summary>
        public static string ToHHMM(this DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiHHMM);
        }

        public static string ToHHMMSS(this DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiHHMMSS);
        }

        public static string ToHHMMSSFFF(this DateTime dateTime)
        {
            return dateTime.ToString("d", _dfiHHMMSSFFF);
        }

        /// <summary>
        /// Null, empty and "0" all mean "no date" and give DateTime.MinValue. Any other text must
        /// be exactly a valid yyyyMMdd date, or ParseExact throws FormatException.
        /// </summary>
        public static DateTime FromYYYYMMDD(this string dateText)
        {
            if (IsNullOrEmpty(dateText) || "0" == dateText)
            {
                return DateTime.MinValue;
            }
            return DateTime.ParseExact(dateText, "d", _dfiYYYYMMDD);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public static DateTime FromYYYYMMDD_HHMMSS(string dateText, string timeText)
        {
            // With no time only the date is parsed. Otherwise the two parts are joined with a
            // space to fit the "yyyyMMdd HHmmss" pattern, so the time must be six digits.
            return IsNullOrEmpty(timeText)
                       ? FromYYYYMMDD(dateText)
                       : FromYYYYMMDD_HHMMSS(dateText + ' ' + timeText);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public static DateTime FromYYYYMMDD_HHMMSS(string dateTimeText)
        {
            return DateTime.ParseExact(dateTimeText, "d", _dfiYYYYMMDD_HHMMSS);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores"),
        SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "YYYYMMDDHHMMSS")]
        public static DateTime FromYYYYMMDDHHMMSS(this string dateTimeText)
        {
            return DateTime.ParseExact(dateTimeText, "d", _dfiYYYYMMDDHHMMSS);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores"),
        SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "YYYYMMDDHHMMSSTTT")]
        public static DateTime FromYYYYMMDDHHMMSSTTT(this string dateTimeText)
        {
            return DateTime.ParseExact(dateTimeText, "d", _dfiYYYYMMDDHHMMSSTTT);
        }

        public static DateTime FromYYYYMMDD(int dateValue)
        {
            // Splits the number by integer division, for example 20070923 gives 2007, 9 and 23.
            // Zero or an impossible date makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(dateValue / 10000, (dateValue / 100) % 100, dateValue % 100);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public static string ToY_M_D(DateTime dateTime)
        {
            // Month and day are not padded, so 2007-09-03 gives "2007-9-3"; parsing accepts one or
            // two digits for each.
            return dateTime.ToString("d", _dfiYMD);
        }

        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public static DateTime FromY_M_D(string dateText)
        {
            return DateTime.ParseExact(dateText, "d", _dfiYMD);
        }

        /// <summary>
        /// Expects text that starts with yyyyMMdd and reformats it with the display pattern of
        /// dateTimeFormat. Empty text gives an empty string. Only FormatException is caught, so
        /// text whose parts are not numbers comes back unchanged.
        /// </summary>
        public static string ToDisplayDate(string dateText, IDateTimeFormat dateTimeFormat)
        {
            if (dateTimeFormat == null)
            {
                throw new ArgumentNullException("dateTimeFormat");
            }

            const int Year = 0;
            const int Month = 1;
            const int Day = 2;

            int[] dateParts = new int[3];

            if (0 >= dateText.Length)
            {
                return string.Empty;
            }

            try
            {
                dateParts[Year] = Int32.Parse(dateText.Substring(0, 4));
                dateParts[Month] = Int32.Parse(dateText.Substring(4, 2));
                dateParts[Day] = Int32.Parse(dateText.Substring(6, 2));
            }
            catch (FormatException)
            {
                return dateText;
            }

            // The parsed numbers are passed on without being checked as a real calendar date.
            return FormatDate(
                dateParts[Year],
                dateParts[Month],
                dateParts[Day],
                dateTimeFormat);
        }

        public static string ToDisplayDate(DateTime dateTime, IDateTimeFormat dateTimeFormat)
        {
            if (dateTimeFormat == null)
            {
                throw new ArgumentNullException("dateTimeFormat");
            }

            return FormatDate(
                dateTime.Year,
                dateTime.Month,
                dateTime.Day,
                dateTimeFormat);
        }

        /// <summary>
        /// Normalises display text to yyyyMMdd. Empty text and text that already has eight digits
        /// are returned as they are, and text that cannot be parsed gives "00000000".
        /// </summary>
        public static string ToYYYYMMDD(string dateText, IDateTimeFormat dateTimeFormat)
        {
            if (dateTimeFormat == null)
            {
                throw new ArgumentNullException("dateTimeFormat");
            }

            if (IsNullOrEmpty(dateText))
            {
                return dateText;
            }

            if (IsYYYYMMDD(dateText))
            {
                return dateText;
            }

            // HACK Detect and try to covert incoming date of the form 2007-09-23T00:00:00+02:00 _before_ stripping time of day.
            if (19 <= dateText.Length && IsIsoDate(dateText))
            {
                // Local mode converts the offset to the machine's time zone, so the day can shift.
                // For example, 2007-09-23T00:00:00+02:00 on a machine running at UTC becomes 22:00
                // on the 22nd and yields "20070922".
                return ToYYYYMMDD(XmlConvert.ToDateTime(dateText, XmlDateTimeSerializationMode.Local));
            }

            // Only text of at least 14 characters is taken to carry a time. The last occurrence of
            // the date-time separator marks where the time starts; if there is none, the text is
            // kept whole.
            if (14 <= dateText.Length)
            {
                // Cut away time of day.
                int dateTimeSeparatorIndex = dateText.LastIndexOf(dateTimeFormat.DateTimeSeparatorChar);
                if (0 <= dateTimeSeparatorIndex)
                {
                    dateText = dateText.Substring(0, dateTimeSeparatorIndex);
                }
            }

            DateParts<int> dateParts;
            if (!TryParseDate(dateText, dateTimeFormat, out dateParts))
            {
                return "00000000";
            }

            // A missing day stays 0 and is shown as yyyyMM00. A day of 1 is used only so that
            // DateTime can be built.
            if (0 >= dateParts.Day)
            {
                return ToYYYYMM00(new DateTime(dateParts.Year, dateParts.Month, 1));
            }
            return ToYYYYMMDD(new DateTime(dateParts.Year, dateParts.Month, dateParts.Day));
        }

        /// <summary>
        /// Like ToYYYYMMDD, but keeps '?' and '*' wildcards so that the result can serve as a
        /// pattern. It returns null instead of "00000000" when parsing fails.
        /// </summary>
        public static string ToYYYYMMDDWithWildcards(string date, IDateTimeFormat dateTimeFormat)
        {
            // Return null or empty string immediatly.
            if (string.IsNullOrEmpty(date))
            {
                return date;
            }

            // A date made of '*' wildcards only becomes a single '*'.
            if (date.All(c => c == '*'))
            {
                return "*";
            }

            // Return at once if the date holds only digits and wildcards. This improves performance!
            if (_digitsAndWildcards.IsMatch(date))
            {
                // Any string made only of digits and wildcards is passed through unchanged, even
                // one whose digits are not in year-month-day order.
                return date;
            }

            if (date.Length >= 19 && IsIsoDate(date))
            {
                // ISO text carries no wildcards, so it is converted exactly like the ISO case in
                // ToYYYYMMDD.
                return ToYYYYMMDD(XmlConvert.ToDateTime(date, XmlDateTimeSerializationMode.Local));
            }

            DateParts<string> dateParts;
            if (!TryParseDate(date, dateTimeFormat, out dateParts))
            {
                return null;
            }

            var yearPart = dateParts.Year;
            var monthPart = dateParts.Month;
            var dayPart = dateParts.Day;

            // The year always ends up four characters wide unless it mixes other characters. Empty
            // gives "0000", any run of wildcards gives "????", and digits are widened and padded.
            if (IsNullOrEmpty(yearPart))
            {
                yearPart = "0000";
            }
            else if (yearPart.All(IsWildcard))
            {
                yearPart = "????";
            }
            else
            {
                if (yearPart.IsDigit())
                {
                    // For example "7" becomes 2007, "99" becomes 1999, and "123" stays 123 and is
                    // padded to "0123".
                    yearPart = ToFullYear(int.Parse(yearPart)).ToString("D4");
                }
                else if (yearPart.EndsWith("?", StringComparison.CurrentCulture) || yearPart.EndsWith("*", StringComparison.CurrentCulture))
                {

                    // A trailing wildcard widens to the right, so "20*" becomes "20*?"; the
                    // original wildcard is kept.
                    yearPart = yearPart.PadRight(4, '?');
                }
                else if (yearPart.StartsWith("?", StringComparison.CurrentCulture) || yearPart.StartsWith("*", StringComparison.CurrentCulture))
                {

                    // A leading wildcard widens to the left, so "?7" becomes "???7".
                    yearPart = yearPart.PadLeft(4, '?');
                }
                else
                {
                    yearPart = yearPart.PadLeft(4, '0');
                }
            }

            // Month and day follow the same rules: empty gives "00", any number of wildcards
            // collapses to "??", and digits are padded to two, so "9" becomes "09". Mixed text
            // such as "1?" is kept as it is.
            if (IsNullOrEmpty(monthPart))
            {
                monthPart = "00";
            }
            else if (monthPart.All(IsWildcard))
            {
                monthPart = "??";
            }
            else if (monthPart.IsDigit())
            {
                monthPart = monthPart.PadLeft(2, '0');
            }

            if (IsNullOrEmpty(dayPart))
            {
                dayPart = "00";
            }
            else if (dayPart.All(IsWildcard))
            {
                dayPart = "??";
            }
            else if (dayPart.IsDigit())
            {
                dayPart = dayPart.PadLeft(2, '0');
            }

            // When every part is normalised, this gives eight characters in year-month-day order,
            // whatever order the display format uses.
            return yearPart + monthPart + dayPart;
        }

        /// <summary>
        /// Holds the year, month and day either as raw text or as numbers; a part that was not
        /// found keeps its default value.
        /// </summary>
        private struct DateParts<T>
        {
            /// <summary>
            /// The default instance, with all parts 0 for int and null for string.
            /// </summary>
            public static readonly DateParts<T> Zero = new DateParts<T>();

            public T Year { get; set; }
            public T Month { get; set; }
            public T Day { get; set; }
        }

        private static string FormatDate(int year, int month, int day, IDateTimeFormat dateTimeFormat)
        {
            // With a two-digit display year, 2007 becomes 7; the padding comes from FormatString.
            if (dateTimeFormat.TwoDigitYear && year > 100)
            {
                year %= 100;
            }
            // FormatString receives year, month and day as arguments {0}, {1} and {2}, in that
            // order.
            return Format(CultureInfo.InvariantCulture, dateTimeFormat.FormatString, year, month, day);
        }

        /// <summary>
        /// Converts the string parts to numbers. A missing month or day stays 0, and the result is
        /// false only when a present part is not an integer.
        /// </summary>
        private static bool TryParseDate(string date, IDateTimeFormat dateTimeFormat, out DateParts<int> parsed)
        {
            parsed = DateParts<int>.Zero;
            DateParts<string> stringParts;
            if (!TryParseDate(date, dateTimeFormat, out stringParts))
            {
                return false;
            }

            if (!IsNullOrEmpty(stringParts.Year))
            {
                int year;
                if (!int.TryParse(stringParts.Year, out year))
                {
                    return false;
                }
                parsed.Year = year;
            }
            // Runs even when no year was found, so a missing year of 0 becomes 2000. Likewise "07"
            // becomes 2007 and "51" becomes 1951.
            parsed.Year = ToFullYear(parsed.Year);

            if (!IsNullOrEmpty(stringParts.Month))
            {
                int month;
                if (!int.TryParse(stringParts.Month, out month))
                {
                    return false;
                }
                parsed.Month = month;
            }

            if (!IsNullOrEmpty(stringParts.Day))
            {
                int day;
                if (!int.TryParse(stringParts.Day, out day))
                {
                    return false;
                }
                parsed.Day = day;
            }

            return true;
        }

        /// <summary>
        /// Two-digit years from 51 to 99 go to the 1900s and years from 0 to 50 go to the 2000s, so
        /// 50 becomes 2050. Negative years and years of 100 or more are returned unchanged.
        /// </summary>
        private static int ToFullYear(int year)
        {
            if (year < 0 || year >= 100)
            {
                return year;
            }

            if (year > 50)
            {
                year += 1900;
            }
            else
            {
                year += 2000;
            }

            return year;
        }

        /// <summary>
        /// Each path ends in true, so failure comes only from the number checks in the integer
        /// overload.
        /// </summary>
        private static bool TryParseDate(string date, IDateTimeFormat dateTimeFormat, out DateParts<string> parsed)
        {
            parsed = DateParts<string>.Zero;

            string[] dateParts = SplitDate(date, dateTimeFormat);
            bool day = 0 <= dateTimeFormat.DayIndex;
            // When the format has a day but the third part is missing or empty, the whole text is
            // parsed again with YearMonthFormat. For example "09.2007" under a day.month.year
            // format splits into only two parts and is retried as month and year.
            if ((2 >= dateParts.Length || IsNullOrEmpty(dateParts[2])) & day && null != dateTimeFormat.YearMonthFormat)
            {
                return TryParseDate(date, dateTimeFormat.YearMonthFormat, out parsed);
            }

            // A part is taken only when its index is inside the split result and the text is not
            // empty; otherwise it stays null.
            if (0 <= dateTimeFormat.YearIndex && dateTimeFormat.YearIndex < dateParts.Length && !IsNullOrEmpty(dateParts[dateTimeFormat.YearIndex]))
            {
                parsed.Year = dateParts[dateTimeFormat.YearIndex];
            }
            if (0 <= dateTimeFormat.MonthIndex && dateTimeFormat.MonthIndex < dateParts.Length && !IsNullOrEmpty(dateParts[dateTimeFormat.MonthIndex]))
            {
                parsed.Month = dateParts[dateTimeFormat.MonthIndex];
            }
            if (day && dateTimeFormat.DayIndex < dateParts.Length && 0 < dateParts[dateTimeFormat.DayIndex].Length)
            {
                parsed.Day = dateParts[dateTimeFormat.DayIndex];
            }
            return true;
        }

        /// <summary>
        /// Splits the date part into its pieces, ordered as the format's year, month and day
        /// indexes say.
        /// </summary>
        private static string[] SplitDate(string date, IDateTimeFormat dateTimeFormat)
        {
            string[] dateParts;
            // With no date separator, the text is cut at fixed widths: 4 for a four-digit year and
            // 2 for every other part. For year, month, day with a four-digit year the cuts fall at
            // 4 and 6; for day, month, year they fall at 2 and 4, because the width of the last
            // part is never needed.
            if (0 == dateTimeFormat.DateSeparatorChar)
            {
                int numberOfDateParts = GetNumberOfDateParts(dateTimeFormat);
                int[] splitPositions = new int[numberOfDateParts - 1];
                int position = 0;
                for (int index = 0; index < numberOfDateParts - 1; ++index)
                {
                    bool yearLength = index == dateTimeFormat.YearIndex && !dateTimeFormat.TwoDigitYear;
                    position += yearLength
                                    ? 4
                                    : 2;
                    splitPositions[index] = position;
                }
                dateParts = date.SplitAt(splitPositions);
            }
            else
            {
                // Pieces are trimmed, so "23. 09. 2007" split on '.' gives "23", "09" and "2007".
                dateParts = date.Split(dateTimeFormat.DateSeparatorChar);
                for (int index = 0; index < dateParts.Length; ++index)
                {
                    dateParts[index] = dateParts[index].Trim();
                }
            }
            return dateParts;
        }
        
        /// <summary>
        /// Returns a two-element array of the date text and the trimmed time text. The time is null
        /// when no time part was found.
        /// </summary>
        [NotNull]
        private static string[] SplitDateTime([NotNull] string dateAndTime, [NotNull] IDateTimeFormat dateTimeFormat)
        {
            string dateText;
            string timeText = null;

            if (0 == dateTimeFormat.DateTimeSeparatorChar)
            {
                // With no date-time separator, the date length comes from the format. For example,
                // day.month.four-digit year with '.' gives 2+2+4+2 separators, which is 10, so
                // "23.09.20071425" splits into "23.09.2007" and "1425".
                int dateTextLength = GetDateLength(dateTimeFormat);

                if (dateAndTime.Length > dateTextLength)
                {
                    dateText = dateAndTime.Substring(0, dateTextLength);
                    timeText = dateAndTime.Substring(dateTextLength);
                }
                else
                {
                    dateText = dateAndTime;
                }
            }
            else
            {
                // The first occurrence of the separator is used here, whereas ToYYYYMMDD cuts at
                // the last occurrence.
                int dateTimeSeparatorCharIndex = dateAndTime.IndexOf(dateTimeFormat.DateTimeSeparatorChar);
                if (0 <= dateTimeSeparatorCharIndex)
                {
                    dateText = dateAndTime.Substring(0, dateTimeSeparatorCharIndex);
                    timeText = dateAndTime.Substring(dateTimeSeparatorCharIndex + 1);
                }
                else
                {
                    dateText = dateAndTime;
                }
            }

            if (timeText != null)
            {
                timeText = timeText.Trim();
            }
            return new[] { dateText, timeText };
        }

        /// <summary>
        /// Counts the date parts the format uses, from 0 to 3.
        /// </summary>
        private static int GetNumberOfDateParts(IDateTimeFormat dateTimeFormat)
        {
            return (dateTimeFormat.YearIndex < 0 ? 0 : 1)
                   + (dateTimeFormat.MonthIndex < 0 ? 0 : 1)
                   + (dateTimeFormat.DayIndex < 0 ? 0 : 1);
        }

        private static int GetDateLength(IDateTimeFormat dateTimeFormat)
        {
            var length =
                (dateTimeFormat.YearIndex >= 0 ? dateTimeFormat.TwoDigitYear ? 2 : 4 : 0)
                + (dateTimeFormat.MonthIndex >= 0 ? 2 : 0)
                + (dateTimeFormat.DayIndex >= 0 ? 2 : 0);

            if (dateTimeFormat.DateSeparatorChar != 0)
            {   // Add length of date separator chars for fully qualified date formats (i.e. 2007-09-23, 23-09-2007, etc)
                // One separator sits between each pair of parts, so three parts add two
                // characters.
                length += GetNumberOfDateParts(dateTimeFormat) - 1;
            }

            return length;
        }

        /// <summary>
        /// Tries in turn: blank text gives MinValue, eight digits use the yyyyMMdd layout, ISO text
        /// uses XmlConvert, and anything else is split and parsed with dateTimeFormat. Parse errors
        /// surface as FormatException.
        /// </summary>
        public static DateTime FromDisplayDate(
            string dateText,
            [NotNull] IDateTimeFormat dateTimeFormat)
        {
            if (dateTimeFormat == null)
            {
                throw new ArgumentNullException("dateTimeFormat");
            }

            if (IsNullOrWhiteSpace(dateText))
            {
                return DateTime.MinValue;
            }

            if (IsYYYYMMDD(dateText))
            {
                return FromYYYYMMDD(dateText);
            }

            if (19 <= dateText.Length && IsIsoDate(dateText))
            {
                return XmlConvert.ToDateTime(dateText, XmlDateTimeSerializationMode.Local);
            }

            string[] dateParts = SplitDateTime(dateText, dateTimeFormat);
            dateText = dateParts[0];
            string timeText = dateParts[1];

            DateParts<int> parsed;
            if (!TryParseDate(dateText, dateTimeFormat, out parsed))
            {// Try again with a fallback day.month.year format
                // Used only when a present part of the date text is not an integer under the
                // caller's format.
                DateTimeFormat tryAgainWithThisDateTimeFormat = DateTimeFormat.Create("%D.%M.%Y", ':', false, ',', '.');
                if (!TryParseDate(dateText, tryAgainWithThisDateTimeFormat, out parsed))
                {
                    throw new FormatException(
                        Format(CultureInfo.InvariantCulture, "Failed to parse invalid date '{0}'.", dateText));
                }
            }

            // A missing day becomes the first of the month, so month-and-year text gives the first
            // day of that month.
            if (0 == parsed.Day)
            {
                parsed.Day = 1;
            }

            DateTime date;
            try
            {
                // A month or day out of range, for example month 13, is rethrown as
                // FormatException with the original exception kept as its inner exception.
                date = new DateTime(parsed.Year, parsed.Month, parsed.Day);
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new FormatException(
                    Format(CultureInfo.InvariantCulture, "Failed to parse invalid date '{0}'.", dateText), e);
            }

            if (null == timeText)
            {
                return date;
            }

            // The time text is parsed by TimeTools with the same format and added to midnight of
            // the parsed date.
            TimeSpan timeOfDay = TimeTools.FromDisplayTime(timeText, dateTimeFormat);
            date = date.Add(timeOfDay);
            return date;
        }

        private static bool IsWildcard(char c)
        {
            return c == '?' || c == '*';
        }

        public static bool IsYYYYMMDD(string dateText)
        {
            // Checks only for eight digits, so "20071399" passes and FromYYYYMMDD would then
            // throw.
            return null != dateText && 8 == dateText.Length && dateText.IsDigit();
        }

        public static bool IsIsoDate(string dateText)
        {
            return null != dateText && _isoDateExpression.IsMatch(dateText);
        }

        /// <summary>
        /// MinValue and MaxValue map to the sentinels 0 and 99999999. Other dates are packed as
        /// year*10000 + month*100 + day, for example 2007-09-23 gives 20070923. Time of day is
        /// ignored.
        /// </summary>
        public static int ToInt32YYYYMMDD(DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return 0;
            }
            if (dateTime == DateTime.MaxValue)
            {
                return 99999999;
            }
            return dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
        }

        public static DateTime FromInt32YYYYMMDD(int dateValue)
        {
            // The reverse of ToInt32YYYYMMDD: 99999999 and above give MaxValue, while 0 and below
            // give MinValue. 99991231 gives midnight of the last day, not MaxValue, because only
            // the sentinel maps back to MaxValue.
            if (dateValue >= 99999999)
            {
                return DateTime.MaxValue;
            }
            if (dateValue > 0)
            {
                return new DateTime(dateValue / 10000, dateValue / 100 % 100, dateValue % 100);
            }
            return DateTime.MinValue;
        }
        /// <summary>
        /// Gets the later of two DateTime values.
        /// </summary>
        public static DateTime Max(DateTime dateTime1, DateTime dateTime2)
        {
            // When the two values are equal, the first one is returned.
            return dateTime1.CompareTo(dateTime2) < 0 ? dateTime2 : dateTime1;
        }

        /// <summary>
        /// Gets the maximum value from a sequence of DateTime values.
        /// </summary>
        public static DateTime Max(params DateTime[] dateTimes)
        {
            // Enumerable.Max throws InvalidOperationException when the array is empty.
            return dateTimes.Max();
        }

        /// <summary>
        /// Gets the earlier of two DateTime values.
        /// </summary>
        public static DateTime Min(DateTime dateTime1, DateTime dateTime2)
        {
            // When the two values are equal, the first one is returned.
            return dateTime1.CompareTo(dateTime2) > 0 ? dateTime2 : dateTime1;
        }

        /// <summary>
        /// Gets the minimum value from a sequence of DateTime values.
        /// </summary>
        public static DateTime Min(params DateTime[] dateTimes)
        {
            // Enumerable.Min throws InvalidOperationException when the array is empty.
            return dateTimes.Min();
        }

        /// <summary>
        /// Sorts the dates and turns each one into the interval from its midnight to the next
        /// midnight, then joins these into runs that are yielded in order. Because this is an
        /// iterator, the null check runs only when enumeration starts.
        /// </summary>
        public static IEnumerable<DateTimeInterval> GetDayIntervals(IEnumerable<DateTime> dates)
        {
            if (dates == null)
            {
                throw new ArgumentNullException("dates");
            }

            DateTimeInterval currentDayInterval = null;

            foreach (DateTime date in dates.OrderBy(dt => dt))
            {
                DateTime currentDate = date.Date;
                DateTimeInterval dayInterval = new DateTimeInterval
                {
                    Start = currentDate,
                    End = currentDate.AddDays(1)
                };

                if (currentDayInterval == null)
                {
                    currentDayInterval = dayInterval;
                    continue;
                }

                // A nonzero IsConsecutive result joins the day onto the current run through Union.
                if (0 != currentDayInterval.IsConsecutive(dayInterval))
                {
                    currentDayInterval = currentDayInterval.Union(dayInterval);
                    continue;
                }

                // A day IsInside the current run, such as a repeated date, adds nothing.
                if (dayInterval.IsInside(currentDayInterval))
                {
                    continue;
                }

                // The run is complete; the current day starts a new one.
                yield return currentDayInterval;

                currentDayInterval = dayInterval;
            }

            // Yields the last run; with no dates at all, nothing is yielded.
            if (currentDayInterval != null)
            {
                yield return currentDayInterval;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "addMonths+1",
            Justification = "We actually check for overflows but with optimization FxCop fails realize it!")]
        [Obsolete("Use extension method DateTime.LastDayOfMonth instead")]
        public static DateTime GetLastDayOfMonthIn(int addMonths)
        {
            // Checked before AddMonths is called, which itself throws for results outside the
            // DateTime range.
            if (addMonths == int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("addMonths", "addMonths must be less than Int32.MaxValue");
            }

            // Based on the local clock. The result is midnight of the last day of the month
            // reached, for example the 29th for February of a leap year.
            DateTime relativeDateTime = DateTime.Now.AddMonths(addMonths);
            return new DateTime(relativeDateTime.Year, relativeDateTime.Month,
                                DateTime.DaysInMonth(relativeDateTime.Year, relativeDateTime.Month));
        }
    }
}
