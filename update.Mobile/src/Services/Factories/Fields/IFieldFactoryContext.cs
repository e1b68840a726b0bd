/*
 * Supplies field factories with a service locator and a field descriptor lookup by alias and id.
 */
using update.Lib.Contracts.Services;
using update.Mobile.Models;

namespace update.Mobile.Services.Factories.Fields
{
    public interface IFieldFactoryContext
    {
        IServiceLocator Services { get; }

        FieldDescriptor GetFieldOrDefault(string alias, int fieldId);
    }
}
