/*
 * Loads info areas for one configuration and vertical from portal_infoareas, letting a
 * vertical-specific row take the place of the shared row stored with verticalid 0, and deletes
 * single rows by table, configuration and vertical.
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
    [Export(typeof(IFindDao<InfoArea>), Scope = "$transient")]
    internal class InfoAreaDao : SimpleDaoBase<InfoArea>
    {
        public override IEnumerable<InfoArea> Find(IConfigAndVerticalId configAndVertical)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            const string infoareasSql = "SELECT tableid, singulartextgroupid, singulartextid, pluraltextgroupid, pluraltextid " +
                                        "FROM portal_infoareas " +
                                        "WHERE configid = ? AND (portal_infoareas.verticalid = ? OR portal_infoareas.verticalid = 0) " +
                                        "ORDER BY portal_infoareas.tableid, portal_infoareas.verticalid DESC, configid DESC";
            var parameters = new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId };

            // The predicate is true only when tableid, the first column, differs from the previous
            // row's, so it marks the first row of each table. With the DESC ordering, for vertical
            // 5 a table with rows for verticalid 5 and 0 yields the verticalid 5 row first.
            EntityDataTools.Read<InfoArea>(Connection.ExecuteQuery(infoareasSql, parameters), writer, (row, previousRow) => previousRow == null || !Equals(previousRow[0], row[0]));
            return writer.GetRootCollectionOrEmpty<InfoArea>();
        }

        public void Delete(int id, int configId, int verticalId)
        {
            Permission.DemandDeleteAccess(typeof(InfoArea));

            const string sql = "DELETE FROM portal_infoareas WHERE tableid = ? AND configid = ? AND verticalid = ?";
            // Parameters go through DbParameters.Create in the same order as the tableid,
            // configid, verticalid placeholders.
            DbParameter[] parameters = DbParameters.Create(id, configId, verticalId);
            Connection.ExecuteStatement(sql, parameters);
        }
    }
}
