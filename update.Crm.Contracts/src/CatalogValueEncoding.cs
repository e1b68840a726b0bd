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
    TextInBaseLanguage,
    Default = Text,
    TextValue = Text,
    Localized = Text,
    Code = Numeric,
    NumericValue = Numeric,
    Id = Numeric,
    ById = Numeric,
    BaseLanguage = TextInBaseLanguage,
    BaseText = TextInBaseLanguage,
    None = 3,
    Both = 4,
    ConstantsAndColors = 5,
    Key = 6,
    KeyOnly = 7,
    UID = 8,
    UidList = 9,
    IdAndTranslation = 10,
    Internal = 11,
    InternalValue = 12,
    InternalIdentifier = 13,
    InvariantCode = 14,
    InvariantIndex = 15,
    LegacyStringCode = 16,
    LocaleValueAndInvariantCode = 17,
    MatchUnique = 18,
    Name = 19,
    NameValue = 20,
    NameValueSingular = 21,
    HtmlEncoded = 22,
    Debug = 23,
    RepresentationWithInterpretation = 24,
    StorageValue = 25,
    Technical = 26,
    Unencoded = 27,
    UseCatalogIndex = 28,
    ZeroBased = 29,
    AddHashForVarCatalogValuesWithGuid = 30,
    Language = 31,
    Value = 32,
    ValueOnly = 33,
    FieldValue = 34,
    ByValue = 35,
    Wildcard = 36,
    CodedCatalogValue = 37,
    ContentValue = 38,
    Number = 39,
    Raw = 40,
    Absolute = Numeric,
    Array = 42,
    Encoded = 43,
    FieldName = 44,
    TableAlias = 45,
    UseNetLanguage = 46,
    On = Text,
    Format = Text,
    OnForValidation = 47,
  }
}
