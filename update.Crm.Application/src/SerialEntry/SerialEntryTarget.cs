using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Indicates target which is used when a serial entry is added.
    /// </summary>
    public class SerialEntryTarget
    {
        /// <summary>
        /// Gets or sets the alias of the target infoarea.
        /// </summary>
        /// <value>
        /// The alias of the target infoarea.
        /// </value>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the target infoarea.
        /// </summary>
        /// <value>
        /// The target infoarea.
        /// </value>
        public string InfoAreaId { get; set; }
       
        /// <summary>
        /// Header of the dialog/created target.
        /// </summary>
        internal IBusinessObject Header { get; set; }
    }
}
