namespace update.Crm.Contracts.Catalogs
{
    /// <summary>
    /// Provides a catalog of all social communication layer types.
    /// </summary>
    public enum SocialCommunicationLayer
    {
        /// <summary>
        /// None is 0, so it is the default for an unassigned value.
        /// </summary>
        None = 0,
        MarketCentered = 1,
        BusinessCentered = 2,
        Loop = 3
    }
}
