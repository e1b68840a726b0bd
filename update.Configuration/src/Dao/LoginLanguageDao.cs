/*
 * Manages login languages by joining the shared portal_language definitions with the
 * per-configuration portal_language_info rows. Find and Copy both resolve a set of configuration
 * ids with the same NOT EXISTS rule, which keeps for each langid only the row from the highest
 * configid in the set. Create, Update, Copy and both Delete overloads write only
 * portal_language_info, each after a Permission demand.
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
    [Export(typeof(IFindDao<LoginLanguage>), Scope = "$transient")]
    internal class LoginLanguageDao : SimpleDaoBase<LoginLanguage>
    {
        public override IEnumerable<LoginLanguage> Find(IConfigAndVerticalId configAndVertical)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            // The IN list is built from this one configuration, so only its own language info rows
            // can match.
            string appliedConfigurationIds = Sql.InClause(new[] { configAndVertical.ConfigId });
            // The subquery drops a row when the set holds another row for the same langid with a
            // larger configid. For example, if configs 1 and 7 both hold langid 3, only the config
            // 7 row remains. Results are sorted by DisplayOrder, then langid.
            const string sqlTemplate = "SELECT configid, l.langid, export2file, mmlangid, ImageFilename, DisplayOrder, ActiveImageFilename, " +
                                       "Description, Name, mmsublanguage FROM portal_language, portal_language_info l " +
                                       "WHERE portal_language.langid = l.langid AND l.configid IN {0} AND " +
                                       "NOT EXISTS (SELECT * FROM PORTAL_LANGUAGE_INFO child WHERE child.configid IN {0} AND child.langid = l.langid AND child.configid > l.configid) " +
                                       "ORDER BY DisplayOrder, portal_language.langid";
            string sql = string.Format(sqlTemplate, appliedConfigurationIds);
            // InClause writes the ids into the SQL text, so the query runs without bound
            // parameters.
            EntityDataTools.Read<LoginLanguage>(Connection.ExecuteQuery(sql), writer);
            return writer.GetRootCollectionOrEmpty<LoginLanguage>();
        }

        public void Create(LoginLanguage entity)
        {
            Permission.DemandCreateAccess(entity);

            const string sql = "INSERT INTO PORTAL_LANGUAGE_INFO (langid, imagefilename, description, displayorder, activeimagefilename, configid) VALUES (?,?,?,?,?,?)";
            object[] parameters = new object[] { entity.Id, entity.ImageFileName, entity.Description, entity.DisplayOrder, entity.ActiveImageFilename, entity.ConfigId };
            Connection.ExecuteStatement(sql, parameters);
        }

        public void Copy(int configId, int langId, IConfigIdHierarchy hierarchy)
        {
            Permission.DemandCopyAccess(typeof(LoginLanguage));
            // Create rights are demanded on the target configuration, not on the configurations
            // being copied from.
            Permission.DemandCreateAccess(configId);

            string appliedConfigurationIds = Sql.InClause(hierarchy);
            // The copied row keeps the source's column values but takes the target configuration
            // id from the first placeholder. With hierarchy 1 and 7 both holding langid 3, the
            // config 7 row is the one copied.
            const string sqlTemplate = "INSERT INTO portal_language_info (langid, " +
                                                                                "imagefilename, " +
                                                                                "description, " +
                                                                                "displayorder, " +
                                                                                "activeimagefilename, " +
                                                                                "configid) " +
                                       "SELECT langid, " +
                                              "imagefilename, " +
                                              "description, " +
                                              "displayorder, " +
                                              "activeimagefilename, ? " +
                                       "FROM portal_language_info r " +
                                       "WHERE langid = ? AND langid = r.langid AND r.configid IN {0} AND " +
                                       "NOT EXISTS (SELECT * FROM PORTAL_LANGUAGE_INFO d WHERE d.langid = r.langid AND d.configid IN {0} AND d.configid > r.configid)";
            string sql = string.Format(sqlTemplate, appliedConfigurationIds);
            // The order follows the placeholders: configId fills the selected configid value,
            // which comes before the langid filter in the WHERE clause.
            object[] parameters = { configId, langId };
            Connection.ExecuteStatement(sql, parameters);
        }

        public void Delete(int langId)
        {
            // Only a type-level demand is made, and this statement removes the language from every
            // configuration.
            Permission.DemandDeleteAccess(typeof(LoginLanguage));

            const string sql = "DELETE FROM PORTAL_LANGUAGE_INFO WHERE langid = ?";
            object[] parameters = new object[] { langId };
            Connection.ExecuteStatement(sql, parameters);
        }

        public void Delete(int langId, int configId)
        {
            Permission.DemandDeleteAccess(typeof(LoginLanguage));
            Permission.DemandDeleteAccess(configId);

            const string sql = "DELETE FROM portal_language_info WHERE configid = ? AND langid = ?";
            // The signature takes langId first, but the array follows the statement's configid,
            // langid order.
            object[] parameters = new object[] { configId, langId };
            Connection.ExecuteStatement(sql, parameters);
        }

        public void Update(LoginLanguage entity)
        {
            Permission.DemandUpdateAccess(entity);

            const string sql = "UPDATE portal_language_info Set imagefilename = ?, " +
                                                                "description = ?, " +
                                                                "displayorder = ?, " +
                                                                "activeimagefilename = ? " +
                               "WHERE langid = ? AND configid = ?";
            // Only the four display columns change; langid and configid identify the row and are
            // bound last.
            object[] parameters = new object[] { entity.ImageFileName, entity.Description, entity.DisplayOrder, entity.ActiveImageFilename, entity.Id, entity.ConfigId };
            Connection.ExecuteStatement(sql, parameters);
        }
    }
}
