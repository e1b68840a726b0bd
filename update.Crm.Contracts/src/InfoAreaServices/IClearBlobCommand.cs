/*
 * Info area command for a record's blob; its only input of its own is RecordId.
 */
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IClearBlobCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
    }
}
