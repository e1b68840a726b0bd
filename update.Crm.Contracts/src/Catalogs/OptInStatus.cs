namespace update.Crm.Contracts.Catalogs
{
    /// <summary>
    /// Provides a catalog of all supported opt-in states.
    /// </summary>
    [FixedCatalogAttribute(FixedCatalog.OptInStatus)]
    public enum OptInStatus
    {
        /// <summary>
        /// None status.
        /// </summary>
        None = 0,

        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// Pending status.
        /// </summary>
        Pending = 2,

        /// <summary>
        /// Successful status.
        /// </summary>
        Successful = 3,

        /// <summary>
        /// Rejected status.
        /// </summary>
        Rejected = 4
    }
}
