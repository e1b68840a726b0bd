/*
 * Reads, creates, copies, updates and deletes chart-type rows in portal_stat_charttype, grouped by
 * configuration. Every read goes through FindWhere, which adds a caller-supplied condition to a
 * fixed SELECT, sorts by displayorder and maps the rows into AnalysisChartType entities. Each
 * write method checks permissions before it touches the database. Delete reads the row first so
 * the permission check has an entity to inspect.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using AnalysisChartType = update.Configuration.Entities.AnalysisChartType;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<AnalysisChartType>), Scope = "$transient")]
	internal class AnalysisChartTypeDao : SimpleDaoBase<AnalysisChartType>
	{
		public override IEnumerable<AnalysisChartType> Find(IConfigAndVerticalId configAndVertical)
		{
			return FindWhere("configid = ?",
							 configAndVertical.ConfigId);
		}

		public AnalysisChartType ReadById(int id)
		{
			return FindWhere("statcharttypeid = ?", id).FirstOrDefault();
		}

		public void Create(string name, string chartSystem, int configId)
		{
			Permission.DemandCreateAccess(typeof(AnalysisChartType));
			Permission.DemandCreateAccess(configId);

			Connection.ExecuteIdentityInsert
			(
				"portal_stat_charttype", "statcharttypeid", 
				"name, displaytype, configid", "VALUES (", "?,?,?)", 
				name, chartSystem, configId
			);
		}

		public void Copy(int configId, int sourceId)
		{
			Permission.DemandCreateAccess(typeof(AnalysisChartType));
			Permission.DemandCreateAccess(configId);

			// Skip the copy when the target configuration already holds a chart type with the same
			// name as the source row, so copying the same source twice adds no duplicate name.
			if(!Connection.ExecuteQuery
			   (
					"SELECT statcharttypeid FROM PORTAL_STAT_CHARTTYPE cur WHERE configid = ? AND EXISTS (SELECT * FROM PORTAL_STAT_CHARTTYPE WHERE name = cur.name AND statcharttypeid = ?)",
					configId, sourceId
			   ).IsEmpty())
			{
				return;
			}

			// The new row is selected from the source row, with only configid replaced by the
			// target configId. If sourceId matches no row, nothing is inserted.
			Connection.ExecuteIdentityInsert
			(
				"portal_stat_charttype", "statcharttypeid", "name, displaytype, displaytypeparameter, textgroupid, textid, flags, displayorder, charttypeoptions, configid",
				"SELECT ", "name, displaytype, displaytypeparameter, textgroupid, textid, flags, displayorder, charttypeoptions, ? FROM portal_stat_charttype WHERE statcharttypeid = ?",
				configId, sourceId
			);
		}
		public void Delete(int id)
		{
			var entity = ReadById(id);

			// An id with no matching row is ignored, with no permission check and no error.
			if(entity!=null)
			{
				Permission.DemandDeleteAccess(entity);

				Connection.ExecuteStatement("DELETE FROM portal_stat_charttype WHERE statcharttypeid = ?", id);
			}
		}

		public void Update(AnalysisChartType entity)
		{
			Permission.DemandUpdateAccess(entity);

			// Name and configid stay unchanged. Only the display settings and text references are
			// written.
			Connection.ExecuteStatement
			(
				"UPDATE portal_stat_charttype SET displaytype = ?, displaytypeparameter = ?, displayorder = ?, flags = ?, charttypeoptions = ?, textgroupid = ?, textid = ? WHERE statcharttypeid = ?",
				entity.DisplayType, entity.DisplayTypeParameter, entity.DisplayOrder, entity.Flags, entity.Options, Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId), entity.Id
			);
		}

		private IEnumerable<AnalysisChartType> FindWhere(string where, params object[] parameters)
		{
			// The where text is spliced into the SQL as it stands, so callers pass values as
			// parameters in the same order as the ? placeholders.
			var reader = Connection.ExecuteQuery
			(
				@"SELECT statcharttypeid, name, displaytype, displaytypeparameter, flags, displayorder, textgroupid, textid, charttypeoptions
FROM portal_stat_charttype
WHERE " + @where + @"
ORDER BY displayorder",
				parameters
			);

			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read<AnalysisChartType>(reader, entityWriter);

			return entityWriter.GetRootCollectionOrEmpty<AnalysisChartType>();
		}
	}
}
