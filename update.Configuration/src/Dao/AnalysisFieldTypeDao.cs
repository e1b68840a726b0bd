/*
 * Loads every analysis field type from portal_stat_fieldtypes, with no parameters. Find runs one
 * fixed query, has EntityDataTools fill an entity writer from the result and returns that writer's
 * root collection of AnalysisFieldType. The DAO is exported as an IFindDao with transient scope.
 */
namespace update.Configuration.Dao {
    using update.Configuration.Entities;
    using System.Collections.Generic;
    using update.Configuration.Dao.Contracts;
    using update.Lib.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Contracts;
    using update.Configuration.Security;
    using update.Lib;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Lib;
    using AnalysisFieldType = update.Configuration.Entities.AnalysisFieldType;

    [Export(typeof(IFindDao<AnalysisFieldType>), Scope = "$transient")]
    internal class AnalysisFieldTypeDao : GlobalDaoBase<AnalysisFieldType> {
        public override IEnumerable<AnalysisFieldType> Find() {
            const string query = "SELECT fieldtypemask, fieldtypename, fieldtypeshort" +
                " FROM portal_stat_fieldtypes ORDER BY fieldtypemask";

            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read<AnalysisFieldType>(Connection.ExecuteQuery(query), entityWriter);

            // The collection keeps the query's fieldtypemask order, and the call's name says it
            // yields an empty collection rather than null when the table has no rows.
            return entityWriter.GetRootCollectionOrEmpty<AnalysisFieldType>();
        }
    }
}
