/*
 * Delete command for the record at RecordId; Flags is a plain int, and Execute is annotated never
 * to return null.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IDeleteCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        int Flags { get; set; }

        [NotNull]
        DeleteResult Execute(); 
    }
}
