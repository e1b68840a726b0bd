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
        // Other names the callers use for the policies above.
        Undefined = UseDefault, Default = UseDefault, NoPreference = UseDefault,
        Persistent = Cached, UseCache = Cached, UseCaches = Cached, ConfigurationCache = Cached,
        AbsoluteExpiration = Cached, TargetConfigurationOnly = Cached, NoCachePut = Cached,
        BypassCaches = NotCached, LocalCache = NotCached,
    }
}
