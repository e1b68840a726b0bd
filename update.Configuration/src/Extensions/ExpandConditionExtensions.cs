using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for the ExpandCondition object.</summary>
    public static class ExpandConditionExtensions
    {
        /// <summary>Evaluates an ExpandCondition condition.</summary>
        /// <param name="condition">The condition to evaluate.</param>
        /// <param name="value">The value to inspect.</param>
        /// <returns><see langword="true" />, if the condition is matched; otherwise, <see langword="false" />.</returns>
        public static bool MatchCondition(this ExpandCondition condition, string value)
        {
            return MatchCondition(condition, value, null);
        }

        /// <summary>Evaluates an ExpandCondition condition.</summary>
        /// <param name="condition">The condition to evaluate.</param>
        /// <param name="value">The value to inspect.</param>
        /// <param name="replacements">Optional. The replacements, if the condition is a field reference.</param>
        /// <returns><see langword="true" />, if the condition is matched; otherwise, <see langword="false" />.</returns>
        public static bool MatchCondition(this ExpandCondition condition, string value, IDictionary<string, string> replacements)
        {
            if (condition == null)
                throw new ArgumentNullException("condition");

            // A null value throws instead of counting as a non-match.
            if (value == null)
                throw new ArgumentNullException("value");

            // get the field value to be compared
            var fieldValue = condition.FieldValue;
            if (replacements != null)
            {
                string replacement;
                // The replacement applies only when the field value is itself a key in the
                // dictionary; a partial text match is not replaced.
                if (replacements.TryGetValue(fieldValue, out replacement))
                    fieldValue = replacement;
            }

            // compare
            switch (condition.Compare)
            {
                case "=":
                    // The input is trimmed, but the field value is not, so padding on the field
                    // value prevents a match.
                    return value.Trim() == fieldValue;
                case "LIKE":
                    // The field value is used as a regular expression, so "a.c" also matches
                    // "abc", and an invalid pattern throws.
                    return Regex.IsMatch(value.Trim(), fieldValue);
                case ">":
                    // String.CompareTo compares with the current culture, not numerically, so "10"
                    // sorts before "9".
                    return value.Trim().CompareTo(fieldValue) > 0;
                case "<":
                    return value.Trim().CompareTo(fieldValue) < 0;
                case ">=":
                    return value.Trim().CompareTo(fieldValue) >= 0;
                case "<=":
                    return value.Trim().CompareTo(fieldValue) <= 0;
                case "<>":
                    return value.Trim().CompareTo(fieldValue) != 0;
                default:
                    // An unknown or null operator never matches.
                    return false;
            }

        }
    }
}
