namespace update.Configuration.Contracts
{
    /// <summary>
    /// Values match the CRM constants, so do not renumber them.
    /// </summary>
    public enum CachePolicy
    {
        // match CRM (CHK_ChartUseDefaultPolicy etc.)
        UseDefault = 0,
        Cached = 1,
        NotCached = 2,
    }
}
