namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
  /// <summary>
  /// Represents activity execution channel save attempt result.
  /// </summary>
  public enum SaveActivityExecutionChannelResult
  {
    /// <summary>
    /// Everything is Ok.
    /// </summary>
    Done,
    Success = Done,

    /// <summary>
    /// Activity format name is empty.
    /// </summary>
    FormatNameEmpty,
    RequiredDataIsMissing = FormatNameEmpty,
  }
}
