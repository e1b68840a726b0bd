using System.Collections.Generic;
using update.Crm.Contracts;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Defines the options for getting a serial entry.
    /// </summary>
    public class GetDetailsOptions : BuildSerialEntryListViewOptions
    {
        /// <summary>
        /// Gets or sets the copy uid.
        /// </summary>
        /// <value>The copy uid.</value>
        public RecordUid CopyUid { get; set; }

        /// <summary>
        /// Gets or sets the child uid.
        /// </summary>
        /// <value>The child uid.</value>
        public RecordUid ChildUid { get; set; }

        /// <summary>
        /// Gets or sets the additional details parameters.
        /// </summary>
        /// <value>The additional details parameters.</value>
        public IDictionary<string, object> AdditionalDetailsParameters { get; set; }
    }
}
