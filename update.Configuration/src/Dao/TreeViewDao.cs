/*
 * Reads and writes tree views, each stored as one header row in portal_treeview plus node rows in
 * portal_treeview_table that share its treeviewid. The Find and Read methods run SQL and turn the
 * resulting DataTable into entities through an entity writer. Create, Copy, Update and Delete
 * demand permission first. They then change both tables inside one transaction and record a
 * unit-history entry before committing. The last two public methods list the trees whose nodes
 * name a given menu or table caption.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Lib.Extensions;
using TreeView = update.Configuration.Entities.TreeView;
using TreeViewNode = update.Configuration.Entities.TreeViewNode;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<TreeView>), Scope = "$transient")]
	class TreeViewDao : SimpleDaoBase<TreeView>
	{
		/// <summary>
		/// The LEFT OUTER JOIN keeps trees that have no node rows. The ordering keeps each tree's
		/// rows together, with the vertical-specific tree ahead of the vertical 0 one and its nodes
		/// in infoareanr order.
		/// </summary>
		public override IEnumerable<TreeView> Find(IConfigAndVerticalId configAndVertical)
		{
			// The aliases "tv" and "tvt" are the table aliases used in the query below, whose
			// column list comes from this reader info.
			var readerInfo = new EntityReaderInfo[]
			{
				new EntityReaderInfo<TreeView> { Alias = "tv" },
				new EntityReaderInfo<TreeViewNode> { Alias = "tvt", AutoAddChildren = false }
			}.PrepareRead().TryBuildVerticalFilter("treeviewname");

			var selectSql = $@"
SELECT {readerInfo.SqlOutputColumns()} FROM portal_treeview tv 
LEFT OUTER JOIN portal_treeview_table tvt ON tv.treeviewid = tvt.treeviewid
WHERE tv.configid = ? 
AND (tv.verticalid = ? OR tv.verticalid = 0)
ORDER BY tv.treeviewname, tv.verticalid DESC, tvt.infoareanr";
			// Parameters bind by position, so ConfigId and then VerticalId must follow the order
			// of the placeholders.
			var dataTable = Connection.ExecuteQuery(selectSql, configAndVertical.ConfigId, configAndVertical.VerticalId);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, readerInfo);
			return writer.GetRootCollectionOrEmpty<TreeView>();
		}

		/// <summary>
		/// Loads only tree headers, without nodes, across every config in the hierarchy. All
		/// matching rows are returned, so one name can appear once per config and vertical.
		/// </summary>
		public IEntityCollection<TreeView> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var readerInfo = new EntityReaderInfo[] {new EntityReaderInfo<TreeView> {Alias = "tv"}}.PrepareRead().TryBuildVerticalFilter("treeviewname");

			// For each name, rows come ordered by highest configid first, then vertical-specific
			// before vertical 0.
			var selectSql = $@"
					SELECT {readerInfo.SqlOutputColumns()} FROM portal_treeview tv
					WHERE tv.configid IN {Sql.InClause(hierarchy)}
						AND (tv.verticalid = ? OR tv.verticalid = 0)
					ORDER BY tv.treeviewname, tv.configid DESC, tv.verticalid DESC";
			// Only VerticalId is bound, because the config ids are written into the SQL by
			// Sql.InClause.
			var dataTable = Connection.ExecuteQuery(selectSql, hierarchy.VerticalId);
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, readerInfo);
			return writer.GetRootCollectionOrEmpty<TreeView>();
		}

		/// <summary>
		/// Returns the new treeviewid. The tree starts with one root node row that has infoareanr
		/// 0, parentinfoareanr 0, displaymax 1 and the same tableId as the header.
		/// </summary>
		public int Create(IConfigAndVerticalId configAndVerticalId, string name, int tableId, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(typeof(TreeView));
			Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				// The VALUES text is passed as a prefix and a remainder, with the four values
				// filling the placeholders in column order.
				var insertId = Connection.ExecuteIdentityInsert("portal_treeview", "treeviewid", "tableid, treeviewname, verticalid, configid",
					"VALUES (", " ?, ?, ?, ?)", tableId, name, configAndVerticalId.VerticalId, configAndVerticalId.ConfigId);
				Connection.ExecuteStatement("INSERT INTO portal_treeview_table (treeviewid, infoareanr, tableid, parentinfoareanr, displaymax) " +
					"VALUES (?, 0, ?, 0, 1)", insertId, tableId);
				// ReadById runs on the same connection inside the open transaction, so the history
				// sees the row that was just inserted.
				UnitHistory.AddCreate(Connection, ReadById(insertId), history);
				transaction.Commit();
				return insertId;
			}
		}

		/// <summary>
		/// An empty or null name falls back to the source tree's name. For example, copying tree 12
		/// with no name reads its treeviewname, and if no tree 12 exists the method returns -1
		/// before opening a transaction.
		/// </summary>
		public int Copy(IConfigAndVerticalId configAndVerticalId, int treeId, string name, UnitHistoryInfo history = null)
		{
			Permission.DemandCopyAccess(typeof(TreeView));
			Permission.DemandCreateAccess(configAndVerticalId);

			var result = -1;

			if (string.IsNullOrEmpty(name))
			{
				var dataTable = Connection.ExecuteQuery("SELECT treeviewname FROM portal_treeview WHERE treeviewid = ?", treeId);
				if (dataTable.IsEmpty())
					return -1;
				name = dataTable.Rows[0].GetString("treeviewname");
			}

			using (var transaction = Connection.BeginTransaction())
			{
				// A tree with the same name in the target config and vertical blocks the insert,
				// and result keeps its initial value of -1.
				var dataTable = Connection.ExecuteQuery("SELECT treeviewid FROM portal_treeview d WHERE configid = ? AND verticalid = ? AND treeviewname = ?",
					configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, name);

				if (dataTable.IsEmpty())
				{
					// INSERT … SELECT takes tableid, attrlistname and description from the source
					// row and replaces name, vertical and config with the target values.
					result = Connection.ExecuteIdentityInsert("portal_treeview", "treeviewid", "tableid, treeviewname, verticalid, configid, attrlistname, description",
						"SELECT ", "tableid, ?, ?, ?, attrlistname, description FROM portal_treeview WHERE treeviewid = ?",
						name, configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, treeId);
					// Copies every node column of the source tree, changing only treeviewid to the
					// new id.
					Connection.ExecuteStatement(@"INSERT INTO portal_treeview_table (
						treeviewid, infoareanr, tableid, menulabel, parentinfoareanr, displaymax, menulabelroot, flags, tablecaptionname, sortinfo, 
						RelationName, textgroupid, textid, fieldgroupname, filtername, linkid, SearchAndListName, InfoAreaCustomControl, RecordCustomControl, InfoAreaFormName, 
						RecordFormName, processid, filternameinfoarea) 
						SELECT ?, infoareanr, tableid, menulabel, parentinfoareanr, displaymax, menulabelroot, flags, tablecaptionname, sortinfo, RelationName, textgroupid, 
						textid, fieldgroupname, filtername, linkid, SearchAndListName, InfoAreaCustomControl, RecordCustomControl, InfoAreaFormName, RecordFormName, processid, filternameinfoarea
						FROM portal_treeview_table WHERE treeviewid = ?", result, treeId);
				}

				UnitHistory.AddCopy(Connection, ReadById(result), ReadById(treeId), history);
				transaction.Commit();
			}

			return result;
		}

		/// <summary>
		/// Nodes are replaced as a whole: all stored node rows are deleted and entity.Nodes is
		/// inserted again. On the header, only attrlistname and description change.
		/// </summary>
		public void Update(TreeView entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
				Connection.ExecuteStatement("DELETE FROM portal_treeview_table WHERE treeviewid = ?", entity.Id);
				Connection.ExecuteStatement("UPDATE portal_treeview SET attrlistname = ?, description = ? WHERE treeviewid = ?",
					entity.AttributeListName, entity.Description, entity.Id);

				foreach (var node in entity.Nodes)
				{
					// Each node is written with its own TreeViewId value. NullIfEmpty stores empty
					// strings as NULL. ExpandName goes to FieldGroupName, RecordWidget to
					// RecordCustomControl, and InfoAreaWidget to InfoAreaCustomControl.
					Connection.ExecuteStatement(@"INSERT INTO portal_treeview_table (treeviewid, infoareanr, tableid, menulabel, parentinfoareanr, displaymax, menulabelroot, flags, tablecaptionname, sortinfo, RelationName, FieldGroupName, textgroupid, textid, filtername, linkid, searchandlistname, RecordCustomControl, InfoAreaCustomControl, RecordFormName, InfoAreaFormName, processid, filternameinfoarea) " +
						"VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", node.TreeViewId, node.TreeViewNodeId, node.TableId, node.MenuName, node.ParentTreeViewNodeId, node.MaxRows, node.RootMenuName, node.Flags, node.TableCaptionName.NullIfEmpty(), node.SortInfo.NullIfEmpty(),
						node.RelationName.NullIfEmpty(), node.ExpandName.NullIfEmpty(), node.TextGroupId.TextGroupId(), node.TextId.TextId(), node.FilterName.NullIfEmpty(), node.LinkId, node.SearchAndListName.NullIfEmpty(), node.RecordWidget.NullIfEmpty(), node.InfoAreaWidget.NullIfEmpty(),
						node.RecordFormName.NullIfEmpty(), node.InfoAreaFormName.NullIfEmpty(), node.ProcessId.CrmProcessId(), node.FilterNameInfoArea.NullIfEmpty());
				}

				UnitHistory.AddUpdate(Connection, entity, history);
				transaction.Commit();
			}
		}

		/// <summary>
		/// An unknown id returns quietly before any permission check. The tree is loaded first so
		/// the permission check and the history have the full entity.
		/// </summary>
		public void Delete(int id, UnitHistoryInfo history = null)
		{
			var entity = ReadById(id);
			if (entity == null) return;
			Permission.DemandDeleteAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
				// Node rows are deleted before the header row they belong to.
				Connection.ExecuteStatement("DELETE FROM portal_treeview_table WHERE treeviewid = ?", id);
				Connection.ExecuteStatement("DELETE FROM portal_treeview WHERE treeviewid = ?", id);

				UnitHistory.AddDelete(Connection, entity, history);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Returns null when no header row has this id.
		/// </summary>
		public TreeView ReadById(int id)
		{
			var dataTable = Connection.ExecuteQuery("SELECT * FROM portal_treeview where treeviewid = ?", id);
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TreeView>());
			return writer.GetRootCollectionOrEmpty<TreeView>().FirstOrDefault();
		}

		/// <summary>
		/// Returns an empty collection when the tree has no nodes. The query sets no row order.
		/// </summary>
		public IEntityCollection<TreeViewNode> ReadNodesById(int id)
		{
			var dataTable = Connection.ExecuteQuery("SELECT * FROM portal_treeview_table where treeviewid = ?", id);
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TreeViewNode>());
			return writer.GetRootCollectionOrEmpty<TreeViewNode>();
		}

		public TreeView ReadByName(IConfigAndVerticalId configAndVerticalId, string name)
		{
			// Both the vertical-specific and the vertical 0 tree can match; ordering by verticalid
			// descending makes FirstOrDefault return the vertical-specific one.
			var dataTable = Connection.ExecuteQuery(@"
				SELECT *
				FROM portal_treeview
				WHERE configid = ?
					AND (verticalid = ? OR verticalid = 0)
					AND treeviewname = ?
				ORDER BY verticalid DESC", configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, name);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TreeView>());
			return writer.GetRootCollectionOrEmpty<TreeView>().FirstOrDefault();
		}

		/// <summary>
		/// Looks only in the hierarchy's other configs, because the current ConfigId is excluded.
		/// With configs 1, 3 and 7 and ConfigId 7, a match in config 3 wins over one in config 1,
		/// and within a config the vertical-specific row wins.
		/// </summary>
		public TreeView ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var sql = "SELECT * FROM portal_treeview where treeviewname = ? and configid <> ? and configid in " +
				Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";
			var dataTable = Connection.ExecuteQuery(sql, name, hierarchy.ConfigId, hierarchy.VerticalId);
			// The empty case returns here, so First below always has a row.
			if (dataTable.IsEmpty()) return null;

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TreeView>());
			return writer.GetRootCollectionOrEmpty<TreeView>().First();
		}

		#region Referenced interface

		/// <summary>
		/// A node matches when either its menu label or its root menu label equals menuName.
		/// </summary>
		public IEnumerable<IdAndName> FindByReferencedMenu(IConfigAndVerticalIdHierarchy hierarchy, string menuName)
		{
			return FindByReferencedByName(hierarchy, menuName, "menulabel", "menulabelroot");
		}

		public IEnumerable<IdAndName> FindByReferencedTableCaption(IConfigAndVerticalIdHierarchy hierarchy, string tableCaptionName)
		{
			return FindByReferencedByName(hierarchy, tableCaptionName, "tablecaptionname");
		}

		/// <summary>
		/// Builds one "treetable.column = ?" test per field name, joined with OR. A tree with
		/// several matching nodes yields several rows.
		/// </summary>
		private IEnumerable<IdAndName> FindByReferencedByName(IConfigAndVerticalIdHierarchy hierarchy, string name, params string[] treeTableFieldNames)
		{
			var selectSql = $@"
				SELECT treeview.treeviewname, treeview.treeviewid
				FROM PORTAL_TREEVIEW treeview, PORTAL_TREEVIEW_TABLE treetable
				WHERE treeview.treeviewid = treetable.treeviewid
					AND ({string.Join(" OR ", treeTableFieldNames.Select(n => "treetable." + n + " = ?"))})
					AND (treeview.verticalid = 0 OR treeview.verticalid = ?)
					AND treeview.configid IN {Sql.InClause(hierarchy)}
				ORDER BY treeview.treeviewname, treeview.configid DESC, treeview.verticalid DESC";

			// Parameters follow the placeholder order: name once per field, then VerticalId. With
			// two fields the array is [name, name, verticalId].
			var dataTable = Connection.ExecuteQuery(selectSql, treeTableFieldNames.Select(n => (object)name).Concat(new object[] { hierarchy.VerticalId }).ToArray());
			return GetFirstNames(dataTable);
		}

		/// <summary>
		/// Receives the rows ordered by name, then highest configid, then vertical-specific first.
		/// </summary>
		static IEnumerable<IdAndName> GetFirstNames(DataTable dataTable)
		{
			return dataTable.GetFirstIdForName("treeviewid", "treeviewname");
		}

		#endregion Referenced interface
	}
}
