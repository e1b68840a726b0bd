/*
 * Internal registry where custom fields are registered and fetched by integer id.
 */
namespace update.Crm.Schema {
    internal interface ICustomFieldManager {
        void RegisterCustomField(ICustomField customField);
        ICustomField GetCustomField(int customFieldId);
    }
}
