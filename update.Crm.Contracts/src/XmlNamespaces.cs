namespace update.Crm.Contracts
{
  /// <summary>
  /// Provides namespace URIs.
  /// </summary>
  public static class XmlNamespaces
  {
    /// <summary>Namespace of data contracts of CRM services.</summary>
    public const string CrmDataContracts = "http://schema.vendor.example/crm/services";

    /// <summary>Namespace of operation contracts of CRM services.</summary>
    public const string CrmOperationContracts = "http://schema.vendor.example/crm/services/operations";

    /// <summary>URI of XML Schema instance.</summary>
    /// <remarks>http://www.w3.org/2001/XMLSchema-instance</remarks>
    public const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
  }
}
