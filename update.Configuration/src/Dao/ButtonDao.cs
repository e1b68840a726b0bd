/*
 * Reads and writes buttons in portal_directbuttons, resolving which row applies for a config and
 * vertical, or for a hierarchy of configs. Hierarchy queries order by configid descending and then
 * verticalid descending, and keep the first match or the first row per name. Every write demands
 * permission and then records a UnitHistory entry. Deleting a button or only its action goes
 * through DeleteActionInternal, which reads the button's refid and deletes that action through an
 * ActionDao on the same connection. Create and Copy insert and then re-read the row, so the
 * returned entity carries the values as stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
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

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Entities.Button>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<Entities.Button>), Scope = "$transient")]
	class ButtonDao : SimpleDaoBase<Entities.Button>, IReadByNameDao<Entities.Button>
	{
		#region IReadByNameDao<Button> overrides

		public Entities.Button ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			// The extra condition and the name parameter are appended after the config and
			// vertical parameters in the private Find.
			var items = Find(configAndVertical, "portal_directbuttons.name = ?", name);
			if (items == null)
				return null;
			// SingleOrDefault throws if more than one button with this name survives Find's
			// vertical filter.
			return items.SingleOrDefault();
		}

		#endregion

		#region SimpleDaoBase<Button> overrides

		public override IEnumerable<Entities.Button> Find(IConfigAndVerticalId configAndVertical)
		{
			return Find(configAndVertical, null);
		}

		#endregion

		#region IReadByNameDao<Button> members

		/// <summary>
		/// Reads the button by name and returns the first one having the highest
		/// configuration level.
		/// </summary>
		public Entities.Button ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			// Sorting by configid descending puts the highest configuration level first, which
			// FirstOrDefault then returns; among equal config ids a specific vertical precedes vertical 0.
			var sql = @"SELECT * FROM portal_directbuttons WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " +
				Sql.InClause(hierarchy) + " AND name = ? ORDER BY configid DESC, verticalid DESC";
			// The parameter order, vertical id then name, matches the placeholders, because the IN
			// clause is inlined into the SQL text.
			var dataTable = Connection.ExecuteQuery(sql, hierarchy.VerticalId, name);

			if (dataTable.IsEmpty())
				return null;

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Entities.Button>());

			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter().FirstOrDefault();
		}

		/// <summary>
		/// This excludes the hierarchy's own config id. The result is therefore the highest-level
		/// definition of the name among the other configs in the hierarchy, with a specific
		/// vertical preferred over vertical 0.
		/// </summary>
		public Entities.Button ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var sql = @"select * from portal_directbuttons where name = ? and configid <> ? and configid in "
				+ Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";
			// Parameters follow the placeholders: name, the excluded config id, then vertical.
			var dataTable = Connection.ExecuteQuery(sql, name, hierarchy.ConfigId, hierarchy.VerticalId);

			if (dataTable.IsEmpty())
				return null;

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Entities.Button>());

			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter().FirstOrDefault();
		}

		#endregion
		#region IDataAccessObject<Button> members

		public Entities.Button ReadById(int id)
		{
			var dataTable = Connection.ExecuteQuery("SELECT * FROM portal_directbuttons WHERE portal_directbuttons.directbuttonid= ?", id);

			if (dataTable.IsEmpty())
				return null;

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Entities.Button>());

			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter().SingleOrDefault();
		}

		/// <summary>
		/// A missing id is a no-op. The linked action is deleted before the button row, and history
		/// receives the entity read before deletion.
		/// </summary>
		public void Delete(int id, UnitHistoryInfo history = null)
		{
			var entity = ReadById(id);
			if (entity != null)
			{
				Permission.DemandDeleteAccess(entity);

				DeleteActionInternal(id);
				Connection.ExecuteStatement("DELETE FROM portal_directbuttons WHERE directbuttonid = ?", id);

				UnitHistory.AddDelete(Connection, entity, history);
			}
		}

		/// <summary>
		/// Only the linked action is deleted. The change is recorded as an update of the button.
		/// </summary>
		public void DeleteAction(int id, UnitHistoryInfo history = null)
		{
			var entity = ReadById(id);
			if (entity != null)
			{
				Permission.DemandUpdateAccess(entity);

				DeleteActionInternal(id);

				UnitHistory.AddUpdate(Connection, entity, history);
			}
		}

		public Entities.Button Copy(Entities.Button entity, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(entity);

			// newEntity holds the source row as currently stored, not the copy. A source id that
			// no longer exists makes Copy return null.
			Entities.Button newEntity = ReadById(entity.Id);
			if (newEntity == null)
				return null;

			// Name, vertical, config and action id come from the passed entity, and every other
			// column is copied from the stored source row. The action row itself is not
			// duplicated.
			int id = Connection.ExecuteIdentityInsert(
				"portal_directbuttons",
				"directbuttonid",
				"name, verticalid, configid, imagename, textgroupid, textid, tableid, refid, menulabel, flags, hotkey, activity_menulabel, processid, description, helptextgroupid, helptextid",
				"SELECT ",
				"?, ?, ?, imagename, textgroupid, textid, tableid, ?, menulabel, flags, hotkey, activity_menulabel, processid, description, helptextgroupid, helptextid FROM portal_directbuttons WHERE directbuttonid = ?",
				entity.Name, entity.VerticalId, entity.ConfigId, Sql.ActionId(entity.ActionId), entity.Id);

			// History receives both the stored copy and the source.
			var copiedEntity = ReadById(id);
			UnitHistory.AddCopy(Connection, copiedEntity, newEntity, history);
			return copiedEntity;
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public Entities.Button Create(Entities.Button entity, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(entity);

			// Only name, vertical and config are inserted; the other columns are set later through
			// Update.
			int id = Connection.ExecuteIdentityInsert(
				"portal_directbuttons",
				"directbuttonid",
				"name, verticalid, configid",
				"VALUES (",
				"?,?,?)",
				entity.Name, entity.VerticalId, entity.ConfigId);

			entity = ReadById(id);
			UnitHistory.AddCreate(Connection, entity, history);
			return entity;
		}

		public void Update(Entities.Button entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);
			
			// Name, vertical and config are not changed here; the button is matched by id.
			Connection.ExecuteStatement(
				"UPDATE portal_directbuttons SET textgroupid = ?, textid = ?, imagename = ?, refid = ?, menulabel = ?, flags = ?, hotkey = ?, activity_menulabel = ?, processid = ?, description = ?, helptextgroupid = ?, helptextid = ? WHERE directbuttonid = ?",
				Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId), entity.ImageName, Sql.ActionId(entity.ActionId), Sql.NullIfEmpty(entity.MenuName), entity.Flags, entity.HotKey,
				entity.QueryStateMenuName, Sql.CrmProcessId(entity.ProcessId), entity.Description, Sql.TextGroupId(entity.HelpTextGroupId), Sql.TextId(entity.HelpTextId), entity.Id);

			UnitHistory.AddUpdate(Connection, entity, history);
		}

		#endregion

		#region Own members
		
		/// <summary>
		/// Rows from every level of the hierarchy are returned, ordered by name and then by
		/// precedence. An empty result returns null rather than an empty collection.
		/// </summary>
		public IEntityCollection<Entities.Button> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var sql = @"SELECT * FROM portal_directbuttons WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " +
				Sql.InClause(hierarchy) + " ORDER BY name, configid DESC, verticalid DESC";
			var dataTable = Connection.ExecuteQuery(sql, hierarchy.VerticalId);

			if (dataTable.IsEmpty())
				return null;

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Entities.Button>());

			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter();
		}

		public int GetActionId(int buttonId)
		{
			var scalar = Connection.ExecuteQueryScalar("SELECT refid FROM PORTAL_DIRECTBUTTONS WHERE directbuttonid = ?", buttonId);
			// A NULL refid means the button has no action, and this returns -1.
			if (scalar == DBNull.Value)
				return -1;
			return Convert.ToInt32(scalar, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This finds buttons whose action is a 'Process' page with a 'name' argument equal to the
		/// given name, limited to the config hierarchy. There is no vertical filter.
		/// </summary>
		public IEntityCollection<Entities.Button> FindProcessUsages(string name, IConfigIdHierarchy hierarchy)
		{
			string inClause = Sql.InClause(hierarchy);
			var sql = @"SELECT b.* FROM PORTAL_DIRECTBUTTONS b WHERE b.refid IN 
				(SELECT p.refid FROM PORTAL_PAGEREF p JOIN PORTAL_PAGEREF_ARGUMENTS pa ON pa.refid = p.refid
						WHERE p.pagename = 'Process' AND pa.argname = 'name' AND pa.argvalue = ?) AND b.configid in " +
						   inClause + " ORDER BY b.name";

			var table = Connection.ExecuteQuery(sql, name);
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<Entities.Button>());
			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter();
		}

		public IEnumerable<IdAndName> FindReferences(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			string inClause = Sql.InClause(hierarchy);
			// The three branches cover headers named by header type within a group, special
			// headers, and named headers within a group. Ordering puts the highest config and
			// specific vertical first within each prefix and name.
			var sql = @"SELECT hg.name AS prefix, ht.headertypename AS name, h.headerid AS id, h.configid, hg.verticalid FROM PORTAL_HEADER h 
JOIN PORTAL_HEADER_BUTTONS hb ON hb.headerid = h.headerid
JOIN PORTAL_HEADERTYPE ht ON ht.headertypeid = h.headertypeid
JOIN PORTAL_HEADERGROUP hg ON hg.headergroupid = h.headergroupid
WHERE hb.directbuttonname = ?
	AND hg.verticalid in (0,?)
	AND h.configid IN " + inClause + @"
UNION
-- special header
SELECT null AS prefix, h.headername AS name, h.headerid AS id, h.configid, h.verticalid FROM PORTAL_HEADER_SPECIAL h 
JOIN PORTAL_HEADER_BUTTONS hb ON hb.headerid = h.headerid
WHERE hb.directbuttonname = ?
	AND h.verticalid in (0,?)
	AND h.configid IN " + inClause + @"
UNION
-- special header within a header group
SELECT hg.name AS prefix, h.headername AS name, h.headerid AS id, h.configid, hg.verticalid FROM PORTAL_HEADER h 
JOIN PORTAL_HEADER_BUTTONS hb ON hb.headerid = h.headerid
JOIN PORTAL_HEADERGROUP hg ON hg.headergroupid = h.headergroupid
WHERE hb.directbuttonname = ?
	AND hg.verticalid in (0,?)
	AND h.configid IN " + inClause + @"
	AND h.headername IS NOT NULL
ORDER BY prefix, name, configid DESC, verticalid DESC";
			// The name and vertical parameters repeat once per union branch, in placeholder order.
			return
				Connection.ExecuteQuery(sql, name, hierarchy.VerticalId, name, hierarchy.VerticalId, name, hierarchy.VerticalId)
				.GetFirstIdForName("id", "name", "prefix");
		}

		public IEnumerable<IdAndName> FindByReferencedMenu(IConfigAndVerticalIdHierarchy hierarchy, string menuName)
		{
			// A button matches if either of its two menu label columns names the menu.
			var sql = @"
				SELECT name, directbuttonid
				FROM PORTAL_DIRECTBUTTONS
				WHERE configid IN " + Sql.InClause(hierarchy) + @"
				  AND (verticalid = 0 OR verticalid = ?)
				  AND (menulabel = ? or activity_menulabel = ?)
				ORDER BY name, configid DESC";

			var dataTable = Connection.ExecuteQuery(sql, hierarchy.VerticalId, menuName, menuName);
			return dataTable.GetFirstIdForName("directbuttonid", "name", null);
		}

		private IEnumerable<Entities.Button> Find(IConfigAndVerticalId configAndVertical, string addWhere, params object[] addDbParameters)
		{
			// The trailing space matters because "ORDER BY" is appended directly after. For
			// example, "portal_directbuttons.name = ?" becomes " AND portal_directbuttons.name = ?
			// ".
			addWhere = string.IsNullOrEmpty(addWhere) ? string.Empty : string.Format(CultureInfo.InvariantCulture, " AND {0} ", addWhere);

			// Config and vertical come first because their placeholders precede those of the extra
			// condition.
			var dbParameters = DbParameters.Create(configAndVertical.ConfigId, configAndVertical.VerticalId);
			if (addDbParameters != null && addDbParameters.Length > 0)
				dbParameters = dbParameters.Concat(DbParameters.Create(addDbParameters)).ToArray();

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			DataTable dataTable = Connection.ExecuteQuery(
				"SELECT * FROM portal_directbuttons WHERE portal_directbuttons.configid = ? AND (portal_directbuttons.verticalid = ? OR portal_directbuttons.verticalid = 0)" +
				addWhere + "ORDER BY portal_directbuttons.name, portal_directbuttons.verticalid DESC", dbParameters);

			// show only entries which have the lores verticalid when there's a name match of hires and lores
			var columnIndexId = dataTable.ToColumnIndex("directbuttonid");
			var columnIndexName = dataTable.ToColumnIndex("name");

			// Rows are sorted by name and then by verticalid descending, so a specific-vertical
			// row precedes a vertical-0 row of the same name. A row is kept if it is first, has
			// the same id as the previous row, or has a different name. For example, (id 7,
			// "Save", vertical 3) is kept, and the following (id 2, "Save", vertical 0) is
			// dropped.
			Func<DataRow, DataRow, bool> filter = (row, previousRow) =>
				previousRow == null || Equals(previousRow[columnIndexId], row[columnIndexId]) || !Equals(previousRow[columnIndexName], row[columnIndexName]);

			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<Entities.Button> { KeyColumn = columnIndexId, Filter = filter });

			return writer.GetRootCollectionOrEmpty<Entities.Button>().Filter();
		}

		private void DeleteActionInternal(int id)
		{
			var actionId = GetActionId(id);
			// Only a positive action id is deleted, so the -1 for "no action" is skipped. The new
			// ActionDao shares this connection.
			if (actionId > 0)
				new ActionDao { Connection = Connection }.Delete(actionId);
		}

		#endregion

	}
}
