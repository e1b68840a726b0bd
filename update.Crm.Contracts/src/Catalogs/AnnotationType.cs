namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog 3214 - the types of appointment annotations (contradictions) in activity scheduling.
  /// </summary>
  [FixedCatalog(FixedCatalog.AnnotationType)]
  public enum AnnotationType
  {
    /// <summary>
    /// Annotation is invalid (should not be sent).
    /// </summary>
    Invalid = -1,

    /// <summary>
    /// No annotation.
    /// </summary>
    None = 0,

    /// <summary>
    /// Travel time exceeded.
    /// </summary>
    TravelTimeExceeded = 1,

    /// <summary>
    /// Collision with another appointment.
    /// </summary>
    Collision = 2,

    /// <summary>
    /// Contradiction to contact times (opening hours).
    /// </summary>
    NoOpeningHours = 3,

    /// <summary>
    /// Longer waiting time than allowed.
    /// </summary>
    WaitingTime = 4,

    /// <summary>
    /// Contradiction to contact times (outside working hours).
    /// </summary>
    OutsideWorkingHours = 5,

    /// <summary>
    /// Contradiction to contact times (outside opening hours).
    /// </summary>
    OutsideOpeningHours = 6
  }
}
