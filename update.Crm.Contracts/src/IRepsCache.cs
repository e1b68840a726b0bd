namespace update.Crm.Contracts
{
  /// <summary>
  /// Provides access to cached rep information, e.g. names.
  /// </summary>
  public interface IRepsCache
  {
    /// <summary>
    /// Tries to get the name of a rep (user, group or resource).
    /// </summary>
    /// <param name="repId">Id of the rep.</param>
    /// <returns>
    /// The name of a rep or null if it was not found.
    /// </returns>
    string TryGetName(int repId);

    /// <summary>
    /// Tries to get the names of the reps for the given rep ids.
    /// </summary>
    /// <param name="participantIds">
    /// The rep ids.
    /// </param>
    /// <returns>
    /// A string containing the correct names of the rep ids or an empty string if the input parameter is
    ///   invalid or if no name can be resolved from the rep ids.
    /// </returns>
    string TryGetParticipantNames(string participantIds);
  }
}
