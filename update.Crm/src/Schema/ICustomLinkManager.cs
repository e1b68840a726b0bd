/*
 * Internal registry where custom link schemas are registered and fetched by name.
 */
namespace update.Crm.Schema {
    internal interface ICustomLinkManager {
        void RegisterCustomLink(CustomLinkSchema customLink);
        CustomLinkSchema GetCustomLink(string linkName);
    }
}
