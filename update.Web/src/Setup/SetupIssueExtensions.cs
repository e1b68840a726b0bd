/*
 * Adds two AddIssue shortcuts to any list of SetupIssue; each creates one issue from a severity
 * and a message and appends it, and the shorter form passes null as the additional info.
 */
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Lib.Contracts.Setup;

namespace update.Web.Setup
{
    static class SetupIssueExtensions
    {
        public static void AddIssue(this IList<SetupIssue> issues, Severity messageType, string message)
        {
            issues.Add(new SetupIssue(messageType, message, null));
        }

        public static void AddIssue(this IList<SetupIssue> issues, Severity messageType, string message, string additionalInfo)
        {
            issues.Add(new SetupIssue(messageType, message, additionalInfo));
        }
    }
}
