namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Filters recently used items.
    /// </summary>
    public class RecentFilterOptions
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RecentFilterOptions()
        {
            // No date field by default, so the recent filter has no date criterion until one is
            // configured.
            DateField = null;
            // History length is counted in years, so with 3 only parent records from the last
            // three years count as recent.
            HistoryLength = 3;
        }

        /// <summary>
        /// The id of the info area used to retrieve the parent link, 
        /// e.g. the link to the target of a service ticket.
        /// </summary>
        public string ParentInfoAreaId { get; set; }

        /// <summary>
        /// The field within <see cref="ParentInfoAreaId" /> used as date criteria.
        /// In case of invoice the field <c>DateOfInvoice</c> is useful while for service tickets 
        /// <c>Created</c> or <c>LastUpdated</c> are better picked.
        /// </summary>
        public string DateField { get; set; }

        /// <summary>
        /// The history length in years. Defaults to 3.
        /// </summary>
        public int HistoryLength { get; set; }
    }
}
