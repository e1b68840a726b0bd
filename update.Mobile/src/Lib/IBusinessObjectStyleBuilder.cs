/*
 * Builds a style string for a given business object.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Mobile.Lib
{
    public interface IBusinessObjectStyleBuilder
    {
        string Execute(IBusinessObject bo);
    }
}
