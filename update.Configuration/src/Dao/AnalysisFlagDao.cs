/*
 * Loads every analysis flag from portal_stat_flags, with no parameters. Find reads mask, name,
 * display order, field types and func, lets EntityDataTools fill an entity writer from the result
 * and returns its root collection of AnalysisFlag. The DAO is exported as an IFindDao with
 * transient scope.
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
    using AnalysisFlag = update.Configuration.Entities.AnalysisFlag;

    [Export(typeof(IFindDao<AnalysisFlag>), Scope = "$transient")]
    internal class AnalysisFlagDao : GlobalDaoBase<AnalysisFlag> {
        public override IEnumerable<AnalysisFlag> Find() {
            const string query = "SELECT mask, name, displayorder, fieldtypes, func" +
                                 " FROM portal_stat_flags ORDER BY mask";

            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read<AnalysisFlag>(Connection.ExecuteQuery(query), entityWriter);

            // Flags come back in ascending mask order, as the query sorts them.
            return entityWriter.GetRootCollectionOrEmpty<AnalysisFlag>();
        }
    }
}
