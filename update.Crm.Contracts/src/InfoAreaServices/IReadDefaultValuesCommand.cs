/*
 * Default values command: the inputs are RecordId, DefaultValueName, Links and
 * CatalogValueEncoding, and Execute returns an array of the Core FieldAndValue type. That type is
 * aliased so the name is unambiguous.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

    public interface IReadDefaultValuesCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        string DefaultValueName { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        CatalogValueEncoding CatalogValueEncoding { get; set; }

        FieldAndValue[] Execute();
    }
}
