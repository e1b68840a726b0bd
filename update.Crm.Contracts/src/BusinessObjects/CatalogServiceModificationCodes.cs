namespace update.Crm.Contracts.BusinessObjects
{
  /// <summary>
  /// Defines valid modification codes for catalog record modifications. 
  /// Catalog record modifications are only passed to the service
  /// if the modification also modifies a service-specific field, however.
  /// </summary>
  public static class CatalogServiceModificationCodes
  {
    /// <summary>
    /// Delete catalog record.
    /// </summary>
    public const string Delete = "L";

    /// <summary>
    /// Changes the external key of the catalog record.
    /// </summary>
    public const string ExternalKey = "K";

    /// <summary>
    /// Locks the catalog record.
    /// </summary>
    public const string Lock = "S";

    /// <summary>
    /// Create new catalog record.
    /// </summary>
    public const string New = "N";
    
    /// <summary>
    /// Changes the catalog record's sort position.
    /// </summary>
    public const string Sort = "O";

    /// <summary>
    /// Changes the catalog record's tenant.
    /// </summary>
    public const string Tenant = "M";

    /// <summary>
    /// Update catalog record.
    /// </summary>
    public const string Update = "U";
  }
}
