namespace update.Crm.Contracts
{
  using update.Lib.Contracts;

  /// <summary>
  /// Describes how the participant is involved in the business process<br />
  /// Used in <see cref="IBusinessObjectProcessParticipant"/>
  /// </summary>
  public enum ParticipationType2
  {
    /// <summary>
    /// An obligatory participant
    /// </summary>
    Required = 0,
    /// <summary>
    /// Participant, whose participation is not obligatory
    /// </summary>
    Optional,
    /// <summary>
    /// Can't affect the result of the process. Provides only an information
    /// </summary>
    Informational,
  }
}
