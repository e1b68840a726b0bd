/*
 * Names an info area's interval fields and reads start and end times from a business object.
 */
using System;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IDateTimeIntervalInfoArea
    {
        DateTimeIntervalFieldIds FieldIds { get; }
        DateTime GetStart(IBusinessObject bo);
        DateTime GetEnd(IBusinessObject bo);
    }
}
