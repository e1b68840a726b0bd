namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Enum for CatalogSortType
  /// </summary>
  public enum CatalogSortType
  {
    /// <summary> Sort by text </summary>
    ByText = 0,

    /// <summary> Sort by code </summary>
    ByCode = 1,
    DisplayValue = ByText,
    AccordingToCatalogCode = ByCode,
  }
}
