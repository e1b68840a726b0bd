/*
 * Declares data access for a database schema update for one vertical. Setup comes through
 * Initialize, then tables, relations and fields are inserted using InfoAreaSchema, LinkSchema and
 * FieldSchema. Commit, Rollback, Cleanup, UpgradeDatabase and LogUpgrade follow the same shape as
 * the CRM process update contract.
 */
using update.Configuration.Contracts.Maintenance;

namespace update.Configuration.Services.Maintenance.DatabaseSchemaUpdate {
public interface IDatabaseSchemaUpdateDao {
	void Initialize(int verticalId);
    void Commit();
    void Rollback();
    void Cleanup();
    void UpgradeDatabase();

	void InsertTable(string infoAreaId, int tableVerticalId, InfoAreaSchema infoArea);
	void InsertRelation(LinkSchema relation, InfoAreaSchema targetInfoArea, InfoAreaSchema infoArea);
	/// <summary>
	/// Takes the field's own id, a parent catalog field id and a vertical id along with its schema.
	/// </summary>
	void InsertField(int fieldId, FieldSchema field, InfoAreaSchema infoArea, int parentCatalogFieldId, int fieldVerticalId);

    void LogUpgrade(string information);
}
}
