using System;
using System.Collections.Generic;
using System.IO;
using update.Lib.Contracts;
using update.Lib.Contracts.Setup;
using update.Lib.Settings;

namespace update.Lib.Setup
{
    /// <summary>
    /// Checks an installation and turns a failed start into a list of readable setup issues.
    /// </summary>
    public static class SetupValidator
    {
        /// <summary>
        /// Checks that the base directory exists and that its settings file can be loaded.
        /// </summary>
        public static IList<SetupIssue> Validate(string baseDirectory)
        {
            var issues = new List<SetupIssue>();

            if (string.IsNullOrEmpty(baseDirectory) || !Directory.Exists(baseDirectory))
            {
                issues.Add(new SetupIssue(Severity.Error, "The application directory does not exist.", baseDirectory));
                return issues;
            }

            try
            {
                if (new DefaultXmlFileSettingsManager().TryLoad(null) == null)
                {
                    issues.Add(new SetupIssue(Severity.Error, "No settings could be loaded.", baseDirectory));
                }
            }
            catch (Exception ex)
            {
                issues.AddRange(ToSetupIssues(ex));
            }

            return issues;
        }

        /// <summary>
        /// One error issue for the exception and each of its inner exceptions.
        /// </summary>
        public static IEnumerable<SetupIssue> ToSetupIssues(Exception error)
        {
            var issues = new List<SetupIssue>();

            for (var ex = error; ex != null; ex = ex.InnerException)
            {
                issues.Add(new SetupIssue(Severity.Error, ex.Message, ex.GetType().FullName));
            }

            return issues;
        }
    }
}
