namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 3218  - the types of contents that can be found in utility catalogs.
  /// </summary>
  [FixedCatalog(FixedCatalog.ContentType)]
  public enum ContentType
  {
    /// <summary>
    /// No content type.
    /// </summary>
    None = 0,

    /// <summary>
    /// Ticket.
    /// </summary>
    Ticket = 1,

    /// <summary>
    /// Idea.
    /// </summary>
    Idea = 2
  }
}
