using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Contains a collection of RecordUids of collisions for a
  /// specific appointment.
  /// </summary>
  public class ContactCollisions
  {

    /// <summary>
    /// Recordid of the appointment for which the collisions were determined.
    /// </summary>
    public RecordUid Uid { get; set; }

    /// <summary>
    /// Enumeration of RecordUids representing the collisions.
    /// </summary>
    public IList<RecordUid> CollisionUids { get; set; }
  }
}
