/*
 * Command that checks conditional rights for one record. Callers set the record id, the output
 * fields and field values to check, the links and the options, and Execute returns a list of
 * ConditionalRight. FieldAndValue is aliased to the Core type so the name is unambiguous.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

    public interface ICheckConditionalRightsCommand : IInfoAreaCommand
    {
        IOutputFieldsCollection FieldsToCheck { get; set; }
        FieldAndValue[] ValuesToCheck { get; set; }
        RecordId RecordId { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        CheckConditionalRightsOptions Options { get; set; }
        IList<ConditionalRight> Execute();
    }
}
