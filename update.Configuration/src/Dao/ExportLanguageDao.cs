/*
 * Reads and writes the per-configuration language rows of portal_config_language for
 * ExportLanguage entities. Find returns one configuration's rows ordered by langid. Create, Update
 * and Delete each run one parameterized statement keyed by the configid and langid pair, after a
 * Permission demand.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<ExportLanguage>), Scope = "$transient")]
    internal class ExportLanguageDao : SimpleDaoBase<ExportLanguage>
    {
        public override IEnumerable<ExportLanguage> Find(IConfigAndVerticalId configAndVertical)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            const string sql = "SELECT langid, exportable FROM portal_config_language WHERE configid = ? ORDER BY langid";
            // Only ConfigId is bound, so the vertical carried by the argument plays no part in
            // this lookup.
            var parameters = new object[] { configAndVertical.ConfigId };
            EntityDataTools.Read<ExportLanguage>(Connection.ExecuteQuery(sql, parameters), writer);
            return writer.GetRootCollectionOrEmpty<ExportLanguage>();
        }

        public void Create(ExportLanguage entity)
        {
            Permission.DemandCreateAccess(entity);

            const string sql = "INSERT INTO portal_config_language (configid, langid, editable, exportable, visible) VALUES (?,?,?,?,?)";
            object[] parameters = new object[] { entity.ConfigId, entity.Id, entity.Editable, entity.Exportable, entity.Visible };
            Connection.ExecuteStatement(sql, parameters); 
        }

        public void Delete(int configId, int id)
        {
            // Two demands run before the delete, one for the entity type and one for the
            // configuration the row belongs to.
            Permission.DemandDeleteAccess(typeof(ExportLanguage));
            Permission.DemandDeleteAccess(configId);

            const string sql = "DELETE FROM portal_config_language WHERE configid = ? AND langid = ?";
            object[] parameters = new object[] { configId, id };
            Connection.ExecuteStatement(sql, parameters); 
        }

        public void Update(ExportLanguage entity)
        {
            Permission.DemandUpdateAccess(entity);

            const string sql = "UPDATE portal_config_language SET exportable = ?, editable = ?, visible = ? WHERE configid = ? AND langid = ?";
            // Placeholders are positional, so the three SET values come first and the configid and
            // langid key last, matching the statement; swapping them would change which row the
            // WHERE clause matches.
            object[] parameters = new object[] { entity.Exportable, entity.Editable, entity.Visible, entity.ConfigId, entity.Id };
            Connection.ExecuteStatement(sql, parameters); 
        }
    }
}
