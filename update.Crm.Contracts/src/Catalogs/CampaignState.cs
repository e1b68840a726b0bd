namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 3010 - campaign states.
  /// </summary>
  [FixedCatalog(FixedCatalog.CampaignState)]
  public enum CampaignState
  {
    /// <summary>
    /// Campaign state is invalid (should not be sent).
    /// </summary>
    Invalid = -1,

    /// <summary>
    /// Campaign is planned (in preparation).
    /// </summary>
    Planned = 0,

    /// <summary>
    /// Campaign is in progress.
    /// </summary>
    InProgress = 1,

    /// <summary>
    /// Campaign is finished.
    /// </summary>
    Complete = 2,

    /// <summary>
    /// Campaign was aborted.
    /// </summary>
    Aborted = 3,

    /// <summary>
    /// Campaign is archived (to be deleted).
    /// </summary>
    Archived = 4,

    /// <summary>
    /// Campaign is a campaign template.
    /// </summary>
    Template = 5,

    /// <summary>
    /// Campaign is in approval.
    /// </summary>
    Approval = 6,
    Active = InProgress,
    Ended = Complete,
  }
}
