/*
 * Stores and reads process ask configurations. Each configuration is a header row in
 * portal_wizardask with ordered records in portal_wizardask_records. Reads resolve names across a
 * config hierarchy and a vertical, where rows with verticalid 0 serve every vertical and ordering
 * by configid and verticalid descending puts the most specific row first. Create, Copy, Update and
 * Delete each run in one transaction: they check permissions, write, re-read where needed, record
 * unit history and commit last. ReadById and ReadByName load the header first and then attach its
 * records through FindItems.
 */
namespace update.Configuration.Dao {
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Security;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using ProcessAsk = update.Configuration.Entities.ProcessAsk;
	using ProcessAskItem = update.Configuration.Entities.ProcessAskItem;
	using ProcessAskItemType = update.Configuration.Entities.ProcessAskItemType;

	[Export(typeof(IFindDao<ProcessAsk>), Scope = "$transient")]
	internal class ProcessAskDao : SimpleDaoBase<ProcessAsk> {
		/// <summary>
		/// Loads all asks of one config together with their records in a single left-join query, so
		/// each ask appears once per record row.
		/// </summary>
		public override IEnumerable<ProcessAsk> Find(IConfigAndVerticalId configAndVertical) {
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			// Both readers take their columns from the same joined rows: alias wa feeds the ask
			// and war feeds its items; AutoAddChildren is off for the items.
			IList<EntityReaderInfo> entityReaders = new EntityReaderInfo[] {
				new EntityReaderInfo<ProcessAsk> { Alias = "wa" },
				new EntityReaderInfo<ProcessAskItem> { Alias = "war", AutoAddChildren = false }
			}.PrepareRead().TryBuildVerticalFilter("wizardaskname");
			// Ordering by name, then configid and verticalid descending, keeps rows of one name
			// together with the vertical-specific row first, e.g. verticalid 5 before 0.
			string sql = string.Format(CultureInfo.InvariantCulture,
					"SELECT {0} FROM portal_wizardask wa \r\n" +
					"LEFT OUTER JOIN portal_wizardask_records war ON wa.wizardaskid = war.wizardaskid\r\n" +
					"WHERE wa.configid = ? AND (wa.verticalid = ? OR wa.verticalid = 0)\r\n" +
					"ORDER BY {1}",
					entityReaders.SqlOutputColumns(), "wa.wizardaskname, wa.configid DESC, wa.verticalid DESC");
			DataTable table = Connection.ExecuteQuery(sql, configAndVertical.ConfigId, configAndVertical.VerticalId);
			// Set after the query because it needs the column index of nr, which is DBNull for
			// asks without records under the LEFT OUTER JOIN.
			entityReaders[1].Filter = entityReaders.DBNullFilter(table.ToColumnIndex("nr"));
			table.Read(writer, entityReaders);
			return writer.GetRootCollectionOrEmpty<ProcessAsk>().Filter();
		}

		/// <summary>
		/// Returns one ask per name across the hierarchy, choosing the first row by configid and
		/// then verticalid descending.
		/// </summary>
		public IEnumerable<ProcessAsk> Find(IConfigAndVerticalIdHierarchy hierarchy) {
			string sql =
				"SELECT * FROM portal_wizardask, portal_config\r\n\t\t\t\t" +
				"WHERE portal_wizardask.configid = portal_config.configid AND (verticalid = 0 OR verticalid = ?)\r\n\t\t\t\t" +
				"AND portal_wizardask.configid IN " + Sql.InClause(hierarchy) +
				" ORDER BY wizardaskname, portal_wizardask.configid DESC, verticalid DESC";
			using(DataTable table = Connection.ExecuteQuery(sql, hierarchy.VerticalId)) {
				int keyColumn = table.ToColumnIndex("wizardaskid");
				int nameColumn = table.ToColumnIndex("wizardaskname");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
				// Keeps the first row, any row with the same key as the previous row, and any row
				// starting a new name. For rows (A, cfg 3), (A, cfg 1), (B, cfg 1), the second A
				// row has a different key but the same name, so it is dropped.
				Func<DataRow, DataRow, bool> okIfNewOrChanged = (row, previousRow) =>
					previousRow == null ||
					row[keyColumn].Equals(previousRow[keyColumn]) ||
					!row[nameColumn].Equals(previousRow[nameColumn]);
				table.Read(writer, new EntityReaderInfo<ProcessAsk> { KeyColumn = keyColumn, Filter = okIfNewOrChanged });
				return writer.GetRootCollectionOrEmpty<ProcessAsk>().Filter();
			}
		}

