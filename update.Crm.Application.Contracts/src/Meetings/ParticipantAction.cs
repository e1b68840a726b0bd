namespace update.Crm.Contracts.Meetings
{
  /// <summary>
  /// Represents participant actions.
  /// </summary>
  public enum ParticipantAction
  {
    /// <summary>
    /// None.
    /// </summary>
    None,

    /// <summary>
    /// Create participantion.
    /// </summary>
    Create,

    /// <summary>
    /// Update participantion.
    /// </summary>
    Update,

    /// <summary>
    /// Delete participantion.
    /// </summary>
    Delete
  }
}
