using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace update.Launcher.Contracts.BugReport
{
    /// <summary>
    /// Contains information about a file to add to the zip archive.
    /// </summary>
    public class BugReportItem
    {
        /// <summary>
        /// Gets or sets the full path to the file to add.
        /// </summary>
        [NotNull]
        public string SourceFileName { get; set; }

        /// <summary>
        /// Gets or sets the filename to be used in the zip.
        /// </summary>
        [NotNull]
        public string FileNameInZip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file is to
        /// be deleted once the archive is created.
        /// </summary>
        public bool DeleteWhenDone { get; set; }

        /// <summary>
        /// Gets or sets the message to display for this specific file
        /// in the Bugreport user interface.
        /// </summary>
        [NotNull]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets optional custom logic to execute before the item
        /// is added to the zip archive.
        /// </summary>
        /// <remarks>
        /// Allows dynamic changes to the original file before it is added to the
        /// archive, e.g. for generating files.
        /// </remarks>
        [CanBeNull]
        public Action PreZip { get; set; }

        /// <summary>
        /// Gets or sets optional custom logic to execute after the item
        /// is added to the zip archive.
        /// </summary>
        [CanBeNull]
        public Action PostZip { get; set; }

        /// <summary>
        /// Gets a string representation of the object suitable for debugging.
        /// </summary>
        public override string ToString()
        {
            // SourceFileName and FileNameInZip are both shown, so a wrong path in the archive can
            // be traced from the logs.
            return
                String.Format(
                    "Message: {0}, SourceFileName: {1}, FileNameInZip: {2}, DeleteWhenDone: {3}",
                    Message, SourceFileName, FileNameInZip, DeleteWhenDone);
        }
    }
}
