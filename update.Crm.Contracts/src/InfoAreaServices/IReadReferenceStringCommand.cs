/*
 * Execute returns a string for the record at RecordId; RecordReference is a read-only string.
 */
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadReferenceStringCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        string RecordReference { get; }

        string Execute();
    }
}
