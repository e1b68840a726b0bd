/*
 * Small text helpers: a C-style formatter that rewrites each % specifier through a regex callback,
 * a joiner, and a two-row Levenshtein distance. The methods share no state, and each call works
 * only on its own arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace update.Lib
{
    public static class StringTools
    {
        /// <summary>
        /// The groups capture flags from "-+0 #", optional width digits, an optional precision
        /// after a dot, and the type letter. A "%" that is not followed by a listed type letter
        /// does not match, so it stays in the text as written.
        /// </summary>
        private static readonly Regex _format = new Regex(@"%(?<flags>[-+0 #]*)(?<width>\d+)?(?:\.(?<precision>\d+))?(?<type>[sdiuxXfc%])", RegexOptions.Compiled);

        /// <summary>
        /// Formats like C's sprintf: %s, %d, %i, %u, %x, %X, %f and %c take the arguments in order,
        /// with optional flags ("-" left-aligns, "0" pads with zeros), width and precision; %% is a percent sign.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "sprintf")]
        public static string sprintf(string format, params object[] args)
        {
            if (format == null) return null;

            // The lambda captures this counter, so specifiers take arguments from left to right.
            // Once the arguments run out, the remaining specifiers are left unchanged.
            var index = 0;
            return _format.Replace(format, match =>
            {
                var type = match.Groups["type"].Value[0];
                // A %% consumes no argument, whatever width it carries.
                if (type == '%') return "%";
                if (args == null || index >= args.Length) return match.Value;

                var arg = args[index++];
                var precision = match.Groups["precision"].Success ? int.Parse(match.Groups["precision"].Value, CultureInfo.InvariantCulture) : (int?)null;
                string text;
                switch (type)
                {
                    case 'd':
                    case 'i':
                    case 'u':
                        text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        break;
                    case 'x':
                    case 'X':
                        text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(type.ToString(), CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        // As in C, %f defaults to six decimals; %.2f of 3.14159 gives "3.14".
                        text = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (precision ?? 6), CultureInfo.InvariantCulture);
                        break;
                    case 'c':
                        text = Convert.ToChar(arg, CultureInfo.InvariantCulture).ToString();
                        break;
                    default:
                        // %s uses the current culture, while the numeric types use the invariant
                        // one. A precision cuts the text, so %.3s of "abcdef" gives "abc".
                        text = Convert.ToString(arg, CultureInfo.CurrentCulture) ?? string.Empty;
                        if (precision.HasValue && text.Length > precision.Value) text = text.Substring(0, precision.Value);
                        break;
                }

                var flags = match.Groups["flags"].Value;
                var width = match.Groups["width"].Success ? int.Parse(match.Groups["width"].Value, CultureInfo.InvariantCulture) : 0;
                // Of the flags, only '-' and '0' change the output. For example, %05d of 42 gives
                // "00042" and %-4s of "ab" gives "ab  ". A width shorter than the text leaves the
                // text whole.
                if (flags.IndexOf('-') >= 0) return text.PadRight(width);
                return text.PadLeft(width, flags.IndexOf('0') >= 0 && type != 's' ? '0' : ' ');
            });
        }

        /// <summary>
        /// Joins the items' texts with the separator.
        /// </summary>
        public static string Join<T>(IEnumerable<T> items, string separator)
        {
            if (items == null) return string.Empty;

            var result = new StringBuilder();
            foreach (var item in items)
            {
                // The separator goes in only after something has been written. So a null separator
                // adds nothing, and leading items with empty text get no separator before the next
                // one.
                if (result.Length > 0) result.Append(separator);
                result.Append(item);
            }
            return result.ToString();
        }

        /// <summary>
        /// The edit (Levenshtein) distance: the number of characters to insert, delete or replace to
        /// turn one text into the other.
        /// </summary>
        public static int Distance(string s, string t)
        {
            s = s ?? string.Empty;
            t = t ?? string.Empty;

            // Only two rows of the table are kept, so memory grows with the length of t alone. The
            // previous row starts as the cost of building each prefix of t from nothing.
            var previous = new int[t.Length + 1];
            var current = new int[t.Length + 1];
            for (var j = 0; j <= t.Length; j++) previous[j] = j;

            for (var i = 1; i <= s.Length; i++)
            {
                current[0] = i;
                for (var j = 1; j <= t.Length; j++)
                {
                    var cost = s[i - 1] == t[j - 1] ? 0 : 1;
                    // Takes the cheapest of insert, delete, or keep/replace. For "ab" to "b", row
                    // one becomes [1,1] and row two [2,1], so the result is 1.
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                // Swapping reuses both arrays instead of copying. After the last swap the finished
                // row sits in previous, and with an empty s that row is 0..t.Length.
                var swap = previous;
                previous = current;
                current = swap;
            }

            return previous[t.Length];
        }
    }
}
