using System.Collections.Generic;
using update.Lib;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// This class defines the serial entry data.
    /// </summary>
    public class SerialEntryOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialEntryOptions" /> class.
        /// </summary>
        public SerialEntryOptions()
        {
            // These defaults give the header and list header names used when no group names are
            // set, including for options loaded from JSON.
            HeaderName = "SerialEntry";
            ListHeaderName = "SerialEntry.List";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialEntryOptions" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="serialEntryType">Type of the serial entry.</param>
        public SerialEntryOptions(string name, string serialEntryType)
            : this()
        {
            // Only this constructor sets Totals, so options built with the parameterless
            // constructor, such as those read from JSON, have no totals unless the file supplies
            // them.
            Name = name;
            SerialEntryType = serialEntryType;
            // The totals type is "Query", with an empty options object that can be filled later.
            Totals = new TotalsOptions { Type = "Query", Options = new ExpandoObject() };
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the serial entry type.
        /// </summary>
        /// <value>The serial entry type.</value>
        public string SerialEntryType { get; set; }

        /// <summary>
        /// Gets or sets the name of the search field group.
        /// </summary>
        /// <value>The name of the search field group.</value>
        public string SearchFieldGroupName { get; set; }

        /// <summary>
        /// Gets or sets the name of the list field group.
        /// </summary>
        /// <value>The name of the list field group.</value>
        public string ListFieldGroupName { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IDictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Gets or sets the copy fields.
        /// </summary>
        /// <value>The copy fields.</value>
        public IDictionary<string, string> CopyFields { get; set; }

        /// <summary>
        /// Gets or sets the filter mode.
        /// </summary>
        /// <value>The filter mode.</value>
        public SerialEntryFilterType FilterType { get; set; }

        /// <summary>
        /// Gets or sets the recent filter.
        /// </summary>
        /// <value>The recent filter.</value>
        public RecentFilterOptions RecentFilter { get; set; }

        /// <summary>
        /// Gets or sets the name of the list header group.
        /// </summary>
        /// <value>The name of the list header group.</value>
        /// <remarks>
        /// Either <see cref="ListHeaderGroupName" /> or <see cref="ListHeaderName" /> may be used to look up the group.
        /// </remarks>
        public string ListHeaderGroupName { get; set; }

        /// <summary>
        /// Gets or sets the name of the list header.
        /// </summary>
        /// <value>The name of the list header.</value>
        /// <remarks>
        /// The property <see cref="ListHeaderName" /> will be used if <see cref="ListHeaderGroupName" /> is empty.
        /// Either <see cref="ListHeaderGroupName" /> or <see cref="ListHeaderName" /> may be used to look up the group.
        /// </remarks>
        public string ListHeaderName { get; set; }

        /// <summary>
        /// Gets or sets the name of the header group.
        /// </summary>
        /// <value>The name of the header group.</value>
        /// <remarks>
        /// Either <see cref="HeaderGroupName" /> or <see cref="HeaderName" /> may be used to look up the group.
        /// </remarks>
        public string HeaderGroupName { get; set; }

        /// <summary>
        /// Gets or sets the name of the header.
        /// </summary>
        /// <value>The name of the header.</value>
        /// <remarks>
        /// The property <see cref="HeaderName" /> will be used if <see cref="HeaderGroupName" /> is empty.
        /// Either <see cref="HeaderGroupName" /> or <see cref="HeaderName" /> may be used to look up the group.
        /// </remarks>
        public string HeaderName { get; set; }

        /// <summary>
        /// Gets or sets the name of the options form.
        /// </summary>
        /// <value>
        /// The name of the options form.
        /// </value>
        public string OptionsFormName { get; set; }

        /// <summary>
        /// Gets or sets the totals.
        /// </summary>
        /// <value>The totals.</value>
        public TotalsOptions Totals { get; set; }
    }
}
