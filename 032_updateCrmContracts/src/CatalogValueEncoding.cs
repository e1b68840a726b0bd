namespace update.Crm.Contracts
{
  /// <summary>
  /// Defines the way catalog records values are encoded when they are copied.
  /// </summary>
  public enum CatalogValueEncoding
  {
    /// <summary>
    /// Specifies that the text description of a catalog record is copied.
    /// </summary>
    Text,

    /// <summary>
    /// Specifies that the numeric key of a catalog record is copied.
    /// </summary>
    Numeric,

    /// <summary>
    /// Specifies that the text description in base language of a catalog record is copied.
    /// </summary>
    TextInBaseLanguage
  }
}