		/// <summary>
		/// Finds process steps whose action is a reference to page 'ProcessAsk' with argument Name
		/// equal to name, within the hierarchy and vertical or vertical 0.
		/// </summary>
		public IEnumerable<IdAndName> FindAllStepReferences(IConfigAndVerticalIdHierarchy hierarchy, string name) {
			string sql =
				"SELECT s.* FROM portal_page p\r\n" +
				"JOIN portal_pageref pr\r\n" +
				"ON p.pagename = pr.pagename\r\n" +
				"JOIN portal_pageref_arguments pra\r\n" +
				"ON pr.refid = pra.refid\r\n" +
				"JOIN portal_proc_step s\r\n" +
				"ON s.action_id = pr.refid\r\n" +
				"WHERE p.pagename = 'ProcessAsk'\r\n" +
				"AND pra.argname = 'Name'\r\n" +
				"AND pra.argvalue = ?\r\n" +
				"AND (pr.verticalid = 0 OR pr.verticalid = ?)\r\n" +
				"AND pr.configid IN " + Sql.InClause(hierarchy) +
				"\r\n" +
				"ORDER BY s.name";

			// The result keeps only the values of the proc_step_id and name columns.
			return Connection.ExecuteQuery(sql, name, hierarchy.VerticalId).GetFirstIdForName("proc_step_id", "name");
		}

		/// <summary>
		/// Finds wizard steps that reference page 'WizardAsk' with argument WizardAskConfiguration
		/// equal to name; both the page reference and the wizard step are limited to the hierarchy
		/// and vertical.
		/// </summary>
		public IEnumerable<IdAndName> FindAllWizardStepReferences(IConfigAndVerticalIdHierarchy hierarchy, string name) {
			string sql =
				"SELECT pw.* FROM portal_page p\r\n" +
				"JOIN portal_pageref pr\r\n" +
				"ON p.pagename = pr.pagename\r\n" +
				"JOIN portal_pageref_arguments pra\r\n" +
				"ON pr.refid = pra.refid\r\n" +
				"JOIN PORTAL_WIZARDSTEP pw\r\n" +
				"on pw.refid = pr.refid\r\n" +
				"WHERE p.pagename = 'WizardAsk' \r\n" +
				"AND pra.argname = 'WizardAskConfiguration'\r\n" +
				"AND pra.argvalue = ?\r\n" +
				"AND (pr.verticalid = 0 OR pr.verticalid = ?)\r\n" +
				"AND (pw.verticalid = 0 OR pw.verticalid = ?)\r\n" +
				"AND pw.configid IN " + Sql.InClause(hierarchy) + "\r\n" +
				"AND pr.configid IN " + Sql.InClause(hierarchy) + "\r\n" +
				"ORDER BY pw.name";

			// The vertical id is bound twice, once for each verticalid condition in the query.
			return Connection.ExecuteQuery(sql, name, hierarchy.VerticalId, hierarchy.VerticalId).GetFirstIdForName("wizardstepid", "name");
		}

