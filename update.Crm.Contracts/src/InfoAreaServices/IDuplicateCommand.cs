/*
 * Duplicate command for the record at RecordId. IgnoreFields, IgnoreLinkMode and IgnoreCustomLinks
 * state what the copy leaves out, and Execute returns a RecordUid.
 */
using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IDuplicateCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        RecordUid DuplicateRecordUid { get; }

        IEnumerable<string> IgnoreFields { get; set; }
        DuplicateIgnoreLinkMode IgnoreLinkMode { get; set; }
        DuplicateIgnoreCustomLink[] IgnoreCustomLinks { get; set; }

        RecordUid Execute();
    }
}
