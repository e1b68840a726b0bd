namespace update.Crm.Contracts
{
  /// <summary>
  /// Defines the read caching mode for virtual info area read data.
  /// </summary>
  public enum VirtualInfoAreaReadMode
  {
    /// <summary>
    /// Read is static and can be cached for an application runtime.
    /// Caching read data improves performance significantly.
    /// </summary>
    Static = 0,

    /// <summary>
    /// Read is dynamic and cannot be cached. Enable this only
    /// if any cached read data makes your application behave wrong
    /// because either the applications data or the reads behaviour
    /// is changing at runtime. 
    /// </summary>
    Dynamic = 1,
    None = Static,
    Detail = 2,
    Mapping = 3,
    LoadRecord = 4,
    Recursive = 5,
    VirtualSubInfoArea = 6,
    AllowEmptyResult = 7,
    DontSetRequestingMetaInfoArea = 8,
    StrongCheck = 9,
    ReadColumns = 10,
    MainRecordOnly = 11,
  }
}
