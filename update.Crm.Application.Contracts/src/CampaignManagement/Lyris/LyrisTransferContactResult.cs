namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents the result of the Target Group transfer to Lyris.
  /// </summary>
  public enum LyrisTransferContactResult
  {
    /// <summary>
    /// Contacts has been tranfered successfully.
    /// </summary>
    Success,

    /// <summary>
    /// Contact could not be created because it already exists in Lyris.
    /// </summary>
    CouldNotCreateBecauseContactAlreadyExists,

    /// <summary>
    /// Some Lyris error occured.
    /// </summary>
    LyrisError,

    /// <summary>
    /// Generic error has occured.
    /// </summary>
    GenericError,

    /// <summary>
    /// Contact already exists for a different Target Group linked with current target group's segment.
    /// </summary>
    ContactAlreadyExistsForADifferentTargetGroup
  }
}
