/*
 * Finds business objects related to a given object, or reads one related object by record id; both
 * calls take FindRelatedOptions.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IRelatedBusinessObjectInfoArea
    {
        ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options);
        IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options);
    }
}
