using System.Collections.Generic;
using System.Data;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<PdaTable>), Scope = "$transient")] 
    internal class PdaTableDao : SimpleDaoBase<PdaTable>
    {
        public override IEnumerable<PdaTable> Find(IConfigAndVerticalId configAndVertical)
        {
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// The Oracle branch uses the (+) outer-join syntax and the other branch uses ANSI LEFT
			// OUTER JOIN. Both keep a settings row that has no dependent rows. Edit the two SQL
			// texts together so that the columns and their order stay the same.
			DataTable table = Database.IsOracle
				? Connection.ExecuteQuery(
					@"SELECT portal_table_pda.tablesettingsid, portal_table_pda.tableid, recordcount, filter, linkflags, flags, portal_table_pda_dep.tableid As DepTableId, filtername, portal_table_pda_dep.queryname, portal_table_pda_dep.maxresults, configid FROM portal_table_pda, portal_table_pda_dep WHERE portal_table_pda.tablesettingsid = portal_table_pda_dep.tablesettingsid(+) AND configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY portal_table_pda.tablesettingsid, portal_table_pda_dep.tableid",
					configAndVertical.ConfigId,
					configAndVertical.VerticalId) 
				: Connection.ExecuteQuery(
					@"SELECT portal_table_pda.tablesettingsid, portal_table_pda.tableid, recordcount, filter, linkflags, flags, portal_table_pda_dep.tableid As DepTableId, filtername, portal_table_pda_dep.queryname, portal_table_pda_dep.maxresults, configid FROM portal_table_pda LEFT OUTER JOIN portal_table_pda_dep ON portal_table_pda.tablesettingsid = portal_table_pda_dep.tablesettingsid WHERE configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY portal_table_pda.tablesettingsid, portal_table_pda_dep.tableid",
					configAndVertical.ConfigId,
					configAndVertical.VerticalId);

	        // Rows arrive sorted by tablesettingsid, and column 0 is the key. Consecutive rows
	        // with the same key become one PdaTable, and each row also adds a PdaDependentTable
	        // child.
	        EntityDataTools.Read(table, writer,
				new EntityReaderInfo<PdaTable> { KeyColumn = 0 },
				new EntityReaderInfo<PdaDependentTable>());
			
			// Returns an empty collection when no rows match.
			return writer.GetRootCollectionOrEmpty<PdaTable>();
		}
    }
}
