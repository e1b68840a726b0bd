/*
 * Copy command: set RecordId, Options and DestinationInfoAreaId, then Execute returns a RecordUid;
 * CopiedRecordUid is read-only.
 */
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface ICopyCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        CopyRecordOptions Options { get; set; }
        string DestinationInfoAreaId { get; set; }
        RecordUid CopiedRecordUid { get; }
        RecordUid Execute();
    }
}
