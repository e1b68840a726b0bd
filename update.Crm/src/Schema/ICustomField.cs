/*
 * Custom field contract: a static schema, or one built from a service locator.
 */
namespace update.Crm.Schema {
    using update.Crm.Contracts.Schema;
    using update.Lib.Contracts.Services;
    public interface ICustomField {
        IFieldSchema StaticFieldSchema { get; }
        IFieldSchema CreateDynamicFieldSchema(IServiceLocator services);
    }
}
