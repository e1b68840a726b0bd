using System;
using JetBrains.Annotations;

namespace update.Launcher.Contracts.BugReport
{
    /// <summary>
    /// Result of adding a file to a zip archive.
    /// </summary>
    public class BugReportResultItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BugReportResultItem"/> class with an item.
        /// </summary>
        public BugReportResultItem(BugReportItem item)
        {
            // Stored as given; the NotNull promise on Item is not checked here.
            Item = item;
        }

        /// <summary>
        /// Gets the source information.
        /// </summary>
        [NotNull]
        public BugReportItem Item { get; private set; }

        /// <summary>
        /// Gets or sets the error which occurred while adding the item to the zip archive.
        /// </summary>
        [CanBeNull]
        public Exception Error { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file was actually added to the archive.
        /// </summary>
        public bool IsInZip { get; set; }

        /// <summary>
        /// Gets a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // Item is formatted through BugReportItem.ToString; a null Error shows as empty text.
            return String.Format("Item: {0}, Error: {1}, IsInZip: {2}",
                Item, Error, IsInZip);
        }
    }
}
