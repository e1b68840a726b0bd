#region Using directives

using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace update.Lib.Web.Css
{
    public static class CssConverter
    {
        /// <summary>
        /// Matches only the compact rgba form with no spaces. The alpha group accepts digits and
        /// dots.
        /// </summary>
        private static readonly Regex _rexRgba = new Regex(
            @"rgba\(([0-9]+),([0-9]+),([0-9]+),([0-9\.]+)\)",
            RegexOptions.Singleline | RegexOptions.Compiled);

        public static string ToString(double value)
        {
            // The invariant format keeps '.' as the decimal separator whatever the current
            // culture.
            return value.ToString(NumberFormatInfo.InvariantInfo);
        }

        public static double ToDouble(string value)
        {
            return double.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        public static Color ToColor(string value)
        {
            // A null or empty value is treated as black.
            if (string.IsNullOrEmpty(value))
                return Color.Black;

            Match match = _rexRgba.Match(value);
            if (match.Success)
            {
                int r = int.Parse(match.Groups[1].Value);
                int g = int.Parse(match.Groups[2].Value);
                int b = int.Parse(match.Groups[3].Value);

                // Alpha is scaled from 0..1 to 0..255 and floored, so 0.5 gives 127.5, then 127;
                // values above 1 clip to 255.
                double a = double.Parse(match.Groups[4].Value,
                    NumberStyles.AllowDecimalPoint,
                    NumberFormatInfo.InvariantInfo)*255;

                return Color.FromArgb(
                    ClipToByte((int) Math.Floor(a)),
                    ClipToByte(r),
                    ClipToByte(g),
                    ClipToByte(b));
            }

            // Any other text, such as hex or color names, goes to ColorTranslator.FromHtml.
            return ColorTranslator.FromHtml(value);
        }

        public static string ToString(Color color)
        {
            // A color that is not fully opaque is written as rgba, because the hex forms here
            // carry no alpha.
            if (color.A != 255)
                return FormatRgba(color.R, color.G, color.B, color.A);

            // Shortens when each channel's two hex digits are equal: 0x33, 0x66 and 0x99 give
            // #369.
            if ((color.R & 0x0f) == (color.R >> 4)
                && (color.G & 0x0f) == (color.G >> 4)
                && (color.B & 0x0f) == (color.B >> 4))
            {
                return "#" + Convert.ToString(color.R & 0x0f, 16) + Convert.ToString(color.G & 0x0f, 16) +
                       Convert.ToString(color.B & 0x0f, 16);
            }

            return ColorTranslator.ToHtml(color).ToLower(CultureInfo.CurrentCulture);
        }

        public static string FormatRgba(int red, int green, int blue, int alpha)
        {
            // Alpha is mapped from 0..255 to 0..1 and rounded to two places, so 128 gives 0.50196,
            // which is written as 0.5.
            double a = alpha/255d;
            return string.Format(
                CultureInfo.InvariantCulture,
                "rgba({0},{1},{2},{3})",
                ClipToByte(red),
                ClipToByte(green),
                ClipToByte(blue),
                Math.Round(a, 2).ToString(NumberFormatInfo.InvariantInfo));
        }

        public static string FormatRgba(int red, int green, int blue, double alpha)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "rgba({0},{1},{2},{3})",
                ClipToByte(red),
                ClipToByte(green),
                ClipToByte(blue),
                Math.Round(alpha, 2).ToString(NumberFormatInfo.InvariantInfo));
        }

        public static string FormatHexColor(int red, int green, int blue)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "#{0:x2}{1:x2}{2:x2}",
                ClipToByte(red), ClipToByte(green), ClipToByte(blue));
        }

        /// <summary>
        /// Escapes text for a CSS string. Backslashes and quotes get a backslash; newline, tab and
        /// carriage return become the hex escapes \a, \9 and \d; any other character outside
        /// printable ASCII gets a backslash in front of it. The builder is created only at the
        /// first character that needs escaping, so text with nothing to escape returns the same
        /// instance.
        /// </summary>
        public static string ToString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            int l = value.Length;
            // n counts the run of ordinary characters read since the last escape but not yet
            // copied into the builder.
            int n = 0;

            StringBuilder sb = null;
            bool escaped = false;

            for(int i=0; i<l; i++)
            {
                char c = value[i];

                switch (c)
                {
                    case '\\':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l*2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);

                        n = 0;
                        escaped = false;
                        sb.Append(@"\\");
                        continue;
                    case '\n':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l*2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);

                        n = 0;
                        // Marks that a hex escape has just ended, for the separator check further
                        // down.
                        escaped = true;
                        sb.Append(@"\a");
                        continue;
                    case '\t':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l * 2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);
                        n = 0;
                        escaped = true;
                        sb.Append(@"\9");
                        continue;
                    case '\r':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l * 2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);
                        n = 0;
                        escaped = true;
                        sb.Append(@"\d");
                        continue;
                    case '\"':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l * 2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);

                        n = 0;
                        escaped = false;
                        sb.Append(@"\""");
                        continue;
                    case '\'':
                        if (sb == null)
                            sb = new StringBuilder(value, 0, i, l * 2);
                        else if (n > 0)
                            sb.Append(value, i - n, n);
                        n = 0;
                        escaped = false;
                        sb.Append(@"\'");
                        continue;
                }

                if (c < 32 || c >126)
                {
                    if (sb == null)
                        sb = new StringBuilder(value, 0, i, l*2);
                    else if (n > 0)
                        sb.Append(value, i - n, n);

                    sb.AppendFormat(@"\{0}", c);
                    n = 0;
                    escaped = true;
                }
                else
                {
                    // After a hex escape, a following character that is a hex letter (A to F or a
                    // to f), or a digit after a control-character escape, would be read as part of
                    // the escape, so a space is placed in between.
                    if (escaped)
                        if ((c >= 0x41 && c <= 0x46) || (c >= 0x61 && c <= 0x66)
                            || (c >= 0x30 && c <= 0x39
                                && (value[i - 1] == '\n' || value[i - 1] == '\t' || value[i - 1] == '\r')))
                            sb.Append(' ');

                    escaped = false;
                    n++;
                }
            }

            // Copies the trailing run of ordinary characters that followed the last escape.
            if (sb != null && n > 0)
                sb.Append(value, value.Length - n, n);

            return (sb == null ? value : sb.ToString());
        }

        public static string Unquote(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            char q = value[0];
            if(q == '\'' || q == '"')
                return value.Trim(new[] {q});

            return value;
        }

        /// <summary>
        /// Clamps a channel value to 0..255.
        /// </summary>
        private static int ClipToByte(int value)
        {
            if (value < 0)
                return 0;

            if (value > 255)
                return 255;

            return value;
        }
    }
}
