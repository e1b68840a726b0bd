using System.Collections.Generic;

namespace update.Crm.Contracts.Meetings {

  /// <summary>
  /// Carries the meeting and its links to parent records; plain settable properties, so any of them
  /// may be null when unset.
  /// </summary>
  public class Meeting {

    /// <summary>
    /// The Main Uid of this meeting.
    /// </summary>
    public RecordUid Uid { get; set; }

    /// <summary>
    /// The Parent Uid of this meeting.
    /// </summary>
    public RecordUid ParentUid { get; set; }

    /// <summary>
    /// A list with Uids of additional parents
    /// </summary>
    public IEnumerable<RecordUid> ParentLinks { get; set; } 
  
    /// <summary>
    /// A collection of participants that are invited to this meeting.
    /// </summary>
    public IList<MeetingParticipant> Participants { get; set; }

  }

  /// <summary>
  /// Shared by meeting participants and participant actions so both describe a participant the same
  /// way.
  /// </summary>
  public abstract class ParticipantBase {
    
    /// <summary>
    /// The Uid of the participant
    /// </summary>
    public RecordUid LinkUid { get; set; }

    /// <summary>
    /// Held beside LinkUid, which its own comment calls the participant's Uid; the two are kept as
    /// separate values.
    /// </summary>
    public RecordUid Uid { get; set; }

    /// <summary>
    /// The rep's id of the participant.
    /// </summary>
    public int RepId { get; set; }

    /// <summary>
    /// The participation state of this participant.
    /// </summary>
    public Catalogs.ParticipationState Status { get; set; }

    /// <summary>
    /// Type definition of current participant, contact or person
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "The Name Type is perfect in this situation")]
    public Catalogs.ParticipationType Type { get; set; }

  }

  /// <summary>
  /// Adds display text only; the participant's identity and state come from the base class.
  /// </summary>
  public class MeetingParticipant : ParticipantBase {

  /// <summary>
  /// Returns the image text for this participant.
  /// </summary>
  public string Image { get; set; }

  /// <summary>
  /// Returns the caption text for this participant.
  /// </summary>
  public string Caption { get; set; }

  }

  /// <summary>
  /// Pairs a participant with the action to take on it when a meeting is updated.
  /// </summary>
  public class ParticipantActions : ParticipantBase
  {
    public ParticipantAction Action { get; set; }
  }

  /// <summary>
  /// Update payload for an existing meeting; OperationScope chooses how far a change to a recurring
  /// meeting reaches.
  /// </summary>
  public class UpdateMeeting {
    
    /// <summary>
    /// Uid of the meeting
    /// </summary>
    public RecordUid Uid { get; set; }

    public IList<ParticipantActions> Participants { get; set; }

    public InfoAreaServices.RecurringOperationScope OperationScope { get; set; }

  }

}
