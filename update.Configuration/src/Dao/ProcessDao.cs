/*
 * Reads and writes processes and their items in the portal_proc and portal_proc_item tables. Most
 * reads join each process to its items and sort the rows by OrderBy, so one EntityDataTools.Read
 * pass can build each process together with its items. A DBNull filter on proc_item_id drops the
 * empty item half of a left join row when a process has no items. Copy, Delete, Update and
 * UpdateOrCreate run inside a transaction and commit only after the data is written and a
 * UnitHistory entry is added. Updates delete all of a process's items and insert them again from
 * the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using update.Configuration.Entities;
using update.Configuration.Dao.Contracts;
using update.Configuration.Contracts;
using update.Configuration.Data;
using System.Globalization;
using update.Configuration.Lib;
using update.Configuration.Contracts.Services;
using update.Configuration.Security;
using update.Lib.Contracts;
using Process = update.Configuration.Entities.Process;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Process>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<Process>), Scope = "$transient")]
	internal class ProcessDao : SimpleDaoBase<Process>, IReadByNameDao<Process>
	{
		/// <summary>
		/// Rows of one process stay together because they share name, configid and verticalid.
		/// Before Filter runs, the highest configid comes first for each name, and a specific
		/// vertical comes before vertical 0. Items follow in item_type, parent_nr and nr order.
		/// </summary>
		private const string OrderBy = "p.name, p.configid DESC, p.verticalid DESC, pi.item_type, pi.parent_nr, pi.nr, pi.proc_item_id";

		public override IEnumerable<Process> Find(IConfigAndVerticalId configAndVertical)
		{
			// Vertical 0 matches every vertical. With VerticalId 5, rows with verticalid 5 or 0 in
			// the one config are returned.
			return FindWhere("(p.verticalid = ? OR p.verticalid = 0) AND p.configid = ?", configAndVertical.VerticalId, configAndVertical.ConfigId);
		}

		public IEntityCollection<Process> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// The config ids go into the SQL text through the IN clause. Only VerticalId is bound,
			// which matches the single "?".
			string where = "(p.verticalid = ? OR p.verticalid = 0) AND p.configid in " + Sql.InClause(hierarchy);
			return FindWhere(where, hierarchy.VerticalId);
		}

		public IEntityCollection<Process> FindStepUsages(string name, IConfigIdHierarchy hierarchy)
		{
			string inClause = Sql.InClause(hierarchy);
			// Matches the process-level step_name only and reads process rows without items. No
			// vertical condition applies here.
			string select = "SELECT * FROM PORTAL_PROC WHERE step_name = ? AND configid in " + inClause + " ORDER BY name";
			DataTable dataTable = Connection.ExecuteQuery(select, name);
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Process>());
			return writer.GetRootCollectionOrEmpty<Process>().Filter();
		}

		/// <summary>
		/// Returns all Processes that use the Step with the given name in one of their phases
		/// </summary>
		public IEntityCollection<Process> FindStepUsagesInPhases(string name, IConfigIdHierarchy hierarchy)
		{
			// The inner join keeps only processes that have a matching item. Each returned process
			// holds only its matching items, not all of its items. In the format string, {0} is
			// the IN clause, {1} the columns and {2} the ordering.
			string inClause = Sql.InClause(hierarchy);

			// Build read info
			var readInfo = EntityDataTools
				.PrepareRead(new EntityReaderInfo<Process>() { Alias = "p" },
					new EntityReaderInfo<ProcessItem>() { Alias = "pi", AutoAddChildren = false }
				);

			// Get records
			string select = String.Format(CultureInfo.InvariantCulture,
					@"SELECT {1} FROM PORTAL_PROC p JOIN PORTAL_PROC_ITEM pi
ON p.proc_id = pi.proc_id WHERE pi.step_name = ? AND p.configid in {0} ORDER BY {2}",
					inClause, readInfo.SqlOutputColumns(), OrderBy);
			DataTable dataTable = Connection.ExecuteQuery(select, name);
			// Returns null when nothing matches, whereas FindStepUsages returns an empty
			// collection. Callers must handle both results.
			if (dataTable.IsEmpty())
				return null;

			// Exclude NULL process item records
			readInfo[1].Filter = EntityDataTools.DBNullFilter(dataTable.ToColumnIndex("proc_item_id"));

			// Read
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, readInfo);

			// Filter and return
			return writer.GetRootCollectionOrEmpty<Process>().Filter();
		}

		public Process ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			// FirstOrDefault takes the first process after Filter. When no row matches it returns
			// null.
			return FindWhere("(p.verticalid = ? OR p.verticalid = 0) AND p.name = ? AND p.configid = ?", configAndVertical.VerticalId, name, configAndVertical.ConfigId).FirstOrDefault();
		}

		public Process ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			// For one name found in several configs of the hierarchy, the OrderBy puts the highest
			// configid first.
			string where = "(p.verticalid = ? OR p.verticalid = 0) AND p.name = ? AND p.configid in " + Sql.InClause(hierarchy);
			return FindWhere(where, hierarchy.VerticalId, name).FirstOrDefault();
		}

		/// <summary>
		/// A process without items still yields one left join row. Its item columns are null, so
		/// the DBNull filter leaves Items empty. An unknown id gives no rows and a null result.
		/// Unlike FindWhere, the result is not passed through Filter.
		/// </summary>
		public Process ReadById(int entityId)
		{
			// Create record Writer
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Build read info
			var readInfo = EntityDataTools
				.PrepareRead(
					new EntityReaderInfo<Process>() { Alias = "p" },
					new EntityReaderInfo<ProcessItem>() { Alias = "pi", AutoAddChildren = false }
				).TryBuildVerticalFilter("name");

			// Get records
			string select = String.Format(CultureInfo.InvariantCulture,
					@"select {0} from portal_proc p left outer join portal_proc_item pi on p.proc_id = pi.proc_id 
                      where p.proc_id = ? order by {1}",
					readInfo.SqlOutputColumns(), OrderBy);
			DataTable dataTable = Connection.ExecuteQuery(select, entityId);

			// Exclude NULL process item records
			readInfo[1].Filter = EntityDataTools.DBNullFilter(dataTable.ToColumnIndex("proc_item_id"));

			// Read
			EntityDataTools.Read(dataTable, writer, readInfo);

			// Return
			return writer.GetRootCollectionOrEmpty<Process>().FirstOrDefault();
		}

		public ProcessItem ReadItemById(int itemId)
		{
			const string SqlSelect = @"select * from portal_proc_item where proc_item_id = ?";

			DataTable dataTable = Connection.ExecuteQuery(SqlSelect, itemId);

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<ProcessItem>());

			// First throws when no item has this id, whereas ReadById returns null.
			return writer.GetRootCollectionOrEmpty<ProcessItem>().First();
		}

		public Process ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			// Looks for the same name in the hierarchy and excludes the current config. Example:
			// hierarchy configs {1, 3, 7} with ConfigId 7 leaves configs 1 and 3. The descending
			// order picks config 3, preferring the specific vertical over vertical 0.
			string select = "select * from portal_proc where name = ? and configid <> ? and configid in " + Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";
			DataTable dataTable = Connection.ExecuteQuery(select, name, hierarchy.ConfigId, hierarchy.VerticalId);

			// Null is returned when no other config holds a process of that name.
			if (dataTable.IsEmpty())
				return null;

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Process>());

			return writer.GetRootCollectionOrEmpty<Process>().First();
		}

		public Process Create(Process entity)
		{
			// The permission check runs before any insert, so a refused caller writes nothing.
			Permission.DemandCreateAccess(entity);
				 
			// This is the tail of the VALUES list. Its ten placeholders line up with the ten
			// columns and the ten values passed below, and the call returns the new proc_id.
			const string SqlInsert = @"?,?,?,?,?,?,?,?,?,?)";
			
			int newProcessId = Connection.ExecuteIdentityInsert("portal_proc", "proc_id",
						"name, configid, verticalid, description, flags, step_name, helptextgroupid, helptextid, processid, header",
						"VALUES (", SqlInsert,
						entity.Name, entity.ConfigId, entity.VerticalId, entity.Description, entity.Flags, entity.StepName, entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), entity.Header);
			
			// Only the process row is inserted. Re-reading replaces the caller's object with the
			// stored row, including its new Id.
			entity = ReadById(newProcessId);

			UnitHistory.AddCreate(Connection, entity);

			return entity;
		}

		public Process Copy(IConfigAndVerticalId configAndVerticalId, int id, string nameOfCopy)
		{
			// Two checks apply: the right to copy processes at all, and the right to create in the
			// target config and vertical.
			Permission.DemandCopyAccess(typeof(Process));
			Permission.DemandCreateAccess(configAndVerticalId);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// Read original process
				Process process = ReadById(id);
				// Nothing has been written yet at this point, so returning without Commit leaves
				// the database unchanged.
				if (process == null)
					return null;

				// Default: Reuse the name
				if (string.IsNullOrEmpty(nameOfCopy))
					nameOfCopy = process.Name;
				
				// Create a copy
				const string SqlInsert = "?, ?, ?, description, flags, step_name, helptextgroupid, helptextid, processid, header FROM portal_proc WHERE proc_id = ?";
				// INSERT ... SELECT copies every other column in SQL from the source row. Only the
				// name, configid and verticalid are bound, plus the source id that selects the
				// row.
				int newProcessId = Connection.ExecuteIdentityInsert("portal_proc", "proc_id",
							"name, configid, verticalid, description, flags, step_name, helptextgroupid, helptextid, processid, header",
							"SELECT ", SqlInsert,
							nameOfCopy, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId,
							id);

				// Copy items and all actions of the process
				DataTable dataTable = Connection.ExecuteQuery("select * from portal_proc_item where proc_id = ?", id);
				if (!dataTable.IsEmpty())
				{
					// Created on this DAO's Connection, which also carries the open transaction.
					ActionDao actionDao = DaoTools.CreateDao<ActionDao>(Connection);

					for (int row = 0; row < dataTable.Rows.Count; row++)
					{
						DataRow dataRow = dataTable.Rows[row];

						// Copy the action
						int actionId = dataRow.GetInt32("action_id", -1);
						// A null action_id is read as -1, which means the item has no action.
						int originalItemId = dataRow.GetInt32("proc_item_id");

						int newActionId = -1;
						if (actionId != -1)
						{
							// Each action is copied into the target config and vertical, so the
							// copy does not share actions with the original.
							newActionId = actionDao.Copy(actionId, configAndVerticalId);
						}

						// Only proc_id and action_id are replaced. nr and parent_nr are copied
						// unchanged, so parent links, which point by number rather than by id,
						// stay valid in the copy.
						const string SqlInsertItem = "?, item_type, nr, name, description, flags, ?, textgroupid, textid, step_name, \"view\", data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid FROM portal_proc_item where proc_item_id = ?";
						Connection.ExecuteIdentityInsert("portal_proc_item", "proc_item_id",
								"proc_id, item_type, nr, name, description, flags, action_id, textgroupid, textid, step_name, \"view\", data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid",
								" SELECT ", SqlInsertItem,
								newProcessId, newActionId.ActionId(), originalItemId);
					}
				}

				Process copy = ReadById(newProcessId);
				// The history entry records the copy together with its source process.
				UnitHistory.AddCopy(Connection, copy, process);

				transaction.Commit();
				return copy;
			}
		}

		public void Delete(int id)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// The process is read first because the permission check needs the loaded entity.
				// An unknown id changes nothing and never commits.
				Process process = ReadById(id);
				if (process != null)
				{
					Permission.DemandDeleteAccess(process);
					// Item rows are removed before their process row.
					Connection.ExecuteStatement("DELETE FROM portal_proc_item where proc_id = ?", id);
					Connection.ExecuteStatement("DELETE FROM portal_proc where proc_id = ?", id);
					UnitHistory.AddDelete(Connection, process);
					transaction.Commit();
				}
			}
		}

		public Process Update(Process entity, UnitHistoryInfo historyInfo = null)
		{
			// Name, description and similar fields are rewritten, but configid and verticalid are
			// left as they are.
			Permission.DemandUpdateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				const string Update = "UPDATE portal_proc SET name = ?, description=?, step_name=?, flags=?, helptextgroupid=?, helptextid=?, processid=?, header=? WHERE proc_id = ?";
				Connection.ExecuteStatement(Update, entity.Name, entity.Description, entity.StepName, entity.Flags, entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), entity.Header, entity.Id);
				
				// All items are replaced, so each item gets a new proc_item_id on every update. If
				// Items is null, the process ends up with no items.
				Connection.ExecuteStatement("DELETE FROM portal_proc_item WHERE proc_id = ?", entity.Id);
				
				if (entity.Items != null)
				{
					foreach (ProcessItem item in entity.Items)
					{
						// The seventeen placeholders match the seventeen columns. The values must
						// follow the column order, which lists name before nr.
						const string Insert = @"?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
						int itemId = Connection.ExecuteIdentityInsert("portal_proc_item", "proc_item_id", 
							@"proc_id, item_type, name, nr, description, flags, action_id, textgroupid, textid, step_name, ""view"", 
							  data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid",
							"VALUES (", Insert,
							entity.Id, 
							item.ItemType,
							item.Name,
							item.Nr,
							item.Description,
							item.Flags,
							item.ActionId.ActionId(),
							item.TextGroupId.TextGroupId(),
							item.TextId.TextId(),
							item.StepName.NullIfEmpty(),
							item.View,
							item.DataProvider,
							item.ExpressionType,
							item.Expression,
							item.ParentNr.NullIfNegative(),
							item.HelpTextGroupId.TextGroupId(),
							item.HelpTextId.TextId());

						// The new ids are written back into the caller's item objects, but the
						// method returns a freshly read entity.
						item.Id = itemId;
						item.ProcessId = entity.Id;
					}
				}
				entity = ReadById(entity.Id);
				UnitHistory.AddUpdate(Connection, entity, historyInfo);

				transaction.Commit();
				return entity;
			}
		}

		public Process UpdateOrCreate(IConfigAndVerticalId configAndVertical, Process entity)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{                
				// The lookup needs an exact match on name, vertical and config, with no fallback
				// to vertical 0. A missing row yields a null scalar, so HasValue is false.
				int? processId = (int?)Connection.ExecuteQueryScalar(@"SELECT proc_id FROM portal_proc WHERE name = ? AND verticalid = ? AND configid = ?", entity.Name, configAndVertical.VerticalId, configAndVertical.ConfigId);
				bool isUpdate = processId.HasValue;

				if (isUpdate)
				{
					// Config and vertical are set before the permission check so that it applies
					// to the target row.
					entity.ConfigId = configAndVertical.ConfigId;
					entity.VerticalId = configAndVertical.VerticalId;
					Permission.DemandUpdateAccess(entity);
					// The name is the lookup key and is therefore not rewritten.
					Connection.ExecuteStatement(
						"UPDATE portal_proc SET description=?, step_name=?, flags=?, helptextgroupid=?, helptextid=?, processid=?, header=? WHERE proc_id = ?",
						entity.Description, entity.StepName, entity.Flags, entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), entity.Header, processId.Value);
					Connection.ExecuteStatement("DELETE FROM portal_proc_item WHERE proc_id = ?", processId.Value);
				}
				else 
				{
					// Creating a new row requires the create right for processes and the create
					// right in the target config and vertical.
					Permission.DemandCreateAccess(typeof(Process));
					Permission.DemandCreateAccess(configAndVertical);
					processId = Connection.ExecuteIdentityInsert(
						"portal_proc", "proc_id",
						"name,verticalid,configid,description,step_name,flags,helptextgroupid,helptextid,processid,header",
						"VALUES (", "?,?,?,?,?,?,?,?,?,?)",
						entity.Name, configAndVertical.VerticalId, configAndVertical.ConfigId, entity.Description, entity.StepName, entity.Flags, entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), entity.Header);
				}

				// The caller's entity is aligned with the stored row. This object, not a re-read,
				// is what gets returned.
				entity.Id = processId.Value;
				entity.ConfigId = configAndVertical.ConfigId;
				entity.VerticalId = configAndVertical.VerticalId;


				if (entity.Items != null)
				{
					foreach (ProcessItem item in entity.Items)
					{
						const string Insert = @"?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
						int itemId = Connection.ExecuteIdentityInsert("portal_proc_item", "proc_item_id", 
							@"proc_id, item_type, name, nr, description, flags, action_id, textgroupid, textid, step_name, ""view"", 
							  data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid",
							"VALUES (", Insert,
							entity.Id, 
							item.ItemType,
							item.Name,
							item.Nr,
							item.Description,
							item.Flags,
							item.ActionId.ActionId(),
							item.TextGroupId.TextGroupId(),
							item.TextId.TextId(),
							item.StepName,
							item.View,
							item.DataProvider,
							item.ExpressionType,
							item.Expression,
							item.ParentNr.NullIfNegative(),
							item.HelpTextGroupId.TextGroupId(),
							item.HelpTextId.TextId()
							);
						item.Id = itemId;
						item.ProcessId = entity.Id;
					}
				}

				if (isUpdate)
					UnitHistory.AddUpdate(Connection, entity);
				else
					UnitHistory.AddCreate(Connection, entity);

				transaction.Commit();
				return entity;
			}
		}

		/// <summary>
		/// whereClause is inserted as text and the values are bound, so the number of "?" in the
		/// clause must equal the number of parameterValues. Rows come from a left join, the DBNull
		/// filter drops empty item halves, and the result passes through Filter.
		/// </summary>
		private IEntityCollection<Process> FindWhere(string whereClause, params object[] parameterValues)
		{
			// Create record Writer
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Build read info
			var readInfo = EntityDataTools
				.PrepareRead(
					new EntityReaderInfo<Process>() { Alias = "p" },
					new EntityReaderInfo<ProcessItem>() { Alias = "pi", AutoAddChildren = false }
				);

			// Get records
			string select = String.Format(CultureInfo.InvariantCulture,
					@"SELECT {0} FROM portal_proc p left outer join portal_proc_item pi on p.proc_id = pi.proc_id
WHERE {1} ORDER BY {2}",
					readInfo.SqlOutputColumns(), whereClause, OrderBy);
			DataTable dataTable = Connection.ExecuteQuery(select, parameterValues);

			// Exclude NULL process item records
			readInfo[1].Filter = EntityDataTools.DBNullFilter(dataTable.ToColumnIndex("proc_item_id"));

			// Read
			EntityDataTools.Read(dataTable, writer, readInfo);

			// Return
			return writer.GetRootCollectionOrEmpty<Process>().Filter();
		}
	}
}
