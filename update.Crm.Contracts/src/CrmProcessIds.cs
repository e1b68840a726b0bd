namespace update.Crm.Contracts
{
  /// <summary>
  /// Contains process ids of standard processes. As of now this only is used for shortcuts and should be extended.
  /// </summary>
  public static class CrmProcessIds
  {
    /// <summary>
    /// Administration process.
    /// </summary>
    public const string Administration = "50050040";

    /// <summary>
    /// Associations process.
    /// </summary>
    public const string Associations = "70000260";
    
    /// <summary>
    /// Light geolocation process
    /// </summary>
    public const string GeolocationLight = "70000110";

    /// <summary>
    /// Standard geolocation process
    /// </summary>
    public const string GeolocationStandard = "70000120";

    /// <summary>
    /// Data model process.
    /// </summary>
    public const string DataModel = "3210000";

    /// <summary>
    /// Designer of data model process.
    /// </summary>
    public const string DesignerDataModel = "50050010";

    /// <summary>
    /// Designer of processes and roles process.
    /// </summary>
    public const string DesignerProcessesAndRoles = "50050100";

    /// <summary>
    /// Designer for catalogs.
    /// </summary>
    public const string DesignerCatalogs = "50050090";

    /// <summary>
    /// Designer for fixed catalogs.
    /// </summary>
    public const string DesignerFixedCatalogs = "50050020";

    /// <summary>
    /// Manage logins.
    /// </summary>
    public const string ManageLogins = "70000310";

    /// <summary>
    /// Document undo checkout.
    /// </summary>
    public const string DocumentsUndoCheckout = "50040030";
  }
}
