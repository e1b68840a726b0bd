/*
 * Builds and saves meeting participant models, for both rep participants and participants from
 * linked records. The creation methods return view or editor models. The save-side methods take a
 * ParticipantsSave together with either a parent record uid or a business object.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Mobile.Extensions;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Meetings;

namespace update.Mobile.Services
{
    public interface IMeetingsService
    {
        MeetingParticipantView CreateParticipantView(CreateParticipantOptions options);
        IEnumerable<MeetingParticipantView> CreateRepParticipants(RecordUid uid, string participantIds, int mandatoryRepId);
        IEnumerable<MeetingParticipantView> CreateLinkParticipants(RecordUid uid, string fieldGroupName);
        EditParticipant CreateParticipantEditor(EditParticipantOptions options);
        void SaveLinkParticipants(RecordUid parentUid, ParticipantsSave participants);
        void PrepareRepParticipants(IBusinessObject businessObject, ParticipantsSave participants);
        void UpdateRepParticipants(RecordUid parentUid, ParticipantsSave participants);
    }
}
