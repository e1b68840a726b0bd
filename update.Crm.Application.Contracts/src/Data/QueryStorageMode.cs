namespace update.Crm.Contracts.Data
{
  /// <summary>
  /// Determines where to search or save the query. If the result could not be saved to one storage,
  /// the strategy defines the second storage where to save to.
  /// </summary>
  public enum QueryStorageMode
  {
    /// <summary>
    /// The two-part modes name the first storage tried, then the fallback.
    /// </summary>
    None = 0,
    Configuration,
    Crm,
    CrmThanConfiguration,
    ConfigurationThanCrm,
  }
}
