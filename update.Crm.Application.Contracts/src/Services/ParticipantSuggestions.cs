/*
 * Wraps a list of participant suggestions, each holding just a record Uid.
 */
using System.Collections.Generic;
namespace update.Crm.Contracts.Services
{
    public class ParticipantSuggestions
    {
        public IList<ParticipantSuggestion> Suggestions { get; set; }
    }

    public class ParticipantSuggestion
    {
        public RecordUid Uid { get; set; }
    }
}