		/// <summary>
		/// Returns every item type ordered by name and keyed by its wizardasktype column.
		/// </summary>
		public IEntityCollection<ProcessAskItemType> FindTypes() {
			using(DataTable table = Connection.ExecuteQuery("select * from portal_wizardask_types order by name")) {
				int keyColumn = table.ToColumnIndex("wizardasktype");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
				table.Read(writer, new EntityReaderInfo<ProcessAskItemType> { KeyColumn = keyColumn });
				return writer.GetRootCollectionOrEmpty<ProcessAskItemType>();
			}
		}

		/// <summary>
		/// The inner join with the types table adds each record's type columns and leaves out
		/// records whose type has no row there. Items are keyed and ordered by nr.
		/// </summary>
		private IEntityCollection<ProcessAskItem> FindItems(int id) {
			using(DataTable table = Connection.ExecuteQuery(
					"SELECT * FROM portal_wizardask_records a, portal_wizardask_types b WHERE a.type = b.wizardasktype AND a.wizardaskid = ? order by nr", id)) {
				int keyColumn = table.ToColumnIndex("nr");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
				table.Read(writer, new EntityReaderInfo<ProcessAskItem> { KeyColumn = keyColumn });
				return writer.GetRootCollectionOrEmpty<ProcessAskItem>();
			}
		}

		public ProcessAsk Create(IConfigAndVerticalId configAndVertical, string name) {
			Permission.DemandCreateAccess(typeof(ProcessAsk));
			Permission.DemandCreateAccess(configAndVertical);
			IDatabaseConnection connection = Connection;
			int configId = configAndVertical.ConfigId;
			int verticalId = configAndVertical.VerticalId;
			using(IDatabaseTransaction transaction = connection.BeginTransaction()) {
				// Only an exact match on config and vertical counts as a clash here, unlike Copy,
				// which also checks vertical 0.
				if(connection.Exists("SELECT wizardaskid FROM portal_wizardask WHERE wizardaskname = ? AND configid = ? AND verticalid = ?", name, configId, verticalId)) {
					throw new InvalidOperationException("Failed to create process ask configuration! The target name is already in use.");
				}
				// The generated wizardaskid is returned and then used to read the stored row back
				// inside the same transaction.
				int newProcessAskId =
					connection.ExecuteIdentityInsert("portal_wizardask", "wizardaskid", "verticalid, configid, wizardaskname", " VALUES (", " ?,?,?)", verticalId, configId, name);
				ProcessAsk ask = ReadById(newProcessAskId);
				// History receives the entity as read from the database. An exception before
				// Commit leaves the transaction uncommitted.
				UnitHistory.AddCreate(Connection, ask);
				transaction.Commit();
				return ask;
			}
		}

