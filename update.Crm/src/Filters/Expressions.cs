using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Contracts.Schema;
using update.Crm.Schema;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Filters
{
    // CA1053: "We derive from this class in update.Crm in order to add constants for additional parameters"
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "We derive from this class in update.Crm in order to add constants for additional parameters")]
    public static class Expressions
    {
        /// <summary>
        /// The prefix of all parameters supported by PropertyFilter
        /// </summary>
        /// <remarks>
        /// Many CRM properties are created in context of the currently
        /// logged in user, so it is critical to reference current
        /// user data in an abstract way. These current user parameters
        /// are named: $cur*
        /// </remarks>
        public const string Prefix = "$cur";

        /// <summary>
        /// The prefix of all user defined parameters
        /// </summary>
        /// <remarks>
        /// Users may define their own set of paramates on filter instances. These
        /// parameters must be named: $par*
        /// </remarks>
        public const string UserParameter = "$parValue";

        /// <summary>
        /// The prefix of all user defined parameter names
        /// </summary>
        public const string UserParameterPrefix = "$par";

        /// <summary>
        /// The prefix for variable values
        /// </summary>
        public const string VariablePrefix = "$var";

        /// <summary>
        /// Parameter values that reference date information of the
        /// current system time
        /// </summary>
        public const string CurrentDay = Prefix + "Day";

        /// <summary>
        /// Evaluated by EvaluateDateExpression to an interval running from
        /// DateTime.Today.LastMonday() through the day six days later.
        /// </summary>
        public const string CurrentWeek = Prefix + "Week";

        /// <summary>
        /// Evaluates to the interval from the 1st to the last day of the current month, both
        /// inclusive.
        /// </summary>
        public const string CurrentMonth = Prefix + "Month";

        /// <summary>
        /// Evaluates to the start and end of the interval returned by ToQuarterInterval for today's
        /// quarter.
        /// </summary>
        public const string CurrentQuarter = Prefix + "Quarter";

        /// <summary>
        /// Evaluates to the interval from 1 January to 31 December of the current year.
        /// </summary>
        public const string CurrentYear = Prefix + "Year";

        public const string CurrentFiscalYear = Prefix + "YearFY";

        /// <summary>
        /// The four fd names each evaluate to a single date, the first day of the period, rather
        /// than to an interval.
        /// </summary>
        public const string FirstDayOfCurrentWeek = Prefix + "fdWeek";

        public const string FirstDayOfCurrentMonth = Prefix + "fdMonth";

        public const string FirstDayOfCurrentQuarter = Prefix + "fdQuarter";

        public const string FirstDayOfCurrentYear = Prefix + "fdYear";

        public const string PreviousDay = "$prevDay";

        public const string PreviousMonth = "$prevMonth";

        public const string PreviousQuarter = "$prevQuarter";


        /// <summary>
        /// The three time names differ in precision: minutes, seconds or milliseconds are kept, and
        /// everything finer is dropped by EvaluateTimeExpression.
        /// </summary>
        public const string CurrentTimeMin = Prefix + "TimeMin";

        public const string CurrentTimeSec = Prefix + "TimeSec";

        public const string CurrentTimeMilliseconds = Prefix + "TimeMs";

        /// <summary>
        /// Refers to the current system time
        /// </summary>
        /// <remarks>
        /// Is an alias for $curTimeMin. These time expressions
        /// can be chained with +- expressions to relate the
        /// current time to the time used as target of
        /// a relative date propery field.
        /// </remarks>
        public const string CurrentTime = Prefix + "Time";

        /// <summary>
        /// The rep and group names below go through OnEvaluateRepExpression and the session's
        /// EvaluateFilterExpression, except MyLeader, MyDeputy and Tenant, which read the current
        /// user directly.
        /// </summary>
        public const string CurrentRep = Prefix + "Rep";

        public const string CurrentGroup = Prefix + "Group";

        public const string CurrentAllGroup = Prefix + "AllGroups";

        public const string CurrentOrgGroup = Prefix + "OrgGroup";

        public const string CurrentExtGroup = Prefix + "ExtGroup";

        /// <summary>
        /// Unlike CurrentLeader, this is evaluated locally to a single rep id, the leader of the
        /// current user's organizational group.
        /// </summary>
        public const string MyLeader = Prefix + "MyLeader";

        public const string CurrentLeader = Prefix + "Leader";

        /// <summary>
        /// Evaluated locally to the DeputyID of the current user's own rep, not through the
        /// session's filter evaluation.
        /// </summary>
        public const string MyDeputy = Prefix + "MyDeputy";

        public const string CurrentDeputy = Prefix + "Deputy";

        public const string CurrentSuperior = Prefix + "Superior"; // My superior

        public const string CurrentSuperiorLine = Prefix + "SupLine"; // My line of superiors

        /// <summary>
        /// Resolves to the tenant number of the current user's rep, with the tenant name as display
        /// text.
        /// </summary>
        public const string CurrentTenant = Prefix + "Tenant";

        /// <summary>
        /// May be followed by date calculations, e.g. $curLastLogin-1w, which OnEvaluateLastLogin
        /// applies to the stored login date.
        /// </summary>
        public const string LastLogin = Prefix + "LastLogin";

        /// <summary>
        /// Resolves to the session's base currency code, displayed as the catalog text for the
        /// target field.
        /// </summary>
        public const string CurrentCurrency = Prefix + "Currency";

        /// <summary>
        /// Resolves a $cur date name plus an optional calculation suffix into one date or an
        /// inclusive two-date interval. The prefix tests run in a fixed order and the first match
        /// wins. The suffix after the name shifts every date in the array in place, so both ends of
        /// an interval move together. Example: '$curWeek+1w' matches CurrentWeek, index becomes 8,
        /// and '+1w' moves both ends forward by seven days.
        /// </summary>
        public static IExpressionEvaluationResult EvaluateDateExpression(IServiceLocator services, string expression, FieldUid field)
        {
            var localizer = services.Get<ILocalizer>();
            string description;

            // Try to match a known expression to get at the description text
            DateTime[] dates;
            // Counts the characters taken up by the matched name; everything after them is treated
            // as the calculation suffix.
            int index = 0;
            if (expression.StartsWith(FirstDayOfCurrentWeek, StringComparison.CurrentCulture))
            {
                dates = new[] { DateTime.Today.LastMonday() };
                description = localizer.Translate("TXT_XSelFilter_Text_27", "First day of the current week");
                index += FirstDayOfCurrentWeek.Length;
            }
            else if (expression.StartsWith(FirstDayOfCurrentMonth, StringComparison.CurrentCulture))
            {
                var today = DateTime.Today;
                dates = new[] { new DateTime(today.Year, today.Month, 1) };
                description = localizer.Translate("TXT_XSelFilter_Text_28", "First day of the current month");
                index += FirstDayOfCurrentMonth.Length;
            }
            else if (expression.StartsWith(FirstDayOfCurrentYear, StringComparison.CurrentCulture))
            {
                var today = DateTime.Today;
                dates = new[] { new DateTime(today.Year, 1, 1) };
                description = localizer.Translate("TXT_XSelFilter_Text_29", "First day of the current year");
                index += FirstDayOfCurrentYear.Length;
            }
            else if (expression.StartsWith(FirstDayOfCurrentQuarter, StringComparison.CurrentCulture))
            {
                var today = DateTime.Today;
                // Quarter q starts in month 1 + (q - 1) * 3, so quarter 3 gives month 7 and
                // quarter 4 gives month 10.
                dates = new[] { new DateTime(today.Year, 1 + ((today.GetQuarter() - 1) * 3), 1) };
                description = localizer.Translate("TXT_XSelFilter_Text_53", "First day of the current quarter");
                index += FirstDayOfCurrentQuarter.Length;
            }
            else if (expression.StartsWith(CurrentWeek, StringComparison.CurrentCulture))
            {
                // Will evaluate to an interval by setting the dates accordingly
                var start = DateTime.Today.LastMonday();
                // The end is the start plus six days, so the interval covers seven days inclusive.
                dates = new[] { start, start.AddDays(6) };
                description = "In current week";
                index += CurrentWeek.Length;
            }
            else if (expression.StartsWith(CurrentMonth, StringComparison.CurrentCulture))
            {
                // Will evaluate to an interval by setting the dates accordingly
                var today = DateTime.Today;
                var start = new DateTime(today.Year, today.Month, 1);
                // The end is the last day of the month, inclusive. For March, the 1st plus
                // 30 days gives the 31st of March.
                dates = new[] { start, start.AddDays(DateTime.DaysInMonth(start.Year, start.Month) - 1) };
                description = "In current month";
                index += CurrentMonth.Length;
            }
            else if (expression.StartsWith(CurrentYear, StringComparison.CurrentCulture))
            {
                // Will evaluate to an interval by setting the dates accordingly
                var now = DateTime.Today;
                dates = new[] { new DateTime(now.Year, 1, 1), new DateTime(now.Year, 12, 31) };
                description = "In current year";
                index += CurrentYear.Length;
            }
            else if (expression.StartsWith(CurrentQuarter, StringComparison.CurrentCulture))
            {
                // Will evaluate to an interval by setting the dates accordingly
                var now = DateTime.Today;
                var interval = now.ToQuarterInterval(now.GetQuarter());
                dates = new[] { interval.Start, interval.End };
                description = "In current quarter";
                index += CurrentQuarter.Length;
            }
            else
            {
                // Any text not matched above is treated as $curDay: today's date, with the first
                // CurrentDay.Length characters (7) skipped as the name. For '$curDay-3' the result
                // is three days before today.
                dates = new[] { DateTime.Today };
                description = localizer.Translate("TXT_XSelFilter_Text_26", "Today");
                index += CurrentDay.Length;
            }

            // Evaluate any remaining expression part
            if (index < expression.Length)
                EvaluateDateCalculations(expression.Substring(index), dates);

            // Create a display value from the resulting dates, then returns the result object.
            var session = services.TryGet<ICrmBaseSession>();
            // Without an ICrmBaseSession the dates fall back to DateTime.ToString in the current
            // culture. With a session, each date is formatted as an ISO date by the session's type
            // converter.
            var displayValues = session == null ? dates.Select(v => v.ToString()) : dates.Select(value => session.TypeConverter.ToString(value, TypeConverterDateStringType.IsoDate));
            // Interval ends are joined with '-', so a two-date result displays as start-end and a
            // single date shows alone.
            var displayValue = String.Join("-", displayValues);

            // The result shape depends on the array length: no dates give a null value, two or
            // more give a DateTimeInterval of the first two, and one gives the DateTime itself.
            if (dates.Length < 1)
                return new ExpressionEvaluationResult { Field = field, Value = null, DisplayValue = displayValue, Description = description };

            if (dates.Length >= 2)
                return new ExpressionEvaluationResult
                {
                    Field = field,
                    Value = new DateTimeInterval { Start = dates[0], End = dates[1] },
                    DisplayValue = displayValue,
                    Description = description
                };

            return new ExpressionEvaluationResult { Field = field, Value = dates[0], DisplayValue = displayValue, Description = description };
        }

        /// <summary>
        /// Resolves $curTime, $curTimeMin, $curTimeSec or $curTimeMs to the current local time of
        /// day, cut to the named precision. It then applies any trailing hour or minute calculation
        /// and formats the display text at the same precision. Unrecognised names return null
        /// rather than a result object.
        /// </summary>
        public static IExpressionEvaluationResult EvaluateTimeExpression(IServiceLocator services, string expression, FieldUid field)
        {
            var localizer = services.Get<ILocalizer>();
            var converter = services.Get<ITypeConverter>();

            // Try to match a known expression to get at the description text
            var index = 0;
            string description;

            // The clock is read once. Each branch then rebuilds the TimeSpan from its parts, which
            // drops the finer components.
            var time = DateTime.Now.TimeOfDay;
            TypeConverterTimeStringType typeConverterTimeStringType;

            // Longer names are tested first because $curTime is a prefix of all three precise
            // names. Testing it earlier would send every time expression to the minute branch and
            // leave 'Ms', 'Sec' or 'Min' as an invalid calculation suffix.
            if (expression.StartsWith(CurrentTimeMilliseconds, StringComparison.CurrentCulture))
            {
                index += CurrentTimeMilliseconds.Length;

                // Days are set to 0 and ticks below one millisecond are discarded.
                time = new TimeSpan(0, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
                typeConverterTimeStringType = TypeConverterTimeStringType.HoursMinutesSecondsMilliseconds;

                description = localizer.Translate("TXT_XSelFilter_Text_76", "Current time (hh:mm:ss:ms)");
            }
            else if (expression.StartsWith(CurrentTimeSec, StringComparison.CurrentCulture))
            {
                index += CurrentTimeSec.Length;

                time = new TimeSpan(time.Hours, time.Minutes, time.Seconds);
                typeConverterTimeStringType = TypeConverterTimeStringType.HoursMinutesSeconds;
                            
                description = localizer.Translate("TXT_XSelFilter_Text_75", "Current time (hh:mm:ss)");
            }
            else if (expression.StartsWith(CurrentTimeMin, StringComparison.CurrentCulture) || expression.StartsWith(CurrentTime, StringComparison.CurrentCulture))
            {
                // Both names share this branch, so the consumed length depends on which one
                // actually matched: 11 characters for $curTimeMin, 8 for $curTime.
                index += expression.StartsWith(CurrentTimeMin, StringComparison.CurrentCulture) ? CurrentTimeMin.Length : CurrentTime.Length;

                time = new TimeSpan(time.Hours, time.Minutes, 0);
                typeConverterTimeStringType = TypeConverterTimeStringType.Time;
                description = localizer.Translate("TXT_XSelFilter_Text_74", "Current time (hh:mm)");
            }
            else
            {
                return null;
            }

            // A one-element array lets the generic calculation helper update the value in place.
            // Example: 10:15 with the suffix '+2h-30' becomes 12:15 and then 11:45.
            var values = new[] {time};

            // Evaluate any remaining expression part
            if (index < expression.Length)
                EvaluateTimeCalculations(expression.Substring(index), values);

            var resultTime = values[0];

            return new ExpressionEvaluationResult
            {
                Field = field, Value = resultTime, DisplayValue = converter.ToString(resultTime, typeConverterTimeStringType), Description = description
            };
        }


        /// <summary>
        /// Ordinal, case-insensitive substring test; a match anywhere in source counts, not only at
        /// the start.
        /// </summary>
        private static bool IgnoreCaseContains(string source, string fragment)
        {
            return source.IndexOf(fragment, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Classifies a string by the first marker it contains, tested in the order $cur, $par,
        /// $var, then a leading date pattern. The substring tests ignore case and position, so
        /// 'x$CURRep' counts as a registered expression, and text holding both $cur and $par counts
        /// as registered. UserParameter ('$parValue') falls under UserDefinedParameter through its
        /// $par prefix. Null yields None.
        /// </summary>
        public static ExpressionType GetExpressionType(this string expression)
        {
            if (expression == null)
                return ExpressionType.None;
            if (IgnoreCaseContains(expression, Prefix))
                return ExpressionType.RegisteredExpression;
            if (IgnoreCaseContains(expression, UserParameterPrefix))
                return ExpressionType.UserDefinedParameter;
            if (IgnoreCaseContains(expression, VariablePrefix))
                return ExpressionType.VariableValue;
            if (_datePattern.IsMatch(expression))
                return ExpressionType.DateExpression;
            return ExpressionType.None;
        }

        /// <summary>
        /// Returns true when the expression contains '*' or '?'; null returns false.
        /// </summary>
        public static bool ContainsWildcards(string expression)
        {
            return expression != null && expression.IndexOfAny(WildcardCharacters) >= 0;
        }

        /// <summary>
        /// Expands a date pattern made of '$' plus eight characters of digits, '#' or '?', laid out
        /// as yyyyMMdd. An all-'#' part takes today's value. Parts containing '?' use today's value
        /// in the arithmetic but keep their text, while the other parts are overwritten from the
        /// shifted date. Example: '$????##01+1m' in May gives year today, month 5, day 1; +1m
        /// yields June 1 and the result '????0601'.
        /// </summary>
        internal static string EvaluateDatePattern(string expression)
        {
            // Return if the value is empty or not a date pattern
            if (String.IsNullOrEmpty(expression))
                return expression;

            // Trailing text after the eight pattern characters is allowed by the regex and becomes
            // the calculation suffix.
            if (!_datePattern.IsMatch(expression))
                return expression;

            DateTime now = DateTime.Now;

            // Skips the leading '$'. The fixed offsets 0-4, 4-6 and 6-8 rely on the regex having
            // guaranteed eight characters.
            string body = expression.Substring(1);
            string yearText = body.Substring(0, 4);
            string monthText = body.Substring(4, 2);
            string dayText = body.Substring(6, 2);

            // Only a part made entirely of '#' is replaced with today's value.
            if (yearText == "####") yearText = now.ToString("yyyy", CultureInfo.CurrentCulture);
            if (monthText == "##") monthText = now.ToString("MM", CultureInfo.CurrentCulture);
            if (dayText == "##") dayText = now.ToString("dd", CultureInfo.CurrentCulture);

            // Without a suffix no arithmetic is needed, so '?' parts are returned as they stand.
            if (body.Length <= 8) return String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", yearText, monthText, dayText);

            bool yearIsVar = yearText.Contains('?');
            bool monthIsVar = monthText.Contains('?');
            bool dayIsVar = dayText.Contains('?');

            // A '?' part takes today's value so that a DateTime can be built. The other parts must
            // parse as integers, and an impossible combination such as month 13 makes the DateTime
            // constructor throw.
            Int32 year = yearIsVar ? now.Year : Convert.ToInt32(yearText, CultureInfo.CurrentCulture);
            Int32 month = monthIsVar ? now.Month : Convert.ToInt32(monthText, CultureInfo.CurrentCulture);
            Int32 day = dayIsVar ? now.Day : Convert.ToInt32(dayText, CultureInfo.CurrentCulture);

            var dates = new[] { new DateTime(year, month, day) };
            EvaluateDateCalculations(body.Substring(8), dates);

            var evaluateDate = dates[0];
            // Month and day are zero-padded to two digits, e.g. 6 becomes '06'; the year is
            // written as an unpadded integer.
            if (!yearIsVar) yearText = evaluateDate.Year.ToString(CultureInfo.CurrentCulture);
            if (!monthIsVar) monthText = string.Format(CultureInfo.InvariantCulture, "{0:00}", evaluateDate.Month);
            if (!dayIsVar) dayText = string.Format(CultureInfo.InvariantCulture, "{0:00}", evaluateDate.Day);

            return String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", yearText, monthText, dayText);
        }

        /// <summary>
        /// Accepts the whole remaining string when it begins with a date pattern, so any
        /// calculation suffix is consumed together with the pattern; otherwise it returns -1.
        /// </summary>
        internal static int MatchDateExpression(string expression)
        {
            if (!_datePattern.Match(expression).Success)
                return -1;
            return expression.Length;
        }

        /// <summary>
        /// Returns the length of a leading '$flag=...;' block up to and including the first
        /// semicolon, or -1 when the text does not start that way.
        /// </summary>
        internal static int MatchFlags(string expression)
        {
            Match m = _flagPattern.Match(expression);
            if (m.Success)
                return m.Length;
            return -1;
        }

        /// <summary>
        /// Evaluate calculations on the specified values based on the expression and return the result.
        /// </summary>
        public static void EvaluateDateCalculations(string expression, IList<DateTime> values)
        {
            // Uses DateCalculationEvaluator, so the units understood are w, m, q and y, with any
            // other unit or none meaning days.
            EvaluateCalculations(expression, values, DateCalculationEvaluator);
        }

        /// <summary>
        /// Evaluate calculations on the specified values based on the expression and return the result.
        /// </summary>
        public static void EvaluateTimeCalculations(string expression, IList<TimeSpan> values)
        {
            // Time units are 'h' for hours; every other unit, including none, means minutes.
            EvaluateCalculations(expression, values, TimeCalculationEvaluator);
        }

        /// <summary>
        /// Maps one signed term to a DateTime shift: 'w' is seven days, 'm' months, 'y' years, 'q'
        /// three months, and any other unit, including an empty one, counts as days. AddMonths
        /// keeps the day where it can and otherwise uses the month's last day. So the 31st of
        /// January plus '+1m' lands on the last day of February.
        /// </summary>
        private static DateTime DateCalculationEvaluator(DateTime value, int increment, string unit)
        {
            switch (unit)
            {
                case "w":
                    // Multiplying as long keeps increment * 7 from overflowing int before the
                    // value reaches AddDays.
                    return value.AddDays(increment*7L);

                case "m":
                    return value.AddMonths(increment);

                case "y":
                    return value.AddYears(increment);

                case "q":
                    // The product is formed as long because increment * 3 overflows int for
                    // increments above 715827882. The clamp keeps the later cast from wrapping to
                    // a negative month count.
                    long incrementLong = increment*3L;
                    int incrementInt32;

                    if (incrementLong > int.MaxValue)
                    {
                        // cannot AddMonths with more than 2147483647
                        incrementInt32 = int.MaxValue;
                    }
                    else
                    {
                        incrementInt32 = (int) (incrementLong);
                    }
                    return value.AddMonths(incrementInt32);

                default:
                    return value.AddDays(increment);
            }
        }

        /// <summary>
        /// Adds the increment as hours when the unit is 'h' and as minutes otherwise; for example,
        /// '+90' adds one and a half hours.
        /// </summary>
        private static TimeSpan TimeCalculationEvaluator(TimeSpan value, int increment, string unit)
        {
            return (unit == "h")
                        ? value.Add(TimeSpan.FromHours(increment))
                        : value.Add(TimeSpan.FromMinutes(increment));
        }

        /// <summary>
        /// Shared engine for date and time arithmetic. The suffix is lowercased and checked as a
        /// whole against the validation pattern. The parse pattern then splits it into sign, digits
        /// and an optional one-character unit. Each parsed term is applied, in order, to every
        /// element of values in place. A null or empty suffix leaves values untouched.
        /// </summary>
        private static void EvaluateCalculations<T>(string expression, IList<T> values, Func<T, int, string, T> evaluator)
        {
            if (String.IsNullOrEmpty(expression))
                return;

            // Lowercasing lets units such as 'W' or 'M' reach the evaluators' lowercase case
            // labels.
            expression = expression.ToLower(CultureInfo.CurrentCulture);
            // A suffix that is not a chain of sign, digits and optional unit, such as 'abc' or
            // '+', throws ArgumentException instead of being partly applied.
            if (!_calculationValidationPattern.IsMatch(expression))
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Invalid calculation expression '{0}'. The pattern for calculations is: ([+-][0-9]+[a-z]?)+", expression));

            foreach (Match matchGroup in _calculationParsePattern.Matches(expression))
            {
                GroupCollection groups = matchGroup.Groups;
                char signValue = groups["sign"].Value[0];
                // Digits beyond the Int32 range make Int32.Parse throw OverflowException. The sign
                // is applied afterwards, so '-5' becomes -5.
                int incrementValue = Int32.Parse(groups["increment"].Value, CultureInfo.CurrentCulture);
                int increment = signValue == '+' ? incrementValue : -incrementValue;
                string unit = groups["unit"].Value;
                // Terms are applied one after another, so order matters: from the 31st of January,
                // '+1m-1d' first reaches the last day of February and then the day before it.
                for (int index = 0; index < values.Count; index++)
                {
                    values[index] = evaluator(values[index], increment, unit);
                }
            }
        }

        /// <summary>
        /// Characters treated as wildcards by ContainsWildcards.
        /// </summary>
        public static readonly char[] WildcardCharacters = new[] { '*', '?' };

        #region Registered expressions backing store

        /// <summary>
        /// Matches '$' followed by exactly eight digits, '?' or '#'. It is anchored only at the
        /// start, so calculation text may follow.
        /// </summary>
        private static readonly Regex _datePattern = new Regex(@"^\$[0-9\?#]{8}", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches '$flag=' followed by any characters up to and including the first ';'.
        /// </summary>
        private static readonly Regex _flagPattern = new Regex(@"^\$flag=[^;]*;", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Whole-string check: one or more terms of sign, digits and an optional non-digit unit,
        /// with whitespace allowed around each part.
        /// </summary>
        private static readonly Regex _calculationValidationPattern = new Regex(@"^\s*([\+-]\s*\d+\s*\D?\s*)+$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Unanchored form used to enumerate terms; its named groups sign, increment and unit feed
        /// EvaluateCalculations.
        /// </summary>
        private static readonly Regex _calculationParsePattern = new Regex(@"\s*(?<sign>[\+-])\s*(?<increment>\d+)\s*(?<unit>\D?)\s*", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Names registered with OnEvaluateDateExpression and also exposed through
        /// DateExpressionNames. EvaluateDateExpression tells them apart by its own prefix order,
        /// not by this list.
        /// </summary>
        private static readonly string[] _dateExpressionNames =
        {
            CurrentDay,
            FirstDayOfCurrentWeek,
            FirstDayOfCurrentMonth,
            FirstDayOfCurrentYear,
            FirstDayOfCurrentQuarter,
            CurrentWeek,
            CurrentMonth,
            CurrentYear,
            CurrentQuarter
        };

        /// <summary>
        /// Time names registered with OnEvaluateTimeExpression and the ContainedInText policy.
        /// </summary>
        private static readonly string[] _timeExpressionNames =
        {
            CurrentTimeMilliseconds,
            CurrentTimeSec,
            CurrentTimeMin,
            CurrentTime
        };


        public static IEnumerable<string> DateExpressionNames
        {
            get { return _dateExpressionNames; }
        }

        /// <summary>
        /// Adds every expression this class knows to the service's RegisteredExpressions list. Each
        /// entry pairs a name with a matcher delegate that decides how much text it claims, an
        /// evaluator delegate, an optional evaluation policy and, for most entries, a default
        /// field. The FieldUid values are created once and shared by the entries that use them.
        /// </summary>
        public static void Register(IExpressionsService expressionsService)
        {
            var defaultField_ID_0 = FieldUid.From("ID", 0);
            var defaultField_A1_37 = FieldUid.From("A1", 37);
            var defaultField_ID_86 = FieldUid.From("ID", 86);
            var defaultField_ID_4015 = FieldUid.From("ID", 4015);
            var defaultField_B2_4005 = FieldUid.From("B2", 4005);

            // Date names use an end-of-string matcher and share OnEvaluateDateExpression.
            foreach (var name in DateExpressionNames)
            {
                expressionsService.RegisteredExpressions.Add(new RegisteredExpression
                {
                    Name = name,
                    Matcher = RegisteredExpression.CreateEndOfStringMatcher(name),
                    Evaluator = OnEvaluateDateExpression,
                    DefaultField = defaultField_ID_86
                });
            }

            // Group-style names use an end-of-word matcher. CurrentGroup and CurrentAllGroup share
            // one evaluator and differ only in the expression text passed on to the session.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentRep, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentRep), Evaluator = OnEvaluateCurrentRep, DefaultField = defaultField_ID_0, });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentGroup, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentGroup), Evaluator = OnEvaluateCurrentGroup, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentAllGroup, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentAllGroup), Evaluator = OnEvaluateCurrentGroup, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentLeader, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentLeader), Evaluator = OnEvaluateCurrentLeader, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentDeputy, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentDeputy), Evaluator = OnEvaluateCurrentDeputy, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentSuperior, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentSuperior), Evaluator = OnEvaluateCurrentSuperior, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentSuperiorLine, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentSuperiorLine), Evaluator = OnEvaluateCurrentSuperiorLine, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentOrgGroup, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentOrgGroup), Evaluator = OnEvaluateCurrentOrgGroup, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentExtGroup, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentExtGroup), Evaluator = OnEvaluateCurrentExtGroup, DefaultField = defaultField_A1_37 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = MyLeader, Matcher = RegisteredExpression.CreateEndOfWordMatcher(MyLeader), Evaluator = OnEvaluateCurrentMyLeader, DefaultField = defaultField_ID_0 });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = MyDeputy, Matcher = RegisteredExpression.CreateEndOfWordMatcher(MyDeputy), Evaluator = OnEvaluateCurrentMyDeputy });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = CurrentTenant, Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentTenant), Evaluator = OnEvaluateCurrentTenant, DefaultField = defaultField_ID_0 });

            // Name here is only a label; MatchDateExpression claims the pattern together with its
            // whole suffix.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = "DateExpression", Matcher = MatchDateExpression, Evaluator = OnEvaluateDatePattern, EvaluationPolicy = ExpressionEvaluationPolicies.All, DefaultField = defaultField_ID_86 });
            // Flag blocks are registered with IsFlag set and the Never policy; their evaluator
            // returns the raw text.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = "Flags", Matcher = MatchFlags, Evaluator = OnEvaluateFlagExpression, IsFlag = true, EvaluationPolicy = ExpressionEvaluationPolicies.Never });
            // Registered with its own default field; OnEvaluateLastLogin reads any calculation
            // suffix from the expression it receives.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = LastLogin, Matcher = RegisteredExpression.CreateEndOfStringMatcher(LastLogin), EvaluationPolicy = ExpressionEvaluationPolicies.ContainedInText, Evaluator = OnEvaluateLastLogin, DefaultField = FieldUid.From("ID", 4011) });

            // For these three entries the Name is descriptive, not literal: the regex-based
            // matchers decide which text qualifies. The $var and $cur(area,id) forms use
            // ExactMatch.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = VariablePrefix, Matcher = OnVariableExpressionMatcher, Evaluator = OnEvaluateVariableExpression, EvaluationPolicy = ExpressionEvaluationPolicies.ExactMatch });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = "$cur({infoaAreaId},{fieldId})", Matcher = OnFieldIdValueExpressionMatcher, Evaluator = OnEvaluateFieldIdValueExpression, EvaluationPolicy = ExpressionEvaluationPolicies.ExactMatch });
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression { Name = "$cur({infoaAreaId},{fieldName})", Matcher = OnFieldNameValueExpressionMatcher, Evaluator = OnEvaluateFieldNameValueExpression, EvaluationPolicy = ExpressionEvaluationPolicies.ExactMatch | ExpressionEvaluationPolicies.ContainedInText });

            foreach (var name in _timeExpressionNames)
            {
                expressionsService.RegisteredExpressions.Add(new RegisteredExpression
                {
                    Name = name,
                    Matcher = RegisteredExpression.CreateEndOfStringMatcher(name),
                    Evaluator = OnEvaluateTimeExpression,
                    EvaluationPolicy = ExpressionEvaluationPolicies.ContainedInText,
                    DefaultField = defaultField_ID_4015
                });
            }

            // Currency is registered with the ContainedInText policy and its own default field.
            expressionsService.RegisteredExpressions.Add(new RegisteredExpression
            {
                Name = CurrentCurrency,
                Matcher = RegisteredExpression.CreateEndOfWordMatcher(CurrentCurrency),
                Evaluator = OnEvaluateCurrentCurrency,
                EvaluationPolicy = ExpressionEvaluationPolicies.ContainedInText,
                DefaultField = defaultField_B2_4005
            });
        }

        /// <summary>
        /// Passes the current-user description to the shared rep evaluator, which sends the
        /// expression text itself to the session.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateCurrentRep(IServiceLocator services, FieldUid field, string expression)
        {
            var localizer = services.Get<ILocalizer>();
            return OnEvaluateRepExpression(services, field, expression, localizer.Translate("TXT_XSelFilter_Text_25", "Current user"));
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentGroup(IServiceLocator services, FieldUid field, string expression)
        {
            string description = services.Get<ILocalizer>().Translate("TXT_XSelFilter_Text_102", "All groups I am member of");
            return OnEvaluateRepExpression(services, field, expression, description);
        }

        /// <summary>
        /// Shared by the rep, group, leader, deputy and superior names. Given the field's base info
        /// area index and field id, the session's EvaluateFilterExpression turns the expression
        /// into a ';'-separated list of rep ids. Each id is looked up for its name, and the value
        /// is shaped to suit the target field. Example: '5;7' on a non-participants field gives
        /// Value int[] {5, 7} and DisplayValue 'nameOf5,nameOf7'.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateRepExpression(IServiceLocator services, FieldUid field, string expression, string description)
        {
            var evaluated = services.Get<ISession>()
                .EvaluateFilterExpression(field.InfoAreaId.ToBaseInfoAreaIndex(), field.FieldId, expression);

            // Null, or an unchanged string, means the session did not resolve the expression, so
            // it is returned as the value with no display text.
            if (evaluated == null || string.CompareOrdinal(evaluated, expression) == 0)
            {
                return new ExpressionEvaluationResult { Field = field, Value = evaluated, DisplayValue = null, Description = description };
            }

            // An empty result means no matching reps; it produces a null value below.
            var repIds = string.IsNullOrEmpty(evaluated)
                ? new int[0]
                : evaluated
                .Split(new[] {';'})
                .ParseInt32();

            if (repIds.Length < 1)
            {
                return new ExpressionEvaluationResult { Field = field, Value = null, DisplayValue = null, Description = description };
            }

            var repsService = services.Get<IRepsService>();
            // Reps the service cannot read contribute an empty name, which keeps positions aligned
            // with the ids. The query is lazy and runs at String.Join.
            var displayValues = repIds.Select(repId => new { repId, rep = repsService.Read(repId) })
                .Select(a => a.rep == null ? string.Empty : a.rep.Name);


            object value;

            // The target field's descriptor decides the value format.
            var fieldDescriptor = services.Get<IDatabaseSchema>()[field.InfoAreaId][field.FieldId];

            if (fieldDescriptor.IsParticipantsField())
            {
                // Participants fields take ids passed through RepTools.FormatParticipantId: a
                // single formatted id for one rep, an array for several.
                value = repIds.Length == 1 
                                        ? RepTools.FormatParticipantId(repIds[0]) 
                                        : (object)repIds.Select(RepTools.FormatParticipantId).ToArray();
            }
            else
            {
                // Other fields get a plain int for one id, or the whole int array for several.
                value = repIds.Length == 1 ? (object)repIds[0] : repIds;
            }

            return new ExpressionEvaluationResult { Field = field, Value = value, DisplayValue = String.Join(",", displayValues), Description = description };
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentLeader(IServiceLocator services, FieldUid field, string expression)
        {
            string description = services.Get<ILocalizer>().Translate("TXT_XSelFilter_Text_666", "All groups I am leader of");
            return OnEvaluateRepExpression(services, field, expression, description);
        }


        private static IExpressionEvaluationResult OnEvaluateCurrentDeputy(IServiceLocator services, FieldUid field, string expression)
        {
            string description = services.Get<ILocalizer>().Translate("TXT_XSelFilter_Text_666", "All reps I am the deputy of");
            return OnEvaluateRepExpression(services, field, expression, description);
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentSuperior(IServiceLocator services, FieldUid field, string expression)
        {
            string description = services.Get<ILocalizer>().Translate("TXT_XSelFilter_Text_57", "My superior");
            return OnEvaluateRepExpression(services, field, expression, description);
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentSuperiorLine(IServiceLocator services, FieldUid field, string expression)
        {
            string description = services.Get<ILocalizer>().Translate("TXT_XSelFilter_Text_80", "My line of superiors");
            return OnEvaluateRepExpression(services, field, expression, description);
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentOrgGroup(IServiceLocator services, FieldUid field, string expression)
        {
            var localizer = services.Get<ILocalizer>();
            return OnEvaluateRepExpression(services, field, expression, localizer.Translate("TXT_XSelFilter_Text_51", "The current reps organizational group."));
        }

        private static IExpressionEvaluationResult OnEvaluateCurrentExtGroup(IServiceLocator services, FieldUid field, string expression)
        {
            var localizer = services.Get<ILocalizer>();
            return OnEvaluateRepExpression(services, field, expression, localizer.Translate("TXT_XSelFilter_Text_101", "The current reps extended groups."));
        }

        /// <summary>
        /// Reads the leader id from the current user's organizational group rather than asking the
        /// session to evaluate the expression. A missing user or group gives a null value, and a
        /// negative GrpLeaderID is returned as it is, without a name lookup.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateCurrentMyLeader(IServiceLocator services, FieldUid field, string expression)
        {
            var session = services.Get<ICrmBaseSession>();
            var localizer = services.Get<ILocalizer>();

            var user = session.User;
            var repOrgGroup = user == null ? null : user.RepOrgGroup.As<BusinessObjects.RepUser>();
            string leaderName = null;

            if (repOrgGroup == null || repOrgGroup.GrpLeaderID < 0)
                return new ExpressionEvaluationResult { Field = field, Value = repOrgGroup == null ? null : (object)repOrgGroup.GrpLeaderID, DisplayValue = null, Description = localizer.Translate("TXT_XSelFilter_Text_49", null) };

            // The display text stays null when the leader cannot be read.
            var leader = services.Get<IRepsService>().Read(repOrgGroup.GrpLeaderID);
            if (leader != null) leaderName = leader.Name;

            return new ExpressionEvaluationResult { Field = field, Value = repOrgGroup.GrpLeaderID, DisplayValue = leaderName, Description = localizer.Translate("TXT_XSelFilter_Text_49", null) };
        }

        /// <summary>
        /// Same scheme as OnEvaluateCurrentMyLeader, but uses the DeputyID of the user's own rep.
        /// It gives null when there is no rep, the raw id without lookup when it is negative, and
        /// otherwise the id plus the deputy's name.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateCurrentMyDeputy(IServiceLocator services, FieldUid field, string parameterName)
        {
            var session = services.Get<ICrmBaseSession>();
            var localizer = services.Get<ILocalizer>();

            var user = session.User;
            var rep = user == null ? null : user.Rep.As<BusinessObjects.RepUser>();

            string deputyName = null;

            if (rep == null || rep.DeputyID < 0)
                return new ExpressionEvaluationResult { Field = field, Value = rep == null ? null : (object)rep.DeputyID, DisplayValue = null, Description = localizer.Translate("TXT_XSelFilter_Text_50", null) };

            var deputy = services.Get<IRepsService>().Read(rep.DeputyID);

            if (deputy != null) deputyName = deputy.Name;

            return new ExpressionEvaluationResult { Field = field, Value = rep == null ? null : (object)rep.DeputyID, DisplayValue = deputyName, Description = localizer.Translate("TXT_XSelFilter_Text_50", null) };
        }

        /// <summary>
        /// Value is the session's base currency code; CodeToText turns it into the catalog text of
        /// the target field for display.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateCurrentCurrency(IServiceLocator services, FieldUid field, string parameterName)
        {
            var session = services.Get<ICrmBaseSession>();
            var localizer = services.Get<ILocalizer>();
            var catalogsService = services.Get<ICatalogsService>();

            return new ExpressionEvaluationResult
            {
                Field = field,
                Value = session.BaseCurrency,
                DisplayValue = catalogsService.CodeToText(field, session.BaseCurrency),
                Description = localizer.Translate("TXT_XSelFilter_Text_96", null)
            };
        }

        private static IExpressionEvaluationResult OnEvaluateDateExpression(IServiceLocator services, FieldUid field, string expression)
        {
            return EvaluateDateExpression(services, expression, field);
        }

        /// <summary>
        /// Value and display both hold the expanded pattern string from EvaluateDatePattern; the
        /// original expression serves as the description.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateDatePattern(IServiceLocator services, FieldUid field, string expression)
        {
            string value = EvaluateDatePattern(expression);
            return new ExpressionEvaluationResult { Field = field, Value = value, DisplayValue = value, Description = expression };
        }

        private static IExpressionEvaluationResult OnEvaluateTimeExpression(IServiceLocator services, FieldUid field, string expression)
        {
            return EvaluateTimeExpression(services, expression, field);
        }

        /// <summary>
        /// Flags are not resolved: the matched '$flag=...;' text itself becomes the value.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateFlagExpression(IServiceLocator services, FieldUid field, string expression)
        {
            return new ExpressionEvaluationResult { Field = field, Value = expression, DisplayValue = null, Description = null };
        }

        /// <summary>
        /// Tenant number and name come from the current user's rep; without a user or rep, both are
        /// null.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateCurrentTenant(IServiceLocator services, FieldUid field, string expression)
        {
            var session = services.Get<ICrmBaseSession>();
            var localizer = services.Get<ILocalizer>();

            var user = session.User;
            var rep = user == null ? null : user.Rep.As<BusinessObjects.RepUser>();

            return new ExpressionEvaluationResult
            {
                Field = field,
                Value = rep == null ? null : (object)rep.TenantNo,
                DisplayValue = rep == null ? null : rep.TenantName,
                Description = localizer.Translate("TXT_XSelFilter_Text_66", "Current Tenant")
            };
        }

        /// <summary>
        /// Takes the current user's last login date and, when text follows '$curLastLogin', shifts
        /// it with EvaluateDateCalculations. For example, '$curLastLogin-1w' yields the date seven
        /// days earlier. Without a recorded date, the suffix is ignored and a null value is
        /// returned.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateLastLogin(IServiceLocator services, FieldUid field, string expression)
        {
            var session = services.Get<ICrmBaseSession>();
            var localizer = services.Get<ILocalizer>();

            var user = session.User;
            var converter = services.Get<ITypeConverter>();

            var lastLoginDate = user == null ? (DateTime?)null : user.LastLoginDate;

            // No last login is recorded
            if (!lastLoginDate.HasValue || expression.Length <= LastLogin.Length)
            {
                return new ExpressionEvaluationResult
                {
                    Field = field,
                    Value = lastLoginDate == null ? null : (object)lastLoginDate.Value,
                    DisplayValue = lastLoginDate == null ? (string)null : converter.ToString(lastLoginDate.Value, TypeConverterDateStringType.NoTimezone),
                    Description = localizer.Translate("TXT_XSelFilter_Text_54", "Most recent login")
                };
            }

            // Apply the date calculations that follow $curLastLogin
            var values = new[] { lastLoginDate.Value };
            // The substring starts right after the 13-character name, so only the calculation
            // terms are parsed.
            EvaluateDateCalculations(expression.Substring(LastLogin.Length), values);
            lastLoginDate = values[0];

            return new ExpressionEvaluationResult
            {
                Field = field,
                Value =  lastLoginDate == null ? null : (object)lastLoginDate.Value,
                DisplayValue = lastLoginDate == null ? (string)null : converter.ToString(lastLoginDate.Value, TypeConverterDateStringType.NoTimezone),
                Description = localizer.Translate("TXT_XSelFilter_Text_54", "Most recent login")
            };
        }

        /// <summary>
        /// Accepts only text that is entirely $var(name), with a name that contains no ')'.
        /// </summary>
        private static int OnVariableExpressionMatcher(string arg)
        {
            var match = _rexVariable.Match(arg);
            if (!match.Success)
                return -1;
            return match.Length;
        }

        /// <summary>
        /// Looks up the one variable named inside $var(...) through the session and returns its
        /// value, with the name as description. A malformed expression or an unknown variable
        /// yields the shared empty result.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateVariableExpression(IServiceLocator services, FieldUid field, string expression)
        {
            var session = services.Get<ISession>();

            var match = _rexVariable.Match(expression);
            if (!match.Success)
                return _nullResult;

            var key = match.Groups["VariableName"].Value;

            // Only care about requested variable
            var options = new GetVariableValuesOptions(key);

            VariableValue value;

            if (!session.GetVariableValues(options).TryGetValue(key, out value))
                return _nullResult;

            return new ExpressionEvaluationResult { Field = field, Value = value.Value, DisplayValue = null, Description = key };
        }

        /// <summary>
        /// Captures the variable name between '$var(' and the closing ')'.
        /// </summary>
        private static readonly Regex _rexVariable = new Regex(@"^\$var\((?<VariableName>[^\)]+)\)$", RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Claims the leading '$cur(area, digits)' text; characters after the closing ')' are not
        /// counted in the returned length.
        /// </summary>
        private static int OnFieldIdValueExpressionMatcher(string arg)
        {
            var match = _rexFieldIdValue.Match(arg);
            if (!match.Success)
                return -1;
            return match.Length;
        }

        /// <summary>
        /// Same as the id matcher, but the second argument may be a name: it must start with a word
        /// character and be at least two characters long.
        /// </summary>
        private static int OnFieldNameValueExpressionMatcher(string arg)
        {
            var match = _rexFieldNameValue.Match(arg);
            if (!match.Success)
                return -1;
            return match.Length;
        }

        /// <summary>
        /// Builds the field from the numeric id, then asks the session to evaluate the full
        /// expression for that field. That answer replaces the expression text as the value.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateFieldIdValueExpression(IServiceLocator services, FieldUid field, string expression)
        {
            var match = _rexFieldIdValue.Match(expression);
            if (!match.Success)
                return _nullResult;

            var result = OnEvaluateFieldValueExpression(services, expression, match.Groups);

            // EvaluateFilterExpression takes the base info area index, the same conversion that
            // OnEvaluateRepExpression uses.
            var infoAreaId = result.Field.InfoAreaId.ToBaseInfoAreaIndex();

            var resolvedValue = services.Get<ISession>().EvaluateFilterExpression(infoAreaId, result.Field.FieldId, expression);

            ((ExpressionEvaluationResult)result).Value = resolvedValue;

            return result;
        }

        /// <summary>
        /// Resolves the field name to its id and returns the rewritten expression as the value,
        /// marked Finished = false, instead of asking the session for the value.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateFieldNameValueExpression(IServiceLocator services, FieldUid field, string expression)
        {
            var match = _rexFieldNameValue.Match(expression);
            if (!match.Success)
                return _nullResult;

            var result = OnEvaluateFieldValueExpression(services, expression, match.Groups);
            ((ExpressionEvaluationResult)result).Finished = false;

            return result;
        }

        /// <summary>
        /// Builds the FieldUid for either form. A numeric FieldId is used directly and the
        /// expression is kept. Otherwise the schema maps the name to its id, and that number is
        /// spliced into the expression at the group's position. Example: '$cur(AREA, Company)',
        /// with Company resolving to 2, becomes '$cur(AREA, 2)'.
        /// </summary>
        private static IExpressionEvaluationResult OnEvaluateFieldValueExpression(IServiceLocator services, string expression, GroupCollection groups)
        {
            string infoAreaId = groups["InfoAreaId"].Value;
            var group = groups["FieldId"];
            string fieldId = group.Value;

            // If the fieldId parses as a number, then it is already a field id
            int fieldIdValue = fieldId.TryParseInt32(-1);
            // -1 is the failure value given to TryParseInt32, so text that does not parse falls
            // through to the name lookup.
            if (fieldIdValue != -1)
            {
                return new ExpressionEvaluationResult { Field = FieldUid.From(infoAreaId, fieldIdValue), Value = expression, DisplayValue = null, Description = expression };
            }

            // It cannot be parsed, meaning it has to be a name
            var resolver = services.Get<IDatabaseSchema>();
            fieldIdValue = resolver[infoAreaId].ToFieldId(fieldId);
            // Only the FieldId group is replaced; the text before and after it is kept.
            expression = expression.Substring(0, group.Index) + fieldIdValue + expression.Substring(group.Index + group.Length);

            return new ExpressionEvaluationResult { Field = FieldUid.From(infoAreaId, fieldIdValue), Value = expression, DisplayValue = null, Description = expression };
        }

        /// <summary>
        /// The info area is any text up to the first comma; the field id must be digits, with
        /// optional spaces around it.
        /// </summary>
        private static readonly Regex _rexFieldIdValue = new Regex(@"^\$cur\((?<InfoAreaId>[^,]*),[\s]*(?<FieldId>[0-9]+)[\s]*\)", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// The info area excludes commas and braces; the field part starts with a word character
        /// and runs up to the first ')' or brace.
        /// </summary>
        private static readonly Regex _rexFieldNameValue = new Regex(@"^\$cur\((?<InfoAreaId>[^,{}]+)[\s]*,[\s]*(?<FieldId>[\w]+[^){}]+)\)", RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Shared result for failed matches; Field is left at its default.
        /// </summary>
        private static readonly ExpressionEvaluationResult _nullResult = new ExpressionEvaluationResult
        {
            Description = null,
            DisplayValue = null,
            Value = null
        };

        #endregion
    }
}
