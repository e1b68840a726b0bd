using System;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts.Annotations;
using update.Lib.Web.Json.Serialization;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Provides conversion facilities for converting values to and from JSON.
    /// </summary>
    public static class JsonConvert
    {
        /// <summary>
        /// Converts the given Boolean value to a JSON string.
        /// </summary>
        /// <param name="value">The Boolean value to convert.</param>
        /// <returns>A JSON string representing he given Boolean value.</returns>
        [NotNull]
        public static string ToString(bool value)
        {
            // Lower-case literals are required by JSON.
            return value ? "true" : "false";
        }

        /// <summary>
        /// Converts the given Int64 value to a JSON string.
        /// </summary>
        /// <param name="value">The Int64 value to convert.</param>
        /// <returns>A JSON string representing he given Int64 value.</returns>
        [NotNull]
        public static string ToString(long value)
        {
            // InvariantCulture keeps culture-specific signs and digits out of the output.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the given Int32 value to a JSON string.
        /// </summary>
        /// <param name="value">The Int32 value to convert.</param>
        /// <returns>A JSON string representing he given Int32 value.</returns>
        [NotNull]
        public static string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the given double value to a JSON string.
        /// </summary>
        /// <param name="value">The double value to convert.</param>
        /// <returns>A JSON string representing he given double value.</returns>
        [NotNull]
        public static string ToString(double value)
        {
            // InvariantInfo keeps the decimal point as '.'. NaN and Infinity come out as text that
            // is not valid JSON.
            return value.ToString(NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Convert the given string to a JSON string.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A JSON string representing the input escaped as per JSON string rules.</returns>
        [CanBeNull]
        public static string ToString([CanBeNull]string value)
        {
            // Null and empty input are returned unchanged, so null stays null.
            if (string.IsNullOrEmpty(value)) return value;

            // start counts the plain characters seen since the last escape. They are copied in one
            // Append only when the next escape, or the end of the string, is reached.
            int len = value.Length;
            int start = 0;
            System.Text.StringBuilder sb = null;
            // The builder is created lazily on the first escape, seeded with the prefix
            // value[0..i), and sized at 2×len. A string that needs no escaping returns the same
            // instance with no allocation.
            for (int i = 0; i < len; i++)
            {
                // For example, "a\"b" keeps 'a' as the prefix, appends \\\" and then flushes "b"
                // at the end, giving a\\\"b.
                char c = value[i];

                switch (c)
                {
                    case '\n':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\n");
                        continue;
                    case '\b':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\b");
                        continue;
                    case '\f':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\f");
                        continue;
                    case '\t':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\t");
                        continue;
                    case '\r':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\r");
                        continue;
                    case '\"':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\\"");
                        continue;
                    case '\\':
                        if (sb == null) sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                        else if (start > 0) sb.Append(value, i - start, start);
                        start = 0;
                        sb.Append("\\\\");
                        continue;
                }

                //
                // The Unicode line and paragraph separators (U+2028 and U+2029)
                // need to be escaped for JSON-as-JavaScript-literal cases.
                //
                if ((c >= '\x0000' && c <= '\x001f') || c == '\x2028' || c == '\x2029')
                {
                    if (sb == null)
                        sb = new System.Text.StringBuilder(value, 0, i, len * 2);
                    else if (start > 0)
                        sb.Append(value, i - start, start);
                    start = 0;
                    // Encode as \u0000
                    sb.AppendFormat(@"\u{0:x4}", (int)c);
                    continue;
                }

                start++;

            }

            // Flushes the trailing run of plain characters after the last escape.
            if (sb != null && start > 0)
                sb.Append(value, value.Length - start, start);

            return sb == null ? value : sb.ToString();
        }

        /// <summary>
        /// Converts the given string to a JSON string enclosed in quotes.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A JSON string enclosed in quotes representing the input escaped as per JSON string rules.</returns>
        [NotNull]
        public static string ToQuotedString([CanBeNull]this string value)
        {
            // Null input gives "\"\"", because the inner ToString returns null and Format renders
            // null as empty.
            return string.Format(CultureInfo.InvariantCulture, "\"{0}\"", ToString(value));
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="DateTime"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="DateTime"/> value parsed from the given string.</returns>
        public static DateTime ToDateTime(string value)
        {
            // Null or empty text maps to DateTime.MinValue. ToString(DateTime) in turn writes
            // MinValue as null.
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.MinValue;
            }

            // Allow full ISO 8601-complaint DateTime formats (i.e. including Time part)
            if (value.IndexOf('T') >= 0)
            {
                // Any text containing 'T' is taken as ISO 8601. Parse applies its usual handling
                // of the Kind and any offset.
                return DateTime.Parse(value, DateTimeFormatInfo.InvariantInfo);
            }

            // Support for alternative yyyymmdd format
            int v = int.Parse(value);
            // For example, 20240315 gives year 2024, month 3, day 15. An out-of-range month or day
            // throws ArgumentOutOfRangeException.
            return new DateTime(v / 10000, v / 100 % 100, v % 100);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Boolean"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Boolean"/> value parsed from the given string.</returns>
        public static bool ToBoolean(string value)
        {
            bool result;
            // Only the exact lower-case words are accepted. For example, "True" is rejected.
            if (!TryToBoolean(value, out result))
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Failed to convert value '{0}' to boolean. Only values 'true' and 'false' are valid.", value), "value");

            return result;
        }

        private static readonly char[] _enumSeparatorChars = new[] { '|', '+' };

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Boolean"/> value. True is returned
        /// if the conversion is successful, otherwise False.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <param name="booleanValue">Out parameter to receive the parsed boolean value.</param>
        /// <returns>True is returned if the conversion is successful, otherwise False.</returns>
        public static bool TryToBoolean(string value, out bool booleanValue)
        {
            // Unlike most Try methods, null throws here instead of returning false.
            if (value == null)
                throw new ArgumentNullException("value");

            // The comparison is ordinal and case-sensitive.
            if (String.Compare(value, "true", StringComparison.Ordinal) == 0)
            {
                booleanValue = true;
                return true;
            }

            // booleanValue is false on every failure path as well as for "false".
            booleanValue = false;
            return String.Compare(value, "false", StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Byte"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Byte"/> value parsed from the given string.</returns>
        public static byte ToByte(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Overflow throws OverflowException.
            return Byte.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Int32"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Int32"/> value parsed from the given string.</returns>
        public static int ToInt32(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Overflow throws OverflowException.
            return Int32.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Int16"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Int16"/> value parsed from the given string.</returns>
        public static short ToInt16(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Overflow throws OverflowException.
            return Int16.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Int64"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Int64"/> value parsed from the given string.</returns>
        public static long ToInt64(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Overflow throws OverflowException.
            return Int64.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="SByte"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="SByte"/> value parsed from the given string.</returns>
        [CLSCompliant(false)]
        public static sbyte ToSByte(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Overflow throws OverflowException.
            return SByte.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Single"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Single"/> value parsed from the given string.</returns>
        public static float ToSingle(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Parsing uses '.' as the decimal separator regardless of the current culture.
            return Single.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Double"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Double"/> value parsed from the given string.</returns>
        public static double ToDouble(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Parsing uses '.' as the decimal separator regardless of the current culture.
            return Double.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="UInt16"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="UInt16"/> value parsed from the given string.</returns>
        [CLSCompliant(false)]
        public static ushort ToUInt16(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Negative input throws OverflowException.
            return UInt16.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="UInt32"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="UInt32"/> value parsed from the given string.</returns>
        [CLSCompliant(false)]
        public static uint ToUInt32(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Negative input throws OverflowException.
            return UInt32.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="UInt64"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="UInt64"/> value parsed from the given string.</returns>
        [CLSCompliant(false)]
        public static ulong ToUInt64(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Invariant number format is used. Negative input throws OverflowException.
            return UInt64.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Decimal"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Decimal"/> value parsed from the given string.</returns>
        public static decimal ToDecimal(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Parsing uses '.' as the decimal separator regardless of the current culture.
            return Decimal.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="TimeSpan"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="TimeSpan"/> value parsed from the given string.</returns>
        public static TimeSpan ToTimeSpan(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Accepts the standard TimeSpan text forms, such as "1.02:03:04".
            return TimeSpan.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Guid"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Guid"/> value parsed from the given string.</returns>
        public static Guid ToGuid(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Unlike the numeric parsers, null is rejected before it reaches Guid.Parse.
            return Guid.Parse(value);
        }

        /// <summary>
        /// Converts the given <see cref="string"/> value to a <see cref="Byte[]"/> value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <returns>A <see cref="Byte[]"/> value parsed from the given string.</returns>
        public static byte[] FromBase64String(string value)
        {
            // Null throws ArgumentNullException, and invalid Base64 throws FormatException.
            return Convert.FromBase64String(value);
        }

        /// <summary>
        /// Converts a string value to an enumeration value of the specified type.
        /// </summary>
        /// <param name="type"><see cref="Type"/> of the enumeration to convert to.</param>
        /// <param name="value">Value to convert to enumeration.</param>
        /// <returns>Enumeration value.</returns>
        public static object ToEnum(Type type, object value)
        {
            // Strings are parsed by member name. Other values are returned or converted without
            // name lookup.
            var s = value as string;
            if (s != null)
            {
                var separatedBySeparatorChar = s.IndexOfAny(_enumSeparatorChars) >= 0;
                if (separatedBySeparatorChar)
                {
                    // Combined values may be given as strings delimited by '|' or '+' (ex: "Read|EditFields")
                    var convertedValue = s.Split(_enumSeparatorChars, StringSplitOptions.RemoveEmptyEntries).Aggregate(0, (current, part) => current | ((IConvertible)Enum.Parse(type, part)).ToInt32(null));
                    return Enum.ToObject(type, convertedValue);
                }

                // Enum.Parse also accepts a comma-separated list and numeric text. Names are
                // case-sensitive.
                return Enum.Parse(type, s);
            }

            // A boxed Int32 is returned as is, not as an instance of the enum type, so callers
            // receive an int.
            var enumIntegerValue = type.IsEnum && value is Int32;
            if (enumIntegerValue)
                return value;

            // Convert.ChangeType does not support enum target types, so other non-string values
            // throw InvalidCastException.
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Converts the given <see cref="DateTime"/> value to a JSON string.
        /// </summary>
        /// <param name="value"><see cref="DateTime"/> value to convert.</param>
        /// <param name="kind">Kind of serialization to use for the <see cref="DateTime"/> value.</param>
        /// <returns>A <see cref="string"/> representing the given date and time.</returns>
        public static string ToString(DateTime value, JsonDateTimeSerializationKind kind)
        {
            // MinValue is written as a bare null, which mirrors ToDateTime mapping empty text to
            // MinValue.
            if (value == DateTime.MinValue)
                return "null";

            if (kind == JsonDateTimeSerializationKind.Iso8601)
            {
                // The value is converted to UTC first, and a Local or Unspecified Kind is treated
                // as local time. The output is always quoted with millisecond precision, for
                // example "2024-03-15T08:30:00.000Z".
                return ToQuotedString(value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'"));
            }

            // When serializing for JavaScirpt usage we must take milliseconds also into account (javascript Date constructor supports milliseconds too)
            if ((long)value.TimeOfDay.TotalMilliseconds == 0)
            {
                // JavaScript months are zero-based. For example, 15 March 2024 becomes new
                // Date(2024,2,15).
                return string.Format(CultureInfo.InvariantCulture, "new Date({0},{1},{2})", value.Year, value.Month - 1, value.Day);                
            }

            // Local components are written without any zone conversion, unlike the ISO branch.
            return string.Format(CultureInfo.InvariantCulture, "new Date({0},{1},{2},{3},{4},{5},{6})", value.Year, value.Month - 1, value.Day, value.Hour, value.Minute, value.Second, value.Millisecond);
        }

        /// <summary>
        /// Converts the given <see cref="TimeSpan"/> value to a JSON string.
        /// </summary>
        /// <param name="value"><see cref="TimeSpan"/> value to convert.</param>
        /// <returns>A JSON string representing the given time span.</returns>
        public static string ToString(TimeSpan value)
        {
            var numberFormatInfo = NumberFormatInfo.InvariantInfo;

            // The duration of time span in hours is prefixed to the string.
            var hours = ((int)value.TotalHours).ToString(numberFormatInfo);
            // The milliseconds are zero-padded to three digits. For example, 5 ms becomes ".005".
            var milliseconds = value.Milliseconds == 0 ? string.Empty : "." + value.Milliseconds.ToString("000", numberFormatInfo);
            // For example, 26 h 3 min 4.05 s becomes "26:03:04.050".
            return hours + value.ToString(@"\:mm\:ss", numberFormatInfo) + milliseconds;
        }

        /// <summary>
        /// Deserializes the JSON to a .NET object.
        /// </summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="json">The JSON to deserialize.</param>
        /// <returns>The deserialized object.</returns>
        public static T To<T>(string json)
        {
            // Each call uses a new deserializer with default settings.
            return new JsonDeserializer().Deserialize<T>(json);
        }

        /// <summary>
        /// List of invalid characters in a JSON property name. If a property name contains one or more of these, the property name
        /// must be quoted in JSON.
        /// </summary>
        private static readonly char[] _invalidPropertyChars = new[] { '.', ',', '\\', '/', '%', '*', '[', ']', ' ', '\t', '-', '+' };

        /// <summary>
        /// Checks whether the given property name can be written without quotes in JSON.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><c>true</c> if the value is not empty, contains no invalid characters and is not a JavaScript keyword.</returns>
        public static bool IsPropertyNameRequiringQuotes(string value)
        {
            // Despite the method's name, true means the name can be written bare. Empty names
            // return false, so they count as needing quotes.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Only the listed characters are checked. A leading digit or other symbols still count
            // as valid for a bare name.
            return value.IndexOfAny(_invalidPropertyChars) < 0 && !IsJavaScriptKeyword(value);
        }

        /// <summary>
        /// Hash set containing all JavaScript keywords.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> _javaScriptKeywords = new System.Collections.Generic.HashSet<string>
                                                                    {
                                                                        "break",
                                                                        "continue",
                                                                        "do",
                                                                        "for",
                                                                        "import",
                                                                        "new",
                                                                        "this",
                                                                        "void",
                                                                        "case",
                                                                        "default",
                                                                        "else",
                                                                        "function",
                                                                        "in",
                                                                        "return",
                                                                        "typeof",
                                                                        "while",
                                                                        "comment",
                                                                        "delete",
                                                                        "export",
                                                                        "if",
                                                                        "label",
                                                                        "switch",
                                                                        "var",
                                                                        "with",
                                                                        "catch",
                                                                        "enum",
                                                                        "throw",
                                                                        "class",
                                                                        "extends",
                                                                        "try",
                                                                        "const",
                                                                        "finally",
                                                                        "debugger",
                                                                        "super"
                                                                    };

        /// <summary>
        /// Determines whether the specified text is a JavaScript keyword.
        /// </summary>
        /// <param name="value">The value to inspect.</param>
        /// <returns><c>true</c> if if the value is a JavaScript keyword; otherwise, <c>false</c>.</returns>
        public static bool IsJavaScriptKeyword(string value)
        {
            // The lookup is case-sensitive and ordinal, the default for HashSet<string>.
            return !string.IsNullOrEmpty(value) && JsonConvert._javaScriptKeywords.Contains(value);
        }

        /// <summary>
        /// Checks whether the given string is a JSON or not using a very simple heuristics.
        /// </summary>
        /// <param name="value">String value to check.</param>
        /// <returns><c>true</c> if the string is a JSON; otherwise, <c>false</c>.</returns>
        public static bool IsJson(string value)
        {
            // This only checks the first and last characters, with no parsing. Whitespace-only
            // text is rejected, but surrounding whitespace is not trimmed.
            if (string.IsNullOrWhiteSpace(value))
                return false;

            if (value.StartsWith("{", StringComparison.CurrentCulture) && value.EndsWith("}", StringComparison.CurrentCulture))
                return true;

            if (value.StartsWith("[", StringComparison.CurrentCulture) && value.EndsWith("]", StringComparison.CurrentCulture))
                return true;

            return false;
        }

        /// <summary>
        /// Converts the given JSON to a "pretty" version of the input, adding indentation and line-breaks.
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <returns>A prettified JSON string.</returns>
        public static string ToPrettyJson(string json)
        {
            using (var writer = new System.IO.StringWriter())
            {
                var jsonWriter = new JsonWriter(writer) { Pretty = true };
                // Reads and rewrites the whole input. Invalid JSON throws during the read.
                new JsonReader(json).WriteTo(jsonWriter);

                return writer.ToString();
            }
        }
    }
}
