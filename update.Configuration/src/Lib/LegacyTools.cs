/*
 * Rewrites legacy placeholders into brace form: %3 becomes {3}, and %VAR:name; or /VAR:name;
 * becomes {name}, with info-area-like names prefixed by schema:. The overloads for collections and
 * strings first check the legacy policy, while ForceConvertPlaceholders converts regardless of it,
 * and every match goes through PatternMatchEvaluator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

namespace update.Configuration.Lib
{
    /// <summary>
    /// Poor legacy workarounds to modernize wrapper texts.
    /// </summary>
    internal static class LegacyTools
    {
        private static readonly Regex _percentPatternRex = new Regex(@"\%([0-9]+)", RegexOptions.Compiled);
        /// <summary>
        /// Group 1 takes everything up to the first ';', so a VAR tag without a closing ';' is left
        /// unchanged.
        /// </summary>
        private static readonly Regex _varPatternRex = new Regex(@"[\%/]VAR\:([^;]+);", RegexOptions.Singleline | RegexOptions.Compiled);
        /// <summary>
        /// Matches one capital letter, three digits and an optional trailing S, for example A123 or
        /// A123S.
        /// </summary>
        private static readonly Regex _genericInfoAreaIdRex = new Regex(@"^[A-Z][0-9]{3}S{0,1}$", RegexOptions.Compiled);
        /// <summary>
        /// Names in this set are kept as they are and compared ignoring case, so %VAR:record;
        /// yields {record} without a schema: prefix.
        /// </summary>
        private static readonly ISet<string> _predefinedPatterns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "RECORD", "INFOAREAIMAGE", "INFO", "INFOS", "SUBINFOS", "LINKS"
            };

        public static void ConvertPlaceholders(this IEnumerable<TextGroupText> texts)
        {
            // The policy is read once for the whole collection, and each item's text is then
            // rewritten in place.
            if (!ShouldConvertPlaceholders()) return;

            foreach (var t in texts)
            {
                t.DefaultText = ForceConvertPlaceholders(t.DefaultText);
            }
        }


        public static void ConvertPlaceholders(this IEnumerable<TextGroupCustomText> customTexts)
        {
            if (!ShouldConvertPlaceholders()) return;

            foreach (var t in customTexts)
            {
                t.Text = ForceConvertPlaceholders(t.Text);
            }
        }

        public static string ConvertPlaceholders(this string text)
        {
            if (string.IsNullOrEmpty(text) || !ShouldConvertPlaceholders())
                return text;

            return ForceConvertPlaceholders(text);
        }

        public static string ForceConvertPlaceholders(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            // The digit-only group can never pass the evaluator's info area tests, so %12 always
            // becomes {12}.
            if (text.IndexOf('%') >= 0)
                text = _percentPatternRex.Replace(text, PatternMatchEvaluator);

            if (text.IndexOf("%VAR:", StringComparison.OrdinalIgnoreCase) >= 0)
                text = _varPatternRex.Replace(text, PatternMatchEvaluator);

            if (text.IndexOf("/VAR:", StringComparison.OrdinalIgnoreCase) >= 0)
                text = _varPatternRex.Replace(text, PatternMatchEvaluator);

            return text;
        }

        /// <summary>
        /// Conversion is on by default and is turned off only when a locator exists, yields a
        /// ConfigurationLegacyPolicy, and that policy has KeepLegacyPlaceholders set.
        /// </summary>
        public static bool ShouldConvertPlaceholders()
        {
            var locator = ServiceManager.BestLocator;
            if (locator != null)
            {
                var cfg = locator.TryGet<ConfigurationLegacyPolicy>();
                if (cfg != null)
                {
                    if (cfg.KeepLegacyPlaceholders) return false; // Obey!
                }
            }
            return true;
        }

        private static string PatternMatchEvaluator(Match match)
        {
            // The group we are interested has the placeholder.
            var value = match.Groups[1].Value;
            if (!_predefinedPatterns.Contains(value))
            {
                // A value with no lowercase letters counts as an info area id when it has two
                // characters that are not all digits (KP gives {schema:KP}) or three characters
                // ending in S (KPS); otherwise the generic pattern decides.
                if (value.Length == 2 && value.ToUpperInvariant() == value && !value.All(char.IsDigit))
                {
                    // This is a InfoAreaId
                    value = "schema:" + value;
                }
                else if (value.Length == 3 && value.ToUpperInvariant() == value && value.EndsWith("S", StringComparison.CurrentCulture))
                {
                    // This is a sucharea InfoAreaId
                    value = "schema:" + value;
                }
                else if (_genericInfoAreaIdRex.IsMatch(value))
                {
                    // This is a (old-style) generic InfoAreaId
                    value = "schema:" + value;
                }
            }
            return "{" + value + "}";
        }
    }
}
