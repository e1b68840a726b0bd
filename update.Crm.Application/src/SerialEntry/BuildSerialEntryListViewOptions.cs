using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Views;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Defines the options for building a serial entry list view (a specialized <see cref="ListView" />).
    /// </summary>
    public class BuildSerialEntryListViewOptions : BuildListViewOptions
    {
        /// <summary>
        /// Gets or sets the serial entry type.
        /// </summary>
        /// <value>The serial entry type.</value>
        public string SerialEntryType { get; set; }

        /// <summary>
        /// Gets or sets the filter type (when "smart" filter mode is used).
        /// </summary>
        /// <value>The filter type.</value>
        public SerialEntryFilterType FilterType { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public SerialEntrySortOrder SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the recent filter.
        /// </summary>
        /// <value>The recent filter.</value>
        public RecentFilterOptions RecentFilter { get; set; }

        /// <summary>
        /// Gets or sets a dictionary of additional options.
        /// </summary>
        /// <value>The properties.</value>
        public IDictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Gets or sets the additional URL parameters.
        /// </summary>
        /// <value>
        /// The Dictionary with additional URL parameters names and values.
        /// </value>
        public IDictionary<string, object> AdditionalParameters { get; set; }

        /// <summary>
        /// Gets or sets the source link.
        /// </summary>
        /// <value>The source link.</value>
        public LinkRecordUid SourceLink { get; set; }
    }
}
