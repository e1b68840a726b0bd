using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace update.Lib.Extensions
{
    public static class StringExtensions
    {
        private static readonly Regex _variable = new Regex(@"\{([^{}]+)\}", RegexOptions.Compiled);

        /// <summary>
        /// Joins the items' texts with the separator.
        /// </summary>
        public static string Join<T>(this IEnumerable<T> values, string separator)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// The position of the first value equal to <paramref name="value"/>, or -1.
        /// </summary>
        public static int IndexOf(this IEnumerable<string> values, string value, StringComparison comparison)
        {
            var index = 0;
            foreach (var item in values)
            {
                if (string.Equals(item, value, comparison)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// True when the text is one plain SMTP address (local@domain).
        /// </summary>
        public static bool IsSmtpEmailAddress(this string value)
        {
            if (string.IsNullOrEmpty(value)) return false;
            try
            {
                return new System.Net.Mail.MailAddress(value).Address == value;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces every line break ("\r\n", "\n" or "\r") by the replacement.
        /// </summary>
        public static string ReplaceLineBreaks(this string value, string replacement)
        {
            return value == null ? null : value.Replace("\r\n", replacement).Replace("\n", replacement).Replace("\r", replacement);
        }

        /// <summary>
        /// Removes the prefix from the start of the text, if it starts with it.
        /// </summary>
        public static string TrimStart(this string value, string prefix)
        {
            return value != null && !string.IsNullOrEmpty(prefix) && value.StartsWith(prefix, StringComparison.Ordinal) ? value.Substring(prefix.Length) : value;
        }

        /// <summary>
        /// The value, with the suffix appended when it does not already end with it.
        /// </summary>
        public static string EndWith(this string value, string suffix)
        {
            return value == null || value.EndsWith(suffix, StringComparison.Ordinal) ? value : value + suffix;
        }

        /// <summary>
        /// Turns a wildcard pattern ('*' any text, '?' one character) into an anchored regular expression.
        /// </summary>
        public static string ToRegexPattern(this string wildcardPattern)
        {
            return "^" + Regex.Escape(wildcardPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }

        /// <summary>
        /// True when every character is white space (also for an empty string).
        /// </summary>
        public static bool IsWhiteSpace(this string value)
        {
            return value.All(char.IsWhiteSpace);
        }

        /// <summary>
        /// Parses each text as an integer (invariant culture).
        /// </summary>
        public static int[] ParseInt32(this string[] values)
        {
            return values.Select(value => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// True for a non-empty text of digits only.
        /// </summary>
        public static bool IsDigit(this string value)
        {
            return !string.IsNullOrEmpty(value) && value.All(char.IsDigit);
        }

        /// <summary>
        /// Splits the text before each of the (ascending) positions.
        /// </summary>
        public static string[] SplitAt(this string value, params int[] positions)
        {
            var parts = new string[positions.Length + 1];
            var start = 0;
            for (var i = 0; i < positions.Length; i++)
            {
                var end = Math.Max(start, Math.Min(positions[i], value.Length));
                parts[i] = value.Substring(start, end - start);
                start = end;
            }
            parts[positions.Length] = value.Substring(start);
            return parts;
        }

        /// <summary>
        /// The integer value of the text, or <paramref name="defaultValue"/> if it is none.
        /// </summary>
        public static int TryParseInt32(this string value, int defaultValue = 0)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Replaces "{0}", "{1}"... by the arguments; other placeholders are left as they are.
        /// </summary>
        public static string FormatVar(this string format, params object[] args)
        {
            return Replace(format, name =>
            {
                int index;
                return int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out index) && args != null && index < args.Length ? args[index] : null;
            });
        }

        /// <summary>
        /// Replaces "{Name}" by the value of that name; other placeholders are left as they are.
        /// </summary>
        public static string FormatVar(this string format, IDictionary<string, object> values)
        {
            return Replace(format, name =>
            {
                object value;
                return values != null && values.TryGetValue(name, out value) ? value ?? string.Empty : null;
            });
        }

        /// <summary>
        /// string.Format with the invariant culture.
        /// </summary>
        public static string Args(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        public static string FormatWithCurrentCulture(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// "Name" becomes "name".
        /// </summary>
        public static string ToCamelCase(this string value)
        {
            if (string.IsNullOrEmpty(value) || char.IsLower(value[0])) return value;
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// "help" becomes "Help", "file-name" and "fileName" become "FileName".
        /// </summary>
        public static string ToPascalCase(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            var result = new StringBuilder(value.Length);
            var upper = true;
            foreach (var c in value)
            {
                if (c == '-' || c == '_' || c == ' ')
                {
                    upper = true;
                    continue;
                }
                result.Append(upper ? char.ToUpperInvariant(c) : c);
                upper = false;
            }
            return result.ToString();
        }

        /// <summary>
        /// Cuts the text to <paramref name="maxLength"/> characters, the last three being "...".
        /// </summary>
        public static string Ellipses(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength) return value;
            return maxLength <= 3 ? value.Substring(0, maxLength) : value.Substring(0, maxLength - 3) + "...";
        }

        /// <summary>
        /// The text after the first occurrence of the separator; null when the separator is absent.
        /// </summary>
        public static string Postfix(this string value, string separator)
        {
            var index = value == null ? -1 : value.IndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? null : value.Substring(index + separator.Length);
        }

        /// <summary>
        /// One lock object per distinct key text.
        /// </summary>
        public static object SyncRoot(this string key)
        {
            return string.Intern(key);
        }

        /// <summary>
        /// Removes the suffix from the end of the text, if it ends with it.
        /// </summary>
        public static string TrimEnd(this string value, string suffix, StringComparison comparison)
        {
            return value != null && value.EndsWith(suffix, comparison) ? value.Substring(0, value.Length - suffix.Length) : value;
        }

        /// <summary>
        /// Splits at each separator that is not preceded by the escape character; the escape
        /// character makes the following character literal.
        /// </summary>
        public static IEnumerable<string> SplitWithEscape(this string value, string separator, char escape)
        {
            var part = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] == escape && i + 1 < value.Length)
                {
                    part.Append(value[++i]);
                }
                else if (string.CompareOrdinal(value, i, separator, 0, separator.Length) == 0)
                {
                    yield return part.ToString();
                    part.Length = 0;
                    i += separator.Length - 1;
                }
                else
                {
                    part.Append(value[i]);
                }
            }
            yield return part.ToString();
        }

        /// <summary>
        /// Replaces each "{name}" by what the resolver gives; a null answer leaves the variable as it is.
        /// </summary>
        public static string FormatVar(this string format, Func<string, string> resolve)
        {
            return Replace(format, resolve);
        }

        /// <summary>
        /// The name as a "{name}" variable.
        /// </summary>
        public static string ToVariable(this string name)
        {
            return "{" + name + "}";
        }

        /// <summary>
        /// The value when it is not empty, else the first fallback that is not empty, else the last fallback.
        /// </summary>
        public static string IfEmpty(this string value, params string[] fallbacks)
        {
            return !string.IsNullOrEmpty(value) ? value : fallbacks.FirstOrDefault(f => !string.IsNullOrEmpty(f)) ?? fallbacks.LastOrDefault();
        }

        /// <summary>
        /// Escapes the text for use inside a JavaScript string literal; no quotes are added.
        /// </summary>
        public static string ToJavaScript(this string value)
        {
            if (value == null) return string.Empty;
            var result = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\': result.Append("\\\\"); break;
                    case '\'': result.Append("\\'"); break;
                    case '"': result.Append("\\\""); break;
                    case '\r': result.Append("\\r"); break;
                    case '\n': result.Append("\\n"); break;
                    case '\t': result.Append("\\t"); break;
                    case '/': result.Append(result.Length > 0 && result[result.Length - 1] == '<' ? "\\/" : "/"); break;
                    case '\u2028': result.Append("\\u2028"); break;
                    case '\u2029': result.Append("\\u2029"); break;
                    default: result.Append(c); break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The part after the first separator, or the whole value when there is none.
        /// </summary>
        public static string TrimBefore(this string value, char separator)
        {
            var index = value == null ? -1 : value.IndexOf(separator);
            return index < 0 ? value : value.Substring(index + 1);
        }

        public static double TryParseDouble(this string value, double defaultValue, IFormatProvider provider)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Splits at each occurrence of the whole separator; empty entries are kept.
        /// </summary>
        public static string[] Split(this string value, string separator)
        {
            return value.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Trims any of the given characters from both ends.
        /// </summary>
        public static string Trim(this string value, string trimChars)
        {
            return value.Trim(trimChars.ToCharArray());
        }

        private static string Replace(string format, Func<string, object> lookup)
        {
            if (format == null) return null;

            return _variable.Replace(format, match =>
            {
                var value = lookup(match.Groups[1].Value);
                return value == null ? match.Value : Convert.ToString(value, CultureInfo.CurrentCulture);
            });
        }
    }
}
