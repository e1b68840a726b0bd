/*
 * Callbacks for an info area's field schemata: Pre and Post pairs for adding one field schema and
 * for creating them all; Pre hooks return bool.
 */
namespace update.Crm.Schema {
    using update.Crm.Contracts.Schema;
    public interface ISchemaCallbackHandler {
        bool OnPreAddFieldSchema(IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema);
        void OnPostAddFieldSchema(IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema);
        bool OnPreCreateFieldSchemata(IInfoAreaSchema infoAreaSchema);
        void OnPostCreateFieldSchemata(IInfoAreaSchema infoAreaSchema);
    }
}
