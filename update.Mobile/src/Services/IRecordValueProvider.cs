/*
 * Tries to read a named value of a business object as a string.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Mobile.Services
{
    public interface IRecordValueProvider
    {
        bool TryGetValue(IBusinessObject businessObject, string valueName, out string value);
    }
}
