/*
 * Linked read command for the record at RecordId; Links and Results are both dictionaries keyed by
 * alias.
 */
using update.Crm.Contracts.Collections;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadLinkedCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        IReadLinkedDictionary Links { get; set; }
        IBusinessObjectByAliasDictionary Results { get; set; }
    }
}
