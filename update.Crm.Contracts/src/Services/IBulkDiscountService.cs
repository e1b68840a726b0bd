/*
 * Returns the bulk discount information for a given business object.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
    public interface IBulkDiscountService
    {
        BulkDiscountInfos GetBulkDiscounts(IBusinessObject bo);
    }
}
