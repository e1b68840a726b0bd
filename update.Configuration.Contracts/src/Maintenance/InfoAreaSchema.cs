using System.Collections.Generic;

namespace update.Configuration.Contracts.Maintenance {
  /// <summary>
  /// Represents an infoArea (GUS table) including its linked fields. This schema class is used for export operations.
  /// </summary>
  public class InfoAreaSchema {
    /// <summary>
    /// Returns or sets the fields (including links) for the current InfoArea.
    /// </summary>
    public IEnumerable<FieldSchema> Fields {
      // May include link fields as well as plain ones; null is not guarded here.
      get; set;
    }

    /// <summary>
    /// Returns or sets a value that states whether this InfoArea is from a baseversion or not.
    /// </summary>
    public bool IsBase {
      get; set;
    }

    /// <summary>
    /// Returns a unique identifier for the current InfoArea in the target system.
    /// </summary>
    public string InfoAreaId {
      // String identifier in the target system, distinct from the integer TableId and
      // InfoAreaIndex.
      get; set;
    }

    /// <summary>
    /// Returns or sets base version of InfoAreaId.
    /// </summary>
    public string InfoAreaIdBase {
      // Meaningful together with IsBase, like the Base properties on FieldSchema.
      get; set;
    }

    /// <summary>
    /// Returns or sets a value that states the InfoArea's zero-based index in the InfoArea collection of the UPDATE 7 database.
    /// </summary>
    public int InfoAreaIndex {
      // Zero-based, so the first InfoArea has index 0.
      get; set;
    }

    /// <summary>
    /// Returns or sets the InfoArea's label.
    /// </summary>
    public string InfoAreaLabel {
      get; set;
    }

    /// <summary>
    /// Returns or sets a list of InfoArea links.
    /// </summary>
    public IEnumerable<LinkSchema> Links {
      // Each entry names its target both by string InfoAreaId and by integer database ID.
      get; set;
    }

    /// <summary>
    /// Returns or sets the UPDATE 7 table id that each record in the infoarea stands for.
    /// </summary>
    public int TableId {
      get; set;
    }
  }
}
