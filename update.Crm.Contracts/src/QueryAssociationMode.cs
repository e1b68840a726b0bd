namespace update.Crm.Contracts
{
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Defines the data area associations to be included or excluded in a query.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
  public enum QueryAssociationMode
  {
    /// <summary>
    /// Providers may decide to use different settings in different circumstances. 
    /// </summary>
    Default = 0,

    /// <summary>
    /// All associations of the current info area and associated data areas are
    /// included in the query.
    /// </summary>
    Include = 1,

    /// <summary>
    /// Only the associations of the current info area with this flag enabled
    /// and of associated data areas with this flag enabled are included in the query.
    /// </summary>
    IncludeConfigured = 2,

    /// <summary>
    /// All associations of the current info area and associated data areas are
    /// excluded in the query.
    /// </summary>
    Exclude = 4,
    None = Default,
    NoAssoc = 5,
    NoAssociation = NoAssoc,
    NoAffiliation = 15,
    AssocForward = 6,
    AssocBackward = 7,
    AssocReciprocal = 8,
    FullArea = 9,
    ReplaceResults = 10,
    ResetAndReload = 11,
    DataQueryCache = 12,
    MetaDataQueryCache = 13,
    UserLanguageAssociationCache = 14,
  }
}
