namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Specifies how an expand view is opened
    /// </summary>
    public enum ExpandMode
    {
        /// <summary>
        /// The numeric values are explicit, so reordering the members does not change the stored
        /// value.
        /// </summary>
        Show = 0,
        New = 1,
        Update = 2
    }
}
