namespace update.Crm.Contracts.Data
{
  /// <summary>
  /// Default Configuration
  /// </summary>
  public enum QueryResultStorageMode
  {
    /// <summary>
    /// Default Mode
    /// Save Result in Config Repository as ResultSet
    /// </summary>
    QueryResultSet = 0,
    Todo = QueryResultSet,

    /// <summary>
    /// Save Result in Config Respository as File
    /// </summary>
    Csv
  }
}
