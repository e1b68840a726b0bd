using update.Crm.Contracts.Data;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// This class has all positions that are contained in the serial entry.
    /// </summary>
    public class SerialEntryResult
    {
        /// <summary>
        /// Gets or sets the positions.
        /// </summary>
        /// <value>The positions.</value>
        public IQueryResultSet Positions { get; set; }
    }
}
