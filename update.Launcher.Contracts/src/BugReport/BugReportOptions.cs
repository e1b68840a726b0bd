using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Launcher.Contracts.BugReport
{
    /// <summary>
    /// Options for creating the bug report.
    /// </summary>
    public class BugReportOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BugReportOptions" /> class.
        /// </summary>
        public BugReportOptions()
        {
            // Switch names ignore case, so "Verbose" and "verbose" are the same switch.
            Switches = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets or sets the filename of the zip to create.
        /// </summary>
        public string ZipFileName { get; set; }

        /// <summary>
        /// Gets or sets a set of names of all enabled switches.
        /// </summary>
        public ISet<string> Switches { get; set; }
    }
}
