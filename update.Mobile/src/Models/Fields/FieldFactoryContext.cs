/*
 * Context handed to field factories, giving them the service locator that was passed in at
 * construction.
 */
namespace update.Mobile.Models.Fields
{
    using update.Lib.Contracts.Services;
    using update.Mobile.Services.Factories.Fields;

    public class FieldFactoryContext : IFieldFactoryContext
    {
        public IServiceLocator Services { get; set; }

        public FieldDescriptor GetFieldOrDefault(string alias, int fieldId)
        {
            return null;
        }

        public FieldFactoryContext(IServiceLocator services)
        {
            Services = services;
        }
    }
}
