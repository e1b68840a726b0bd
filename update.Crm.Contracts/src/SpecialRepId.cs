namespace update.Crm.Contracts
{
  /// <summary>
  /// Contains rep ids that are interpreted in a special way.
  /// </summary>
  public enum SpecialRepId
  {
    /// <summary>
    /// A rep id that refers to the rep used in the current session.
    /// </summary>
    CurrentRep = 0,

    /// <summary>
    /// A rep id that refers to the current rep's rep group.
    /// </summary>
    Group = 1,

    /// <summary>
    /// A rep id that refers to the current rep's group leader rep.
    /// </summary>
    GroupLeader = 2,

    /// <summary>
    /// A rep id that refers to the current rep's deputy rep.
    /// </summary>
    Deputy = 3,

    /// <summary>
    /// A rep id that can be used for rights and queries to create a filter for all reps.
    /// </summary>
    All = 4,

    /// <summary>
    /// A rep id that can be used for rights and queries to create a filter for no rep.
    /// </summary>
    None = 5,
    CurrentRepsGroup = Group,
    CurrentOrgGroup = 6,
    CurrentRepsOrgGroup = 7,
    ParticipantGroup = 8,
    PerfGroupSkipper = 9,
  }
}