		public ProcessAsk Copy(IConfigAndVerticalId configAndVertical, int sourceId, string nameOfCopy = null) {
			Permission.DemandCopyAccess(typeof(ProcessAsk));
			Permission.DemandCreateAccess(configAndVertical);
			int configId = configAndVertical.ConfigId;
			int verticalId = configAndVertical.VerticalId;
			IDatabaseConnection connection = Connection;
			using(IDatabaseTransaction transaction = connection.BeginTransaction()) {
				ProcessAsk source = ReadById(sourceId);
				if(source == null) {
					throw new InvalidOperationException("Failed to copy process ask configuration! The source does not exist.");
				}
				// Without a name the copy keeps the source name, so copying into the source's own
				// config and vertical fails the check below.
				nameOfCopy = nameOfCopy ?? source.Name;
				// Rows with verticalid 0 also count as clashes, because they would share the name
				// with every vertical.
				if(connection.Exists(
						"SELECT wizardaskname FROM portal_wizardask WHERE wizardaskname = ? AND configid = ? AND (verticalid = ? OR verticalid = 0)",
						nameOfCopy, configId, verticalId)) {
					throw new InvalidOperationException("Failed to copy process ask configuration! The target name is already in use.");
				}
				// INSERT … SELECT takes textgroupname, getname and description from the source row
				// on the server, so they need no round trip.
				int newProcessAskId = connection.ExecuteIdentityInsert(
						"portal_wizardask", "wizardaskid", "verticalid, configid, wizardaskname, textgroupname, getname, description",
						"SELECT ", " ?, ?, ?, textgroupname, getname, description FROM portal_wizardask WHERE wizardaskid = ?",
						verticalId, configId, nameOfCopy, sourceId);

				using(DataTable records = connection.ExecuteQuery("select * from portal_wizardask_records where wizardaskid=?", sourceId)) {
					// ActionDao shares this connection, so the copied actions are written within
					// this transaction.
					ActionDao actionDao = new ActionDao { Connection = connection };
					foreach(DataRow record in records.Rows) {
						int? copiedActionId = null;
						int actionId = record.GetInt32("refid", 0);
						// A refid above 0 marks a linked action. It is duplicated and the copied
						// record points at the new action id; otherwise refid is stored as null.
						if(actionId > 0) {
							Entities.Action action = actionDao.ReadById(actionId);
							copiedActionId = actionDao.Create(action);
						}
						// The positional insert has no column list, so the values follow the
						// table's column order, with refid tenth and processid eleventh.
						connection.ExecuteStatement(
							"insert into portal_wizardask_records values (?,?,?,?,?,?,?,?,?,?,?)",
							newProcessAskId, record.GetInt32("nr"), record.GetInt32("type"), record["maxrec"], record["eventnr"],
							record["parameters"], record["textgroupid"], record["textid"], record["tablecaptionname"], copiedActionId, record["processid"]);
					}
				}
				ProcessAsk newAsk = ReadById(newProcessAskId);
				// History links the new ask to its source.
				UnitHistory.AddCopy(connection, newAsk, source);
				transaction.Commit();
				return newAsk;
			}
		}

		/// <summary>
		/// Returns null when no header row exists; otherwise the ask with its items attached.
		/// </summary>
		public ProcessAsk ReadById(int id) {
			using(DataTable table = Connection.ExecuteQuery("SELECT * FROM portal_wizardask WHERE wizardaskid = ?", id)) {
				if(table.IsEmpty())
					return null;
				int keyColumn = table.ToColumnIndex("wizardaskid");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
				table.Read(writer, new EntityReaderInfo<ProcessAsk> { KeyColumn = keyColumn });
				ProcessAsk ask = writer.GetRootCollectionOrEmpty<ProcessAsk>().Filter().FirstOrDefault();
				if(ask != null) {
					ask.Items = FindItems(ask.Id);
				}
				return ask;
			}
		}

		/// <summary>
		/// Returns the first match, in configid-descending order, that does not belong to the
		/// hierarchy's own config. The result is null when no name matches or only the own config
		/// has it. Items are not loaded.
		/// </summary>
		public ProcessAsk ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name) {
			return FindByName(hierarchy, name)?.FirstOrDefault(fc => fc.ConfigId != hierarchy.ConfigId);
		}

