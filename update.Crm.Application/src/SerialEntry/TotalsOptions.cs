using System.Diagnostics.CodeAnalysis;
using update.Lib;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// This class defines the result as specified by the totals options.
    /// </summary>
    public class TotalsOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TotalsOptions" /> class.
        /// </summary>
        public TotalsOptions()
        {
            // "Query" is the default totals type, so a new instance has a type even if none is
            // assigned; Options is left null by this constructor.
            Type = "Query";
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public ExpandoObject Options { get; set; }

        /// <summary>
        /// Gets or sets the name of the form.
        /// </summary>
        /// <value>The name of the form.</value>
        public string FormName { get; set; }

        /// <summary>
        /// Gets or sets the name of the list field group.
        /// </summary>
        /// <value>The name of the list field group.</value>
        public string ListFieldGroupName { get; set; }
    }
}
