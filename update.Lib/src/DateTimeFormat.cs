/*
 * Parses a small date template made of %Y, %M and %D tokens, where the case of each token selects
 * zero padding. From that template it derives three things: a .NET DateTimeFormatInfo pattern, a
 * composite format string that takes year, month and day as arguments 0, 1 and 2, and the date
 * separator. Build runs once, from the private constructor, and fills every derived property from
 * DateFormat; only Build assigns the private setters. For a three-token template, Build also cuts
 * out the day or year token and constructs a year-month or month-day instance that shares the time
 * and separator settings.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Lib
{
    public class DateTimeFormat : IDateTimeFormat
    {
        /// <summary>
        /// Matches a percent sign followed by y, m or d in either case; each match becomes one
        /// entry of DateFormatParts, while separators and any other characters are dropped from the
        /// split.
        /// </summary>
        private static readonly Regex _splitDateFormat = new Regex(@"\%[ymd]",
                                                                   RegexOptions.Singleline | RegexOptions.IgnoreCase);


        private DateTimeFormat(string dateFormat, char timeSeparator, bool isAmPm, char dateTimeSeparator,
                               char millisecondsSeparator)
        {
            if (dateFormat == null) throw new ArgumentNullException("dateFormat");
            if (string.IsNullOrWhiteSpace(dateFormat))
                throw new ArgumentException("Argument 'dateFormat' must not be empty.");

            DateFormat = dateFormat;
            DateTimeSeparatorChar = dateTimeSeparator;
            MillisecondsSeparatorChar = millisecondsSeparator;
            TimeSeparatorChar = timeSeparator;
            IsAmPm = isAmPm;

            // Build must run after the assignments above, because it reads DateFormat and copies
            // the time and separator characters into the derived clones.
            Build();
        }


        /// <summary>
        /// Tokens in template order: "%Y.%M.%D" gives ["%Y", "%M", "%D"]. The year, month and day
        /// indexes point into this array and are negative when a token is absent.
        /// </summary>
        private string[] DateFormatParts { get; set; }


        public DateTimeFormatInfo FormatInfo { get; private set; }

        public int DayIndex { get; private set; }

        public string FormatString { get; private set; }

        public IDateTimeFormat YearMonthFormat { get; private set; }

        public IDateTimeFormat MonthDayFormat { get; private set; }

        public int MonthIndex { get; private set; }

        public bool TwoDigitYear { get; private set; }

        public int YearIndex { get; private set; }


        public string DateFormat { get; private set; }

        public char DateSeparatorChar { get; private set; }

        public char DateTimeSeparatorChar { get; private set; }


        /// <summary>
        /// The second character of a token decides padding: "%Y" pads, "%y" does not; the same rule
        /// holds for month and day.
        /// </summary>
        public bool ZeroPadYear
        {
            get { return YearIndex >= 0 && DateFormatParts[YearIndex][1] == 'Y'; }
        }

        public bool ZeroPadMonth
        {
            get { return MonthIndex >= 0 && DateFormatParts[MonthIndex][1] == 'M'; }
        }

        public bool ZeroPadDay
        {
            get { return DayIndex >= 0 && DateFormatParts[DayIndex][1] == 'D'; }
        }


        public char MillisecondsSeparatorChar { get; private set; }

        public bool IsAmPm { get; private set; }

        public char TimeSeparatorChar { get; private set; }


        private void Build()
        {
            // DateFormatParts and DateSeparatorChar must be set before the calls further down,
            // which read them through the ZeroPad properties and RemoveDateFormatPart.
            var dateFormatParts = SplitDateFormat(DateFormat);

            DateFormatParts = dateFormatParts;

            DateSeparatorChar = FindDateSeparator(DateFormat);

            // Lookups ignore case, so a token is found in either padding style.
            YearIndex = dateFormatParts.IndexOf("%Y", StringComparison.OrdinalIgnoreCase);
            MonthIndex = dateFormatParts.IndexOf("%M", StringComparison.OrdinalIgnoreCase);
            DayIndex = dateFormatParts.IndexOf("%D", StringComparison.OrdinalIgnoreCase);
            // Only the lowercase token counts as a two-digit year.
            TwoDigitYear = YearIndex >= 0 && dateFormatParts[YearIndex] == "%y";
            // Each clone has two tokens, so its own Build leaves both variants null and the
            // recursion stops after one level. For example, "%Y.%M.%D" gives "%Y.%M" here and
            // "%M.%D" below.
            YearMonthFormat = dateFormatParts.Length == 3 && DayIndex >= 0
                                  ? Clone(RemoveDateFormatPart(DateFormat, "%d"))
                                  : null;
            MonthDayFormat = dateFormatParts.Length == 3 && YearIndex >= 0
                                 ? Clone(RemoveDateFormatPart(DateFormat, "%y"))
                                 : null;
            FormatInfo = BuildDateTimeFormatInfo();
            FormatString = BuildFormatString();
        }

        private static char FindDateSeparator(string dateFormat)
        {
            // Returns the first character that is not %, y, m or d in any case, so only one
            // separator is recognised. A template of tokens alone, such as "%Y%M%D", yields '\0',
            // meaning no separator.
            return dateFormat.FirstOrDefault(c => "%ymd".IndexOf(c.ToString(), StringComparison.OrdinalIgnoreCase) < 0);
        }

        private string RemoveDateFormatPart(string dateFormat, string part)
        {
            var upperPart = part.ToUpper(CultureInfo.CurrentCulture);
            var lowerPart = part.ToLower(CultureInfo.CurrentCulture);
            // A '\0' separator becomes an empty string, so that the token alone is removed.
            var dateSeparator = DateSeparatorChar == '\0' ? string.Empty : DateSeparatorChar.ToString();
            // Trying both sides of the separator and both cases removes a token whether it is
            // first, middle or last. For example, removing "%d" from "%Y.%M.%D" matches ".%D" and
            // leaves "%Y.%M".
            var result = dateFormat.Replace(lowerPart + dateSeparator, string.Empty)
                                   .Replace(dateSeparator + lowerPart, string.Empty)
                                   .Replace(dateSeparator + upperPart, string.Empty)
                                   .Replace(upperPart + dateSeparator, string.Empty);

            // An unchanged length means no variant matched, so the token was not in the template.
            if (dateFormat.Length == result.Length)
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Failed to remove date format part '{0}' from '{1}'! The part does not exist.", part,
                                  dateFormat));

            return result;
        }

        private DateTimeFormatInfo BuildDateTimeFormatInfo()
        {
            // Each slot is filled at its token's index, so the output keeps the template order;
            // slots of absent tokens stay null and are skipped.
            var formatParts = new string[DateFormatParts.Length];

            // Maps tokens to custom .NET specifiers: "%Y" gives "yyyy", "%M" gives "MM", "%D"
            // gives "dd", and unpadded tokens keep the single-letter "%" form.
            if (0 <= YearIndex) formatParts[YearIndex] = ZeroPadYear ? TwoDigitYear ? "yy" : "yyyy" : "%y";
            if (0 <= MonthIndex) formatParts[MonthIndex] = ZeroPadMonth ? "MM" : "%M";
            if (0 <= DayIndex) formatParts[DayIndex] = ZeroPadDay ? "dd" : "%d";

            var dateFormat = new StringBuilder();
            foreach (var part in formatParts)
            {
                if (part == null) continue;

                // The separator goes only between parts, never before the first, and with '\0' the
                // parts are joined directly. Literal text in the template other than the separator
                // is not carried over.
                if (0 < dateFormat.Length && DateSeparatorChar != '\0') dateFormat.Append(DateSeparatorChar);
                dateFormat.Append(part);
            }
            var formatString = dateFormat.ToString();

            return new DateTimeFormatInfo
                       {
                           ShortDatePattern = formatString,
                           LongDatePattern = formatString,
                           FullDateTimePattern = formatString,
                           DateSeparator = DateSeparatorChar.ToString(),
                           TimeSeparator = TimeSeparatorChar.ToString()
                       };
        }

        private string BuildFormatString()
        {
            var formatParts = new string[DateFormatParts.Length];

            // Argument positions are fixed at year 0, month 1 and day 2 whatever the template
            // order, so callers pass values the same way for every layout. For "%Y.%M.%D" the
            // result is "{0:0000}.{1:00}.{2:00}", which turns year 7, month 3 and day 5 into
            // "0007.03.05".
            if (0 <= YearIndex)
                formatParts[YearIndex] = ZeroPadYear ? TwoDigitYear ? "{0:00}" : "{0:0000}" : "{0}";
            if (0 <= MonthIndex) formatParts[MonthIndex] = ZeroPadMonth ? "{1:00}" : "{1}";
            if (0 <= DayIndex) formatParts[DayIndex] = ZeroPadDay ? "{2:00}" : "{2}";

            var dateFormat = new StringBuilder();
            foreach (var part in formatParts)
            {
                if (part == null) continue;

                if (0 < dateFormat.Length && DateSeparatorChar != '\0') dateFormat.Append(DateSeparatorChar);
                dateFormat.Append(part);
            }

            return dateFormat.ToString();
        }

        private DateTimeFormat Clone(string dateFormat)
        {
            // Only the date template changes; the time separator, AM/PM flag, date-time separator
            // and millisecond separator are copied.
            return new DateTimeFormat(dateFormat, TimeSeparatorChar, IsAmPm, DateTimeSeparatorChar,
                                      MillisecondsSeparatorChar);
        }


        public static DateTimeFormat Create(string dateFormat = "%Y.%M.%D", char timeSeparator = ':', bool isAmPm = false,
                                            char dateTimeSeparator = ',', char millisecondsSeparator = '.')
        {
            return new DateTimeFormat(dateFormat, timeSeparator, isAmPm, dateTimeSeparator, millisecondsSeparator);
        }

        public static DateTimeFormat CreateInvariant()
        {
            // Uses '\0' for every separator, so the template yields the format string
            // "{0:0000}{1:00}{2:00}" with no characters between the parts.
            return Create("%Y%M%D", '\0', false, '\0', '\0');
        }

        public static DateTimeFormat CreateXml()
        {
            // Joins date parts with '-' and puts 'T' between date and time, the layout of XML
            // date-time values.
            return Create("%Y-%M-%D", ':', false, 'T', '.');
        }

        private static string[] SplitDateFormat(string dateFormat)
        {
            return _splitDateFormat.Matches(dateFormat).Cast<Match>().Select(m => m.Value).ToArray();
        }
    }
}
