namespace update.Configuration.Contracts.Maintenance {
  /// <summary>
  /// Describes the link in an InfoArea in UPDATE 7
  /// </summary>
  public class LinkSchema {
    /// <summary>
    /// ID of link in UPDATE 7
    /// </summary>
    public int LinkId {
      // Integer ID, while LinkName holds the readable name.
      get; set;
    }

    public string LinkName {
      get; set;
    }

    /// <summary>
    /// Target InfoArea ID in UPDATE 8
    /// </summary>
    public string TargetInfoAreaId {
      // Matches InfoAreaSchema.InfoAreaId of the target, not its TableId.
      get; set;
    }
    /// <summary>
    /// Target InfoArea Database ID in UPDATE 7
    /// </summary>
    public int TargetInfoAreaDatabaseId {
      get; set;
    }

    /// <summary>
    /// Link type
    /// </summary>
    public int LinkType {
      // Raw integer code, not an enum.
      get; set;
    }
  }
}
