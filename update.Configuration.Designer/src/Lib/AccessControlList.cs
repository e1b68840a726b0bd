/*
 * Decides whether a slash-separated role path is allowed by a newline-separated list of entries,
 * where each entry is also slash-separated. Match walks every entry segment by segment against the
 * role's segments. Each segment is tested as a wildcard pattern, numeric interval, numeric
 * relation, comma list or case-insensitive literal through the private static helpers. An entry
 * whose segments all pass counts toward Allow. A matching "!" segment or a reached "!*" denies at
 * once, and with no counted entry the result is Deny. A null list allows every role.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using update.Lib.Extensions;

namespace update.Configuration.Designer.Lib
{
    internal class AccessControlList
    {
        /// <summary>
        /// Matches a whole interval such as "[1,5]" or "(2,10)": opening bracket, two unsigned
        /// integers with no spaces, closing bracket; groups 1 to 4 hold the brackets and bounds.
        /// </summary>
        private static readonly Regex _rexInterval = new Regex("^([\\[\\(])([0-9]+),([0-9]+)([\\]\\)])$", RegexOptions.Singleline);
        /// <summary>
        /// Matches a comparison such as "&gt;=3" or "&lt;7"; group 1 is one of the four operators
        /// and group 2 the unsigned integer.
        /// </summary>
        private static readonly Regex _rexRelation = new Regex("^([><][=]?)([0-9]+)$", RegexOptions.Singleline);
        /// <summary>
        /// Trimmed non-blank entries; null when the constructor got null, which Match treats as
        /// allow-all, while an empty array denies every role.
        /// </summary>
        private readonly string[] _acl;

        public AccessControlList(string acl)
        {
            // Pattern
            // One entry a line (commas belong to interval and list tokens); tokens can contain wildcards
            // "*" any role including no role assigned
            // "Foo/Bar/*" any role including no role assigned
            // "Foo/*/Biz" any role including no role assigned
            // "Foo/*/*" any role including no role assigned
            // "Foo/*/!Biz" not returned if no role assigned
            // "Foo/*/!*" not returned if no role assigned
            // "Foo/Biz" only granted access if Foo and Biz assigned
            char[] split = { '\n' };
            // Trimming also removes the carriage return left by "\r\n" line endings.
            _acl = acl?.Split(split, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
        }

        public AccessControlMatch Match(string role)
        {
            if (_acl == null)
            {
                return AccessControlMatch.Allow;
            }

            // A null or empty role gives no tokens, so the first segment of each entry that is not
            // "*" or "!*" ends that entry as counted.
            string[] tokens = string.IsNullOrEmpty(role) ? new string[0] : role.Split('/');
            int match = 0;
            foreach (var accessControlToken in _acl)
            {
                string[] states = accessControlToken.Split('/');
                bool unmatch = true;
                // Runs over the longer of the two paths; segments the entry lacks become "-",
                // which must literally equal the role segment, so entry "Foo" does not count for
                // role "Foo/Bar".
                for (int i = Math.Max(states.Length, tokens.Length), j = 0; j < i; ++j)
                {
                    // Less entries in ACL than ROLE
                    string state = j >= states.Length ? "-" : states[j];
                    if (state == "*")
                    {
                        continue;
                    }
                    // This denies the whole call, not only this entry, even when other entries
                    // have already counted.
                    if (state == "!*")
                    {
                        return AccessControlMatch.Deny;
                    }
                    // Once the role runs out, or on "**", the remaining entry segments are ignored
                    // and the entry counts: entry "Foo/Biz" counts for role "Foo".
                    if (state == "**" || tokens.Length == 0 || j >= tokens.Length)
                    {
                        // Success!
                        break;
                    }

                    // Regex? - Match and out (no success) if not "!*", otherwise success - continue
                    // Interval/List? - Match and out if matching, otherwise "no match" - continue
                    // Literal? - Match and out if matching, otherwise "no match" - continue
                    string token = tokens[j];
                    bool not = state.Length > 0 && state[0] == '!';
                    if (not)
                    {
                        state = state.Substring(1);
                    }
                    bool success;
                    // Order of tests matters: any segment containing '*' becomes a
                    // case-insensitive pattern via ToRegexPattern, and intervals are tried before
                    // lists because "[1,5]" also contains a comma.
                    if (state.IndexOf('*') >= 0)
                    {
                        var compiled = new Regex(state.ToRegexPattern(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                        success = compiled.IsMatch(token);
                    }
                    else if (IsIntervalExpression(state))
                    {
                        success = MatchIntervalExpression(state, token);
                    }
                    else if (IsRelationExpression(state))
                    {
                        success = MatchRelationExpression(state, token);
                    }
                    else if (IsListExpression(state))
                    {
                        // A list such as "Foo, Bar" matches when any trimmed item equals the
                        // token, ignoring case.
                        success = state.Split(',').Any(s => string.Compare(s.Trim(), token, StringComparison.OrdinalIgnoreCase) == 0);
                    }
                    else if (string.Compare(state, token, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                    }
                    if (success && not)
                    {
                        // a "!" entry withdraws the given role
                        return AccessControlMatch.Deny;
                    }
                    // A negated segment that does not match still stops the entry, so "!" entries
                    // can only deny and never count toward Allow.
                    if (!success || not)
                    {
                        // unmatch the given role
                        unmatch = false;
                        break;
                    }
                }
                // Reached only after every segment passed or after a break on "**" or an exhausted
                // role.
                if (unmatch)
                {
                    ++match;
                }
            }
            // All entries are evaluated before this point, so one Deny from any entry outweighs
            // any number of counted entries.
            if (match <= 0)
            {
                return AccessControlMatch.Deny;
            }
            return AccessControlMatch.Allow;
        }

        private static bool MatchIntervalExpression(string expression, string text)
        {
            var matchedInterval = _rexInterval.Match(expression);
            if (matchedInterval.Success)
            {
                // int.Parse throws OverflowException when a bound's digits exceed the int range,
                // since the regex does not limit their length.
                var rangeStart = int.Parse(matchedInterval.Groups[2].Value, CultureInfo.CurrentCulture);
                var rangeEnd = int.Parse(matchedInterval.Groups[3].Value, CultureInfo.CurrentCulture);
                // Open brackets become inclusive integer bounds: "(2,5]" gives 3..5 and "[2,5)"
                // gives 2..4.
                if (matchedInterval.Groups[1].Value == "(")
                {
                    ++rangeStart;
                }

                if (matchedInterval.Groups[4].Value == ")")
                {
                    --rangeEnd;
                }

                int tokenValue;
                // A token that is not an integer, or is outside the int range, never falls in an
                // interval.
                if (!int.TryParse(text, out tokenValue))
                {
                    return false;
                }
                if (tokenValue < rangeStart)
                {
                    return false;
                }
                if (tokenValue > rangeEnd)
                {
                    return false;
                }
                return true;
            }
            else
            {
                // Lists are matched in Match
                return false;
            }
        }

        private static bool MatchRelationExpression(string expression, string text)
        {
            var relationExpression = _rexRelation.Match(expression);
            if (relationExpression.Success)
            {
                int tokenValue;
                if (!int.TryParse(text, out tokenValue))
                {
                    return false;
                }
                var sign = relationExpression.Groups[1].Value;
                var rangeValue = int.Parse(relationExpression.Groups[2].Value, CultureInfo.CurrentCulture);
                // The regex admits only these four operators, so the switch returns for every
                // matched expression.
                switch (sign)
                {
                    case ">=":
                        return tokenValue >= rangeValue;
                    case ">":
                        return tokenValue > rangeValue;
                    case "<=":
                        return tokenValue <= rangeValue;
                    case "<":
                        return tokenValue < rangeValue;
                }
            }
            return false;
        }

        private static bool IsIntervalExpression(string expression)
        {
            return _rexInterval.IsMatch(expression);
        }

        private static bool IsRelationExpression(string expression)
        {
            return _rexRelation.IsMatch(expression);
        }

        private static bool IsListExpression(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return false;
            }
            return expression.IndexOf(',') >= 0;
        }
    }
}
