/*
 * Reads and writes actions, stored as a portal_pageref row plus argument rows in
 * portal_pageref_arguments that share its refid. Both reads join the two tables and pass the rows
 * to an entity writer, keyed on refid, with arguments read as ActionArgument children. Create and
 * Update write the pageref row and then replace every argument row through UpdateActionArguments.
 * Delete removes arguments before the parent row, and Copy duplicates both under a new config and
 * vertical. CreateOrUpdateOrDelete chooses among these by whether ReadById finds the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using Action = update.Configuration.Entities.Action;
using ActionArgument = update.Configuration.Entities.ActionArgument;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Action>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<Action>), Scope = "$transient")]
	class ActionDao : SimpleDaoBase<Action>, IReadByIdDao<Action>
	{
		#region IReadDao<Action> overrides

		public override IEnumerable<Action> Find(IConfigAndVerticalId configAndVertical)
		{
			// Rows with verticalid 0 are returned together with the requested vertical. The left
			// join keeps actions that have no arguments, giving one row whose argument columns are
			// null.
			var dataTable = Connection.ExecuteQuery(@"SELECT * 
FROM portal_pageref pr 
LEFT OUTER JOIN portal_pageref_arguments args ON args.refid = pr.refid
WHERE configid=? AND (verticalid=0 OR verticalid=?)", configAndVertical.ConfigId, configAndVertical.VerticalId);

			if (dataTable.IsEmpty())
				return Enumerable.Empty<Action>();

			// The refid column is the key for Action, because the join repeats an action's columns
			// once per argument row.
			var columnIndex = dataTable.ToColumnIndex("refid");
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// The argname filter on ActionArgument exists because the left join yields a null
			// argname for actions without arguments.
			EntityDataTools.Read(dataTable, writer,
				new EntityReaderInfo<Action> { KeyColumn = columnIndex },
				new EntityReaderInfo<ActionArgument> { Filter = EntityDataTools.DBNullFilter(dataTable.ToColumnIndex("argname"))});

			return writer.GetRootCollectionOrEmpty<Action>();
		}

		#endregion

		#region IDataAccessObject<Action> members

		public Action ReadById(int entityId)
		{
			// This is the same join as Find, restricted to a single refid, so at most one action
			// results.
			var dataTable = Connection.ExecuteQuery(
				"SELECT * FROM portal_pageref pr LEFT OUTER JOIN portal_pageref_arguments args ON args.refid = pr.refid WHERE pr.refid = ?", entityId);

			if (dataTable.IsEmpty())
				return null;

			var columnIndex = dataTable.ToColumnIndex("refid");
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(dataTable, writer,
				new EntityReaderInfo<Action> { KeyColumn = columnIndex },
				new EntityReaderInfo<ActionArgument> { Filter = EntityDataTools.DBNullFilter(dataTable.ToColumnIndex("argname")) });

			return writer.GetRootCollectionOrEmpty<Action>().FirstOrDefault();
		}

		#endregion

		#region IAdvancedDataAccessObject<Action> Members

		/// <summary>
		/// The config and vertical argument is ignored, and the lookup uses the id alone.
		/// </summary>
		Action IReadByIdDao<Action>.ReadById(IConfigAndVerticalId config, int id)
		{
			return ReadById(id);
		}
		#endregion

		#region IActionDao<Action> Members

		/// <summary>
		/// Creates, updates or deletes the action using the given parameters.
		/// </summary>
		/// <param name="actionId">id of the action to update.</param>
		/// <param name="action">if null, deletes the action with id=<paramref name="actionId"/>.</param>
		/// <returns>-1, if the action was null, <paramref name="actionId"/>, if the action was updated, else the id of the newly created action.</returns>
		public int CreateOrUpdateOrDelete(int actionId, Action action)
		{
			// Existence is tested with a full read, including arguments, before choosing between
			// delete, update and create.
			bool existing = ReadById(actionId) != null;

			if (action == null)
			{
				// delete action
				if (existing)
					Delete(actionId);

				// The method returns -1 after a delete request even when no row with that id
				// existed.
				actionId = -1;
			}
			else
			{
				// The id is overwritten so that Update targets actionId. For example, with
				// actionId 5: if refid 5 exists, the row is updated and 5 is returned; otherwise
				// Create inserts a row and returns the new identity, such as 12.
				action.Id = actionId;
				// update or create.
				if (existing)
					Update(action);
				else
					actionId = Create(action);
			}

			return actionId;
		}

		/// <summary>
		/// Creates a Reference to a customer run page including the nessesary values
		/// </summary>
		public int Create(Action action)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			if (action.OwnerType == null)
				throw new ArgumentException("Failed to create an action! Property 'OwnerType' must be set.", "action");

			// Permission is demanded before the transaction opens, so a refused request writes
			// nothing.
			Permission.DemandCreateAccess(action);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// The arguments are the table, the identity column, the column list, and the SQL
				// before and after the value list; the new identity is returned. The timestamp is
				// the local DateTime.Now.
				int newId = Connection.ExecuteIdentityInsert(
					"portal_pageref",
					"refid",
					"pagename, flags, configid, verticalid, owner_type, datetime",
					"VALUES (",
					"?, ?, ?, ?, ?, ?)",
					action.TemplateName, action.Flags, action.ConfigId, action.VerticalId, action.OwnerType, Sql.Value(DateTime.Now));

				//insert additional arguments
				UpdateActionArguments(newId, action.Arguments);

				// Commit is reached only after both the row insert and the argument writes finish
				// without throwing.
				transaction.Commit();

				// The caller's entity receives the id only after the commit.
				action.Id = newId;

				return newId;
			}
		}

		public int Copy(int actionId, IConfigAndVerticalId configAndVerticalId)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				int newId;
				// Oracle needs sysdate and a select joined with dual, while the other branch uses
				// getdate(). The copy takes the target config and vertical from the parameter and
				// a fresh timestamp.
				if (Database.IsOracle)
				{
					newId = Connection.ExecuteIdentityInsert(
						"portal_pageref", 
						"refid",
						"pagename, flags, configid, verticalid, datetime, owner_type",
						"SELECT ",
						"pagename, flags, ?, ?, sysdate, owner_type FROM portal_pageref,dual WHERE refid = ?",
						configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, actionId);
				}
				else
				{
					newId = Connection.ExecuteIdentityInsert(
						"portal_pageref",
						"refid",
						"pagename, flags, configid, verticalid, datetime, owner_type",
						"SELECT ",
						"pagename, flags, ?, ?, getdate(), owner_type FROM portal_pageref WHERE refid = ?",
						configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, actionId);
				}

				// copy pageref arguments
				Connection.ExecuteStatement(@"INSERT INTO portal_pageref_arguments (refid, argname, argvalue, argdirection, data_provider) SELECT ?, argname, argvalue, argdirection, data_provider FROM portal_pageref_arguments WHERE refid = ?", newId, actionId);
				transaction.Commit();
				return newId;
			}
		}

		/// <summary>
		/// Deletes a Reference to a customer run page including the nessesary values
		/// </summary>
		public void Delete(int actionId)
		{
			Delete(new[] { actionId });
		}

		public void Delete([NotNull] IEnumerable<int> actionIds)
		{
			if (actionIds == null)
				throw new ArgumentNullException("actionIds");

			// Access is demanded for the Action type as a whole, not per row.
			Permission.DemandDeleteAccess(typeof(Action));

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				foreach (var actionId in actionIds)
				{
					// Argument rows go first so that none is left pointing at a removed refid. All
					// the ids are deleted within one transaction.
					Connection.ExecuteStatement("DELETE FROM PORTAL_PAGEREF_ARGUMENTS WHERE refid = ?", actionId);
					Connection.ExecuteStatement("DELETE FROM PORTAL_PAGEREF WHERE refid = ?", actionId);
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Updates a Reference to a customer run page including the nessesary values
		/// </summary>
		public void Update(Action action)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			if (action.OwnerType == null)
				throw new ArgumentException("Failed to update an action! Property 'OwnerType' must be set.", "action");

			Permission.DemandUpdateAccess(action);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// Every column except refid is rewritten, and datetime is refreshed.
				Connection.ExecuteStatement(
					"UPDATE portal_pageref SET pagename = ?, flags = ?, configid = ?, verticalid = ?, owner_type = ?, datetime = ? WHERE refid = ?",
					action.TemplateName, action.Flags, action.ConfigId, action.VerticalId, action.OwnerType, Sql.Value(DateTime.Now), action.Id);

				UpdateActionArguments(action.Id, action.Arguments);

				transaction.Commit();
			}
		}

		/// <summary>
		/// Arguments are replaced rather than merged: all existing rows for the action are deleted,
		/// then each given argument is inserted. A null or empty collection leaves the action with
		/// no arguments.
		/// </summary>
		public void UpdateActionArguments(int actionId, IEntityCollection<ActionArgument> actionArguments)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				Connection.ExecuteStatement("DELETE FROM PORTAL_PAGEREF_ARGUMENTS WHERE refid = ?", actionId);

				if (actionArguments != null)
				{
					foreach (var argument in actionArguments)
					{
						Connection.ExecuteStatement(
							"INSERT INTO PORTAL_PAGEREF_ARGUMENTS (refid, argname, argvalue, argdirection, data_provider) VALUES (?,?,?,?,?)",
							actionId, argument.ArgumentName, argument.ArgumentValue, argument.ArgumentDirection, argument.DataProvider);
					}
				}

				transaction.Commit();
			}
		}
		#endregion
	}
}
