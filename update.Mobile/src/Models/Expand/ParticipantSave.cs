/*
 * ParticipantSave holds one participant to store, with its rep id, record uid, acceptance and
 * requirement values. ParticipantsSave groups such entries as a typed child save model with a
 * field group.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class ParticipantSave
    {
        public int? RepId { get; set; }
        public RecordUid Uid { get; set; }
        public CatalogValueUid Acceptance { get; set; }
        public CatalogValueUid Requirement { get; set; }
    }

    public class ParticipantsSave : ISaveModel
    {
        public string Type { get; set; }
        public string FieldGroupName { get; set; }
        public IList<ParticipantSave> Items { get; set; }
    }
}
