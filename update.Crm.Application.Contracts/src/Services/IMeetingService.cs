/*
 * Contract for reading and updating meetings and their participants by record uid. The NotNull and
 * CanBeNull annotations mark which reads must return a value and which may return null.
 */
using System.Collections.Generic;

using update.Crm.Contracts.Meetings;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
    public interface IMeetingService
    {
        [NotNull]
        Meeting ReadMeeting(RecordUid uid);
        
        IList<RecordUid> UpdateMeeting([NotNull] UpdateMeeting meeting);

        [CanBeNull]
        MeetingParticipant ReadParticipant(RecordUid uid);

        /// <summary>
        /// Finds a participant by meeting uid and repId instead of by the participant's own uid.
        /// </summary>
        [CanBeNull]
        MeetingParticipant ReadParticipant(RecordUid meetingUid, int repId);

        [NotNull]
        IEnumerable<MeetingParticipant> ReadParticipants(IEnumerable<RecordUid> uids);

        [CanBeNull]
        TodoStates GetParticipationState(RecordUid uid, int repId = -1);
    }
}
