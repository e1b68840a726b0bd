/*
 * Holds validation rules shared by several validators, mainly for actions and for legacy
 * JavaScript content. ValidateAction first checks for deprecated template names and for forbidden
 * arguments on the SerialEntry and Timeline templates. Only if none of those checks found anything
 * does it look the template up through the context. A template that is missing, or that has a
 * specific flag bit set, is reported there. The string helpers work on their own and tell legacy
 * placeholder syntax and legacy script calls apart from current code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Entities;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using Action=update.Configuration.Entities.Action;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Bietet Hilfsmethoden für die Validierungslogik, welche mehrfach an unterschiedlichen Stellen in der Konfiguration oder
    /// in unterschiedlichen Modulen genutzt werden.
    /// </summary>
    internal static class ValidatorTools
    {
        #region Fields

        /// <summary>
        /// Maps deprecated template names to the issue id reported for each. The lookup uses the
        /// default comparer, so it is case-sensitive: "jscriptcall" is not found here.
        /// </summary>
        private static readonly IDictionary<string, string> _deprecatedActionTemplates = new Dictionary<string, string>
                                                                                         {
                                                                                             { "JScriptCall", "M0001" },
                                                                                             { "JScriptCallLocal", "M0002" },
                                                                                             { "JScriptCallObject", "M0003" },
                                                                                             { "FireEvent", "M0004" },
                                                                                             { "TimeLineCheck", "M0008" }
                                                                                         };
        /// <summary>
        /// Any of these patterns marks a script as legacy. They cover the "Controller." prefix, a
        /// GetController( call, and the g_cYes and g_cNo tokens, each at a word boundary.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _legacyCode = new System.Text.RegularExpressions.Regex("(\\bController\\.)|(\\bGetController\\()|(\\bg_cYes\\b)|(\\bg_cNo\\b)", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// A "u8." reference marks a script as current code, and it overrides the legacy patterns
        /// above when both appear.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _nonLegacyCode = new System.Text.RegularExpressions.Regex("\\bu8\\.", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
        #endregion

        #region Methods

        /// <summary>
        /// Prüft, ob in der angegebenen Aktion Fehler in Bezug auf die eigesetzen Actionvorlagen vorliegen.
        /// </summary>
        /// <param name="context">Der Validierungskontext.</param>
        /// <param name="action">Die zu prüfende Aktion.</param>
        /// <param name="affectedEntity">Die Entität, zu welcher die Aktion gehört.</param>
        /// <returns>Alle <see cref="ValidationIssue"/>-Objekte der Prüfung an.</returns>
        [NotNull]
        public static IEnumerable<ValidationIssue> ValidateAction([NotNull]IValidatorContext context, Action action, [NotNull]IEntity affectedEntity)
        {
            // This method is an iterator, so these argument checks throw only when the result is
            // first enumerated, not when the method is called.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (affectedEntity == null)
            {
                throw new ArgumentNullException("affectedEntity");
            }

            // A null action is allowed and gives no issues, so callers can pass the result of a
            // lookup that found nothing.
            if (action == null)
            {
                yield break;
            }

            bool hasIssues = false;
            string issueId;

            // A deprecated template gives an error with its mapped id. The later existence and
            // flag checks are then skipped because hasIssues is set.
            if (_deprecatedActionTemplates.TryGetValue(action.TemplateName, out issueId))
            {
                hasIssues = true;
                yield return ValidationIssues.Error(issueId, affectedEntity);
            }

            // The SerialEntry and Timeline checks ignore case. For example, "timeline" with a
            // "TimeLine" argument gives M0007 and stops there. "Timeline" without that argument
            // goes on to the template lookup below.
            if (string.Compare(action.TemplateName, "SerialEntry", StringComparison.OrdinalIgnoreCase) == 0)
            {
                foreach (ValidationIssue issue in ValidateSerialEntryAction(action, affectedEntity))
                {
                    hasIssues = true;
                    yield return issue;
                }
            }
            else if (string.Compare(action.TemplateName, "Timeline", StringComparison.OrdinalIgnoreCase) == 0)
            {
                foreach (ValidationIssue issue in ValidateTimelineAction(action, affectedEntity))
                {
                    hasIssues = true;
                    yield return issue;
                }
            }

            // Once any earlier issue has been reported, the database lookup of the template is
            // skipped. This keeps a single action from also being reported as unknown or flagged.
            if (hasIssues)
            {
                yield break;
            }

            ActionTemplate actionTemplate = context.GetActionTemplate(action.TemplateName);

            if (actionTemplate == null)
            {
                ValidationIssue issue = ValidationIssues.Error("C0001", affectedEntity);
                issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                                                  {
                                                      { "Name", action.TemplateName }
                                                  });
                yield return issue;
            }
            else if ((actionTemplate.Flags & 0x20000) != 0)
            {
                ValidationIssue issue = null;
                if (ActionTemplateValidator.IsLegacyTarget(actionTemplate))
                {
                    issue = ValidationIssues.Error("M0042", affectedEntity);
                }
                else
                {
                    issue = ValidationIssues.Warning("C0003", affectedEntity);
                }
                issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                                                  {
                                                      { "Name", action.TemplateName }
                                                  });
                yield return issue;
            }
        }

        private static IEnumerable<ValidationIssue> ValidateTimelineAction(Action action, IEntity affectedEntity)
        {
            if (action.Arguments == null)
            {
                yield break;
            }

            // The argument name is compared exactly, including case.
            if (action.Arguments.Any(a => a.ArgumentName == "TimeLine"))
            {
                yield return ValidationIssues.Error("M0007", affectedEntity);
            }
        }

        private static IEnumerable<ValidationIssue> ValidateSerialEntryAction(Action action, IEntity affectedEntity)
        {
            if (action.Arguments == null)
            {
                yield break;
            }

            // Either argument on its own is enough. Even if both are present, only one M0005 error
            // is yielded.
            if (action.Arguments.Any(a => a.ArgumentName == "DataPage" || a.ArgumentName == "SaveHandler"))
            {
                yield return ValidationIssues.Error("M0005", affectedEntity);
            }
        }

        public static bool ContainsLegacyPlaceholders(this string additionalValue)
        {
            // True only when the text is not null and contains "%VAR:" anywhere, compared
            // ordinally. For example, "abc%VAR:x" gives true and "%var:" gives false.
            return additionalValue == null == false && !(additionalValue.IndexOf("%VAR:", StringComparison.Ordinal) < 0);
        }

        public static bool ContainsLegacyCode(this string javaScript)
        {
            // Needs a legacy match and no "u8." match. For example, "Controller.Save()" gives
            // true, but "u8.x(); Controller.Save()" gives false. Blank text is always false.
            return string.IsNullOrWhiteSpace(javaScript) == false && _legacyCode.IsMatch(javaScript) && !_nonLegacyCode.IsMatch(javaScript);
        }

        /// <summary>
        /// Matches any template name that starts with "JScript", ignoring case, so
        /// "JScriptCallLocal" and "jscriptFoo" both count. A null action or a null name gives
        /// false.
        /// </summary>
        public static bool IsLegacyJavaScriptAction(Action action)
        {
            return action != null && action.TemplateName != null && action.TemplateName.StartsWith("JScript", StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
