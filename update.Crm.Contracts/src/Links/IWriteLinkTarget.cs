/*
 * Pairs a business object with a list of LinkRecordReference entries; both properties are
 * read-only.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Links
{
    public interface IWriteLinkTarget
    {
        IBusinessObject BusinessObject { get; }
        IList<LinkRecordReference> Links { get; }
    }
}
