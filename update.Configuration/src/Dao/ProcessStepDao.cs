/*
 * Stores process steps and their items in PORTAL_PROC_STEP and PORTAL_PROC_STEP_ITEM. ReadByName,
 * ReadById, ReadNextParent and both Find overloads go through FindWhere, which reads step and item
 * columns from one joined result; they differ only in the WHERE clause and the bound values. Every
 * write opens a transaction on the connection, writes the step and its item rows, adds a
 * UnitHistory entry and commits last. Update and UpdateOrCreate replace a step's items by deleting
 * and reinserting them. Copy also duplicates each item's action through ActionDao into the target
 * config and vertical.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using ProcessStep = update.Configuration.Entities.ProcessStep;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<ProcessStep>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<ProcessStep>), Scope = "$transient")]
	internal class ProcessStepDao : SimpleDaoBase<ProcessStep>, IReadByNameDao<ProcessStep>
	{
		/// <summary>
		/// For one name, sorting by configid and verticalid descending puts the highest config id
		/// first. Within a config, a vertical-specific row comes ahead of a vertical-0 row; this
		/// first row is the one FirstOrDefault returns in ReadByName and ReadNextParent. For
		/// example, name X stored for vertical 2 and for vertical 0 in config 5 returns the
		/// vertical 2 row. Items follow item_type, parent_nr, nr and then id.
		/// </summary>
		private const string OrderBy = "ps.name, ps.configid DESC, ps.verticalid DESC, psi.item_type, psi.parent_nr, psi.nr, psi.proc_step_item_id";

		public ProcessStep ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			return FindWhere("ps.name = ? AND (ps.verticalid = ? OR ps.verticalid = 0) AND ps.configid = ?", name, configAndVertical.VerticalId, configAndVertical.ConfigId).FirstOrDefault();
		}

		public ProcessStep ReadById(int entityId)
		{
			return FindWhere("ps.proc_step_id = ?", entityId).FirstOrDefault();
		}

		public ProcessStep ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			// Searches only the hierarchy's configs other than the current one, and the match with
			// the highest remaining config id wins. Sql.InClause inlines the id list, so only
			// name, vertical id and config id are bound.
			string clause = "ps.name = ? AND (ps.verticalid = ? OR ps.verticalid = 0) AND configid <> ? AND ps.configid IN " + Sql.InClause(hierarchy);
			return FindWhere(clause, name, hierarchy.VerticalId, hierarchy.ConfigId).FirstOrDefault();
		}

		public override IEnumerable<ProcessStep> Find(IConfigAndVerticalId configAndVertical)
		{
			return FindWhere("ps.configid = ? AND (ps.verticalid = ? OR ps.verticalid = 0)", configAndVertical.ConfigId, configAndVertical.VerticalId);
		}

		public IEntityCollection<ProcessStep> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			string clause = "ps.configid IN " + Sql.InClause(hierarchy) + " AND (ps.verticalid = ? OR ps.verticalid = 0)";
			return FindWhere(clause, hierarchy.VerticalId);
		}

		public IEntityCollection<ProcessStep> FindStepUsages(string name, IConfigIdHierarchy hierarchy)
		{
			var inClause = Sql.InClause(hierarchy);
			// Selects steps that have an item whose step_name equals name; the join gives one row
			// per such item. Only step columns are selected, no vertical filter applies and
			// Sql.VerticalSql is not used.
			string sql = @"SELECT s.* FROM PORTAL_PROC_STEP s JOIN PORTAL_PROC_STEP_ITEM si 
					ON si.proc_step_id = s.proc_step_id WHERE si.step_name = ? AND s.configid in " + inClause +
			             " ORDER BY s.name";

			DataTable table = Connection.ExecuteQuery(sql, name);

			IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, entityWriter, new EntityReaderInfo<ProcessStep>());

			return entityWriter.GetRootCollectionOrEmpty<ProcessStep>().Filter();
		}

		public IEntityCollection<ProcessStep> FindStepUsagesAsSubStep(string name, IConfigIdHierarchy hierarchy)
		{
			var inClause = Sql.InClause(hierarchy);
			// Selects steps whose action_id has a page-reference argument called 'name' whose
			// value equals name.
			string sql = @"SELECT s.* FROM PORTAL_PROC_STEP s JOIN PORTAL_PAGEREF_ARGUMENTS pa
					ON pa.refid = s.action_id WHERE pa.argname = 'name' AND pa.argvalue = ? AND s.configid in " + inClause +
			" ORDER BY s.name";

			DataTable table = Connection.ExecuteQuery(sql, name);

			IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, entityWriter, new EntityReaderInfo<ProcessStep>());

			return entityWriter.GetRootCollectionOrEmpty<ProcessStep>().Filter();
		}

		public ProcessStep Create([NotNull] ProcessStep entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			// Zero is accepted for ConfigId and VerticalId; only negative values are rejected.
			if (entity.ConfigId < 0)
			{
				throw new ArgumentException("Property 'ConfigId' must not be < 0.'", "entity");
			}

			if (entity.VerticalId < 0)
			{
				throw new ArgumentException("Property 'VerticalId' must not be < 0.'", "entity");
			}

			// Permission is demanded before anything is written; the step and its items are
			// inserted within one transaction.
			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction trxScope = Connection.BeginTransaction())
			{
				// The column list and the values must stay in the same order; verticalid comes
				// before configid here.
				int stepId = Connection.ExecuteIdentityInsert(
					"portal_proc_step",
					"proc_step_id",
					"verticalid, configid, name, description, action_id, helptextgroupid, helptextid, processid",
					"VALUES (",
					"?,?,?,?,?,?,?,?)",
						entity.VerticalId,
						entity.ConfigId,
						entity.Name,
						entity.Description,
						entity.ActionId,
						entity.HelpTextGroupId.TextGroupId(),
						entity.HelpTextId.TextId(),
						entity.ProcessId.CrmProcessId());

				// Id must be set before CreateItems, because CreateItems copies it into each
				// item's StepId.
				entity.Id = stepId;

				CreateItems(entity);

				UnitHistory.AddCreate(Connection, entity);

				// Commit comes after the history entry, so a failure in any earlier step leaves
				// the transaction uncommitted.
				trxScope.Commit();

				return entity;
			}
		}

		public ProcessStep Copy(ProcessStep entity)
		{
			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction trxScope = Connection.BeginTransaction())
			{
				// Reads the source step; if it no longer exists, nothing is inserted and null is
				// returned.
				ProcessStep dest = ReadById(entity.Id);
				if (dest == null)
				{
					return null;
				}

				// Uses INSERT ... SELECT on the source row. Config, vertical, name and action id
				// come from entity, while description, help text ids and processid are taken over
				// from the stored source.
				int stepId = Connection.ExecuteIdentityInsert(
					"portal_proc_step",
					"proc_step_id",
					"configid, verticalid, name, description, action_id, helptextgroupid, helptextid, processid ",
					"SELECT ", "?, ?, ?, description, ?, helptextgroupid, helptextid, processid FROM portal_proc_step WHERE proc_step_id = ?",
					entity.ConfigId, entity.VerticalId, entity.Name, entity.ActionId, entity.Id);

				DataTable stepItems = Connection.ExecuteQuery("select * from portal_proc_step_item where proc_step_id = ?", entity.Id);
				if (!stepItems.IsEmpty())
				{
					var actionDao = new ActionDao { Connection = Connection };
					for (int i = 0; i < stepItems.Rows.Count; ++i)
					{
						DataRow stepItem = stepItems.Rows[i];
						// A null action_id reads as 0, meaning the item has no action to copy, so
						// destActionId stays 0.
						var actionId = stepItem.GetInt32("action_id", 0);
						var oldStepItemId = stepItem.GetInt32("proc_step_item_id");
						var destActionId = 0;
						if (actionId > 0)
						{
							// Duplicates the item's action into the target config and vertical;
							// the copy's id replaces the source action id on the new item.
							// ActionDao is given this DAO's connection.
							destActionId = actionDao.Copy(actionId, new ConfigAndVerticalId
							{
								VerticalId = entity.VerticalId,
								ConfigId = entity.ConfigId
							});
						}

						// Copies the source item row with the new step id and the copied action
						// id; every other column, including nr and parent_nr, is carried over
						// unchanged.
						Connection.ExecuteIdentityInsert(
							"portal_proc_step_item",
							"proc_step_item_id",
							@"proc_step_id, item_type, nr, name, description, flags, action_id, textgroupid, textid,""view"", data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid, step_name",
							" SELECT ",
							@"?, item_type, nr, name, description, flags, ?, textgroupid, textid, ""view"", data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid, step_name from portal_proc_step_item where proc_step_item_id = ?",
							stepId, destActionId, oldStepItemId);
					}
				}

				// Re-reads the new step with its items, so the caller and the history entry get
				// the stored state; the history entry pairs it with the source step.
				ProcessStep step = ReadById(stepId);

				UnitHistory.AddCopy(Connection, step, dest);

				trxScope.Commit();

				return step;
			}
		}

		public ProcessStep UpdateOrCreate(IConfigAndVerticalId configAndVertical, ProcessStep entity)
		{
			// Access is checked for the type and for the target config and vertical, not for a
			// particular stored step.
			Permission.DemandUpdateAccess(typeof(ProcessStep));
			Permission.DemandUpdateAccess(configAndVertical);

			using (IDatabaseTransaction trxScope = Connection.BeginTransaction())
			{
				// Looks for an exact match on name, vertical and config; unlike ReadByName, a
				// vertical-0 row does not count. A missing row gives null, so HasValue chooses
				// between update and insert.
				int? processStepId = (int?)Connection.ExecuteQueryScalar("SELECT proc_step_id FROM PORTAL_PROC_STEP WHERE name = ? AND verticalid = ? AND configid = ?",
					entity.Name, configAndVertical.VerticalId, configAndVertical.ConfigId);

				bool updateExisting = processStepId.HasValue;

				if (updateExisting)
				{
					// The name is left unchanged because it identified the row. Existing items are
					// then deleted, so entity.Items replace them entirely.
					Connection.ExecuteStatement("UPDATE PORTAL_PROC_STEP SET description=?, action_id=?, helptextgroupid=?, helptextid=?, processid=? WHERE proc_step_id=?",
						entity.Description, entity.ActionId.ActionId(), entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), processStepId.Value);
			
					Connection.ExecuteStatement("DELETE FROM PORTAL_PROC_STEP_ITEM WHERE proc_step_id = ?", processStepId.Value);
				}
				else
				{
					processStepId = Connection.ExecuteIdentityInsert("PORTAL_PROC_STEP",
						"proc_step_id",
						"name,verticalid,configid,description,action_id,helptextgroupid,helptextid,processid",
						"VALUES (",
						"?,?,?,?,?,?,?,?)",
						entity.Name, configAndVertical.VerticalId, configAndVertical.ConfigId, entity.Description, entity.ActionId.ActionId(), entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId());
				}

				// The entity gets the stored id and the target config and vertical, overriding the
				// values it carried.
				entity.Id = processStepId.Value;
				entity.ConfigId = configAndVertical.ConfigId;
				entity.VerticalId = configAndVertical.VerticalId;

				if (entity.Items != null)
				{
					foreach (ProcessStepItem processStepItem in entity.Items)
					{
						// This repeats CreateItem's insert inline; the tabs and line break inside
						// the column list are whitespace to SQL. Every item gets a new id, even
						// when the step already existed.
						int processStepItemId = Connection.ExecuteIdentityInsert("PORTAL_PROC_STEP_ITEM",
							"proc_step_item_id",
							"proc_step_id, item_type, name, nr, description, flags, action_id, textgroupid, textid, \"view\", \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t  data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid, step_name",
							"VALUES (",
							"?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
							entity.Id,
							processStepItem.ItemType,
							processStepItem.Name,
							processStepItem.Nr,
							processStepItem.Description,
							processStepItem.Flags,
							processStepItem.ActionId.ActionId(),
							processStepItem.TextGroupId.TextGroupId(),
							processStepItem.TextId.TextId(),
							processStepItem.View,
							processStepItem.DataProvider,
							processStepItem.ExpressionType,
							processStepItem.Expression,
							processStepItem.ParentNr.NullIfNegative(),
							processStepItem.HelpTextGroupId.TextGroupId(),
							processStepItem.HelpTextId.TextId(),
							processStepItem.StepName);

						processStepItem.Id = processStepItemId;
						processStepItem.StepId = entity.Id;
					}
				}

				if (updateExisting)
				{
					UnitHistory.AddUpdate(Connection, entity);
				}
				else
				{
					UnitHistory.AddCreate(Connection, entity);
				}
				
				trxScope.Commit();

				// The entity is returned as passed in plus the ids set here, not re-read from the
				// database as Update does.
				return entity;
			}
		}

		public ProcessStep Update([NotNull] ProcessStep entity, UnitHistoryInfo historyInfo = null)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			if (entity.Id < 0)
				throw new ArgumentException("Property 'Id' must not be less than 0.", "entity");

			Permission.DemandUpdateAccess(entity);

			using (IDatabaseTransaction trxScope = Connection.BeginTransaction())
			{
				// Unlike UpdateOrCreate, this also updates the name, since the row is located by
				// id.
				Connection.ExecuteStatement(
					"UPDATE portal_proc_step SET description = ?, action_id = ?, helptextgroupid = ?, helptextid = ?, processid = ?, name = ? WHERE proc_step_id = ?",
					entity.Description, entity.ActionId.ActionId(), entity.HelpTextGroupId.TextGroupId(), entity.HelpTextId.TextId(), entity.ProcessId.CrmProcessId(), entity.Name, entity.Id);

				// Items are replaced as a whole: all stored items are deleted, then entity.Items
				// are inserted with new ids.
				DeleteItems(entity.Id);

				CreateItems(entity);

				// Re-reads the step so the returned entity and the history entry hold the stored
				// state.
				entity = ReadById(entity.Id);

				UnitHistory.AddUpdate(Connection, entity, historyInfo);

				trxScope.Commit();

				return entity;
			}
		}

		public void Delete(int entityId)
		{
			using (IDatabaseTransaction trxScope = Connection.BeginTransaction())
			{
				// Reading first lets permission be checked against the stored step. A missing id
				// returns without writing or committing.
				ProcessStep processStep = ReadById(entityId);

				if (processStep == null)
					return;

				Permission.DemandDeleteAccess(processStep);

				// Item rows are removed before the step row that they reference by proc_step_id.
				DeleteItems(entityId);

				Connection.ExecuteStatement("DELETE FROM PORTAL_PROC_STEP where proc_step_id = ?", entityId);

				UnitHistory.AddDelete(Connection, processStep);

				trxScope.Commit();
			}
		}

		private IEntityCollection<ProcessStep> FindWhere(string whereClause, params object[] parameterValues)
		{
			IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

			// Two readers work over one result: ps for steps and psi for items. readerInfos[1]
			// below is the item reader.
			IList<EntityReaderInfo> readerInfos = EntityDataTools.PrepareRead(new EntityReaderInfo<ProcessStep>{Alias = "ps"}, new EntityReaderInfo<ProcessStepItem>{Alias = "psi", AutoAddChildren = false})
				.TryBuildVerticalFilter("name"); 

			// {0} is the readers' column list and {1} the caller's clause, whose ? markers bind to
			// parameterValues in order.
			string sql = string.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM PORTAL_PROC_STEP ps 
										  LEFT OUTER JOIN PORTAL_PROC_STEP_ITEM psi on ps.proc_step_id = psi.proc_step_id
										  WHERE {1}
										  ORDER BY {2}", readerInfos.SqlOutputColumns(), whereClause, OrderBy);

			DataTable table = Connection.ExecuteQuery(sql, parameterValues);
			
			// A step without items still yields one LEFT OUTER JOIN row whose item columns are
			// NULL. This filter on proc_step_item_id is set after the query because it needs that
			// column's index in the result.
			readerInfos[1].Filter = EntityDataTools.DBNullFilter(table.ToColumnIndex("proc_step_item_id"));
			EntityDataTools.Read(table, entityWriter, readerInfos);

			return entityWriter.GetRootCollectionOrEmpty<ProcessStep>().Filter();
		}

		private void DeleteItems(int id)
		{
			Connection.ExecuteStatement("DELETE FROM PORTAL_PROC_STEP_ITEM where proc_step_id = ?", id);
		}

		private void CreateItems(ProcessStep entity)
		{
			if (entity.Items == null)
				return;

			foreach (ProcessStepItem processStepItem in entity.Items)
			{
				// StepId is set first because CreateItem inserts item.StepId as proc_step_id; the
				// returned identity becomes the item's Id.
				processStepItem.StepId = entity.Id;
				processStepItem.Id = CreateItem(processStepItem);
			}
		}

		private int CreateItem(ProcessStepItem item)
		{
			return Connection.ExecuteIdentityInsert("portal_proc_step_item",
			                                        "proc_step_item_id",
			                                        "proc_step_id, item_type, name, nr, description, flags, action_id, textgroupid, textid, \"view\", data_provider, expression_type, expression, parent_nr, helptextgroupid, helptextid, step_name",
			                                        "VALUES (",
													"?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
			                                        item.StepId,
			                                        item.ItemType,
			                                        item.Name,
			                                        item.Nr,
			                                        item.Description,
			                                        item.Flags,
			                                        item.ActionId.ActionId(),
			                                        item.TextGroupId.TextGroupId(),
			                                        item.TextId.TextId(),
			                                        item.View,
			                                        item.DataProvider,
			                                        item.ExpressionType,
			                                        item.Expression,
			                                        item.ParentNr.NullIfNegative(),
			                                        item.HelpTextGroupId.TextGroupId(),
			                                        item.HelpTextId.TextId(),
			                                        item.StepName);
		}
	}
}
