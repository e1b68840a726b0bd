using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Contracts.Maintenance {
  /// <summary>
  /// Describes the physical field in UPDATE 8
  /// </summary>
  public class FieldSchema {
    /// <summary>
    /// ID in UPDATE 8
    /// </summary>
    public string Id {
      // String identifier, unlike the integer FieldId and FieldIdBase properties below.
      get; set;
    }

    /// <summary>
    /// is this one from a baseversion or normal version?
    /// </summary>
    public bool IsBase {
      // Selects whether the Base variants of the field and catalog numbers apply to this field.
      get; set;
    }

    /// <summary>
    /// Field ID in UPDATE 7
    /// </summary>
    public int FieldId {
      get; set;
    }

    /// <summary>
    /// Base Field ID in UPDATE 7
    /// </summary>
    public int FieldIdBase {
      // Kept next to FieldId so both numbers are available when IsBase decides which one is used.
      get; set;
    }

    /// <summary>
    /// Catalog ID in UPDATE 7
    /// </summary>
    public int CatalogNo {
      get; set;
    }

    /// <summary>
    /// base catalog ID in UPDATE 7
    /// </summary>
    public int CatalogNoBase {
      // Paired with CatalogNo in the same way FieldIdBase is paired with FieldId.
      get; set;
    }

    public string Label {
      get; set;
    }
    /// <summary>
    /// Free-form type name as a string, not an enum.
    /// </summary>
    public string DataType {
      get; set;
    }

    /// <summary>
    /// Field ID of catalog parent in UPDATE 7
    /// </summary>
    public int CatalogParentFieldId {
      get; set;
    }

    /// <summary>
    /// Whether the field may be used as a sort key.
    /// </summary>
    [SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sortable", Justification = "The term 'sortable' is perfectly ok for us!" )]
    public bool Sortable {
      get; set;
    }
  }
}
