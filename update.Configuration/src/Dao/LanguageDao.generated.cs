/*
 * Reads and writes rows of portal_language through the inherited Connection. Query results are
 * mapped into Language entities by a fresh entity writer, whose root collection is returned. Every
 * change method first demands the matching permission for Language. Create keeps names unique and
 * assigns the next id itself. Delete removes the language's texts and login-language links inside
 * one transaction before removing the row itself.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using ErrorUids = update.Configuration.Contracts.ErrorUids;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<Language>), Scope = "$transient")]
    internal class LanguageDao : GlobalDaoBase<Language>
    {
        /// <summary>
        /// Returns only languages flagged for export (any nonzero export2file), ordered by mmlangid
        /// rather than by id; no rows give an empty collection, not null.
        /// </summary>
        public override IEnumerable<Language> Find()
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            const string sql = "SELECT * FROM portal_language WHERE export2file <> 0 ORDER BY mmlangid";
            var results = Connection.ExecuteQuery(sql);
            EntityDataTools.Read<Language>(results, writer);

            return writer.GetRootCollectionOrEmpty<Language>();
        }

        /// <summary>
        /// Unlike Find, applies no export filter and orders by langid.
        /// </summary>
        public IEnumerable<Language> FindAll()
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            const string sql = "SELECT * FROM portal_language ORDER BY langid";
            var results = Connection.ExecuteQuery(sql);
            EntityDataTools.Read<Language>(results, writer);

            return writer.GetRootCollectionOrEmpty<Language>();
        }

        public Language ReadById(int langId)
        {
            const string sql = "SELECT * FROM portal_language WHERE langid = ?";
            var results = Connection.ExecuteQuery(sql, langId);

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read<Language>(results, writer);

            // Returns the first mapped entity, or null when no row has this langid.
            return writer.GetRootCollectionOrEmpty<Language>().FirstOrDefault();
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public Language ReadMaintenanceLanguage()
        {
            return null;
        }

        public Language ReadByName(string name)
        {
            const string sql = "SELECT * FROM portal_language WHERE name = ?";
            var results = Connection.ExecuteQuery(sql, name);

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read<Language>(results, writer);

            return writer.GetRootCollectionOrEmpty<Language>().FirstOrDefault();
        }

        public void Create(Language entity)
        {
            Permission.DemandCreateAccess(typeof(Language));

            // Rejects the new language before an id is assigned when any row already has the same
            // name.
            const string selectSql = "SELECT COUNT(*) FROM portal_language WHERE name = ?";
            var duplicateCount = (int) Connection.ExecuteQueryScalar(selectSql, entity.Name);
            if (duplicateCount > 0)
            {
                throw new ConfigurationException(ErrorUids.Default.DuplicateLanguageName, "A language with this name already exists.");
            }

            const string maxSql = "select max(PORTAL_LANGUAGE.langid) as langid from PORTAL_Language";
            // The new id is one above the current maximum: with ids up to 7 the new language gets
            // 8, and on an empty table max yields null, so the first language gets 1. The id is
            // written back onto the entity.
            var maxLangId = Connection.ExecuteQueryScalar(maxSql) as int?;
            entity.Id = (maxLangId ?? 0) + 1;

            const string insertSql = "INSERT INTO PORTAL_LANGUAGE(langid, name, export2file, mmlangid, mmsublanguage, parentname) VALUES (?,?,?,?,?,?)";
            Connection.ExecuteStatement(insertSql, entity.Id, entity.Name, entity.ExportToFile, entity.CrmLanguageId, entity.CrmLanguageNo, entity.ParentName);
        }

        public void Delete(int id, UnitHistoryInfo historyInfo = null)
        {
            Permission.DemandDeleteAccess(typeof(Language));

            // Texts and login-language links go first, before the language row they belong to, all
            // within one transaction.
            using (var transaction = Connection.BeginTransaction())
            {
                // Read before deleting so the history entry can still record the entity; for an
                // unknown id it is null, but then no row is affected and no history is added.
                var entity = ReadById(id);

                var textDao = DaoTools.CreateDao<TextGroupDao>(Connection);
                textDao.DeleteLanguageTexts(id);

                var loginLanguageDao = new LoginLanguageDao { Connection = Connection };
                loginLanguageDao.Delete(id);

                const string sql = "DELETE FROM PORTAL_LANGUAGE WHERE langid = ?";
                var affected = Connection.ExecuteStatement(sql, id);
                if (affected > 0)
                {
                    UnitHistory.AddDelete(Connection, entity, historyInfo);
                }

                transaction.Commit();
            }
        }

        public void Update(Language entity)
        {
            Permission.DemandUpdateAccess(typeof(Language));

            // Name is not among the updated columns, so it keeps the value Create checked for
            // duplicates.
            const string sql = "UPDATE portal_language SET mmlangid = ?, mmsublanguage = ?, parentname = ?, export2file = ? WHERE langid = ?";
            Connection.ExecuteStatement(sql, entity.CrmLanguageId, entity.CrmLanguageNo, entity.ParentName, entity.ExportToFile, entity.Id);
        }

        public void UpdateExportFlag(int id, bool exportToFile)
        {
            Permission.DemandUpdateAccess(typeof(Language));

            const string sql = "UPDATE portal_language SET export2file = ? WHERE langid = ?";
            // Stored as 1 or 0, which Find's export2file <> 0 filter then treats as exported or
            // not.
            Connection.ExecuteStatement(sql, (exportToFile ? 1 : 0), id);
        }

        public static string ToLanguageName(IDatabaseConnection connection, int langId)
        {
            // A short-lived DAO on the given connection lets a static caller resolve a name; an
            // unknown id gives a placeholder such as "#5" instead of null.
            var dao = new LanguageDao { Connection = connection };

            var language = dao.ReadById(langId);
            return language != null
                       ? language.Name
                       : "#" + langId;
        }
    }
}