		public ProcessAsk ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name) {
			// Takes the first row returned by the query; rows are ordered by configid and
			// verticalid descending, so the most specific match comes first.
			ProcessAsk ask = FindByName(hierarchy, name)?.FirstOrDefault();
			// Items are loaded only for the chosen ask, not for the other matches.
			if(ask != null) {
				ask.Items = FindItems(ask.Id);
			}
			return ask;
		}

		/// <summary>
		/// Only the description is written to the header row. The records are replaced as a whole,
		/// not merged.
		/// </summary>
		public ProcessAsk Update([NotNull] ProcessAsk entity, UnitHistoryInfo historyInfo = null) {
			if(entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			Permission.DemandUpdateAccess(entity);
			IDatabaseConnection connection = Connection;
			using(IDatabaseTransaction transaction = connection.BeginTransaction()) {
				connection.ExecuteStatement("UPDATE PORTAL_WIZARDASK SET description = ? WHERE wizardaskid = ?", entity.Description, entity.Id);
				// All existing records are removed before the current items are inserted again.
				connection.ExecuteStatement("delete from portal_wizardask_records where wizardaskid=?", entity.Id);
				int i = 0;
				// Null items are skipped, and the others are renumbered from 1: items [a, null, b]
				// get nr 1 and 2.
				foreach(ProcessAskItem item in from ProcessAskItem item in entity.Items where item != null select item) {
					// The passed items are changed in place, and the same entity instance is
					// returned without re-reading.
					item.ProcessAskId = entity.Id;
					item.ProcessAskItemId = ++i;
					CreateItem(item);
				}
				UnitHistory.AddUpdate(connection, entity, historyInfo);
				transaction.Commit();
				return entity;
			}
		}

		/// <summary>
		/// Returns null when the id does not exist; nothing is written or committed in that case.
		/// </summary>
		[CanBeNull]
		public ProcessAsk Delete(int id) {
			using(IDatabaseTransaction transaction = Connection.BeginTransaction()) {
				ProcessAsk entity = ReadById(id);
				if(entity != null) {
					// Permission is checked against the stored entity, so the read happens first.
					Permission.DemandDeleteAccess(entity);
					DeleteItems(id);
					Connection.ExecuteStatement("DELETE FROM portal_wizardask WHERE wizardaskid = ?", id);
					UnitHistory.AddDelete(Connection, entity);
					transaction.Commit();
				}
				return entity;
			}
		}

		/// <summary>
		/// The order is required: the first two deletes find their refids through the records, so
		/// the records must be deleted last.
		/// </summary>
		private void DeleteItems(int id) {
			Connection.ExecuteStatement("DELETE FROM portal_pageref_arguments where refid in (SELECT refid from portal_wizardask_records where wizardaskid = ?)", id);
			Connection.ExecuteStatement("DELETE FROM portal_pageref where refid in (SELECT refid from portal_wizardask_records where wizardaskid = ?)", id);
			Connection.ExecuteStatement("DELETE FROM portal_wizardask_records WHERE wizardaskid = ?", id);
		}

		/// <summary>
		/// Returns null rather than an empty sequence when nothing matches, which is why callers
		/// use ?. on the result.
		/// </summary>
		private IEnumerable<ProcessAsk> FindByName(IConfigAndVerticalIdHierarchy hierarchy, string name) {
			string sql = string.Format(CultureInfo.InvariantCulture,
					"SELECT * FROM portal_wizardask WHERE wizardaskname = ? AND configid IN {0} AND (verticalid = ? OR verticalid = 0) ORDER BY configid DESC, verticalid DESC",
					Sql.InClause(hierarchy));
			using(DataTable table = Connection.ExecuteQuery(sql, name, hierarchy.VerticalId)) {
				if(table.IsEmpty())
					return null;
				int keyColumn = table.ToColumnIndex("wizardaskid");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
				table.Read(writer, new EntityReaderInfo<ProcessAsk> { KeyColumn = keyColumn });
				return writer.GetRootCollectionOrEmpty<ProcessAsk>().Filter();
			}
		}

		/// <summary>
		/// The record row is written through ExecuteQuery, whose result is disposed at once. Empty
		/// Parameters and TableCaptionName are stored as null, and the id fields are converted
		/// through the Sql helpers before binding.
		/// </summary>
		private void CreateItem(ProcessAskItem entity) {
			using(Connection.ExecuteQuery(
					"insert into portal_wizardask_records (wizardaskid, nr, type, maxrec, eventnr, parameters, tablecaptionname, processid, textgroupid, textid, refid) values (?,?,?,?,?,?,?,?,?,?,?)",
					entity.ProcessAskId, entity.ProcessAskItemId, entity.ItemType, entity.MaxRows, entity.EventNo, Sql.NullIfEmpty(entity.Parameters), Sql.NullIfEmpty(entity.TableCaptionName), Sql.CrmProcessId(entity.ProcessId), Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId), Sql.ActionId(entity.ActionId))) {
			}
		}
	}
}
