namespace update.Crm.Contracts
{
  /// <summary>
  /// Defines the usage of query hints.
  /// </summary>
  public enum QueryHintMode
  {
    /// <summary>
    /// Providers may decide to use different settings in different circumstances. 
    /// </summary>
    Default = 0,

    /// <summary>
    /// Disables all query hints.
    /// </summary>
    Disabled = 1,

    /// <summary>
    /// Enables query hints. Providers may treat this as a substitute for "Default" - hints may be enabled without
    /// this flag set.
    /// </summary>
    Enabled = 2,
    None = Default,
    Undefined = Default,
    Read = 3,
    Write = 4,
    List = 5,
    Tree = 6,
  }
}
