/*
 * Reads and writes menu items stored across several tables: the item row, a menu row for menus, a
 * menu-action row for actions, and numbered menu entries that name other items by label. Lookups
 * that take a hierarchy match rows whose config id is in the hierarchy and whose vertical id is 0
 * or the given vertical, and they prefer the highest config id for a label. A menu whose
 * extends-parent flag is set inherits the entries of the same-labelled item in a lower config, and
 * entry lookup and entry copying both walk that chain recursively. Create, CopyOrExtend and Delete
 * run inside a database transaction and record unit history, and Update also records history.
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
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using Key = update.Configuration.Dao.MenuItemKey;
using MenuItem = update.Configuration.Entities.MenuItem;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<MenuItem>), Scope = "$transient")]
	internal partial class MenuItemDao : SimpleDaoBase<MenuItem>
	{
		/// <summary>
		/// Loads every menu item of one config that is either global (vertical 0) or specific to
		/// the given vertical, together with its entries. The ORDER BY groups rows by label, places
		/// vertical-specific rows before vertical-0 rows for the same label, and orders entries by
		/// number.
		/// </summary>
		public override IEnumerable<MenuItem> Find(IConfigAndVerticalId configAndVertical)
		{
			// The writer collects the entities produced by EntityDataTools.Read; the root
			// collection is taken from it at the end.
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Two readers share one result row: "mi" builds the MenuItem keyed on column 0, and
			// "me" builds its MenuEntry children from the joined entry columns.
			var readInfos = EntityDataTools.PrepareRead(
				new EntityReaderInfo<MenuItem>
				{
					KeyColumn = 0,
					Alias = "mi"
				},
				new EntityReaderInfo<MenuEntry>
				{
					Alias = "me"
				}).TryBuildVerticalFilter(User.menu.label);

			// MenuItem columns live in three tables, so each mapped column is prefixed with the
			// alias of its own table in the SQL below; columns from other tables fall back to the
			// reader's alias ("mi" or "me").
			Func<EntityReaderInfo, EntityReaderColumnMapping, string> aliasBuilder = (r, c) =>
				{
					if (c.Column.SqlTable == "PORTAL_MENU") return "m";
					if (c.Column.SqlTable == "PORTAL_MENUACTION") return "ma";
					return r.Alias;
				};

			// The output column list is generated from the readers, so it must use the same
			// aliases that appear in the FROM and JOIN clauses here.
			string sql = String.Format(CultureInfo.InvariantCulture, @"SELECT {0}
FROM PORTAL_MENUITEM mi 
LEFT OUTER JOIN PORTAL_MENU m ON mi.menuid = m.menuid
LEFT OUTER JOIN PORTAL_MENUACTION ma ON ma.menuid = mi.menuid
LEFT OUTER JOIN PORTAL_MENUENTRY me ON mi.menuid = me.menuid
WHERE (mi.verticalid = ? OR mi.verticalid = 0) AND mi.configid = ?
ORDER BY mi.label, mi.verticalid DESC, me.nr",
				readInfos.SqlOutputColumns(aliasBuilder));

			// Parameters bind in the order of the placeholders: vertical id first, then config id.
			var foundEntries = Connection.ExecuteQuery(sql,
				configAndVertical.VerticalId,
				configAndVertical.ConfigId);

			// Filters the entry reader on the nr column; with the LEFT OUTER JOIN, a menu item
			// without entries still yields one row in which nr is DBNull.
			readInfos.At("me").Where(foundEntries.ToColumnIndex("nr").DBNullFilter());

			EntityDataTools.Read(foundEntries, writer, readInfos);

			// The collected items are passed through EnterpriseDifferentiator.Filter before being
			// returned.
			return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<MenuItem>());
		}

		/// <summary>
		/// Reads one menu item by id, with its menu, action and entry columns, using the same
		/// two-reader layout and alias mapping as Find. Returns null when no item row exists.
		/// </summary>
		public MenuItem ReadById(int id)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			var readInfos = EntityDataTools.PrepareRead(
				new EntityReaderInfo<MenuItem>
				{
					KeyColumn = 0,
					Alias = "mi"
				},
				new EntityReaderInfo<MenuEntry>
				{
					Alias = "me"
				}).TryBuildVerticalFilter(User.menu.label);

			Func<EntityReaderInfo, EntityReaderColumnMapping, string> aliasBuilder = (r, c) =>
			{
				if (c.Column.SqlTable == "PORTAL_MENU") return "m";
				if (c.Column.SqlTable == "PORTAL_MENUACTION") return "ma";
				return r.Alias;
			};

			string sql = String.Format(
CultureInfo.InvariantCulture,
@"SELECT {0}
FROM PORTAL_MENUITEM mi 
LEFT OUTER JOIN PORTAL_MENU m ON mi.menuid = m.menuid
LEFT OUTER JOIN PORTAL_MENUACTION ma ON ma.menuid = mi.menuid
LEFT OUTER JOIN PORTAL_MENUENTRY me ON mi.menuid = me.menuid
WHERE mi.menuid = ?
ORDER BY me.nr",
				readInfos.SqlOutputColumns(aliasBuilder));

			var foundEntries = Connection.ExecuteQuery(sql, id);

			// Returning here skips the reader setup when there are no rows, so the caller gets
			// null rather than an empty result.
			if (foundEntries.IsEmpty()) return null;

			readInfos.At("me").Where(foundEntries.ToColumnIndex("nr").DBNullFilter());

			EntityDataTools.Read(foundEntries, writer, readInfos);

			// The query is restricted to one menuid, so the collection holds at most that item.
			return writer.GetRootCollectionOrEmpty<MenuItem>().FirstOrDefault();
		}

		/// <summary>
		/// Finds the id of the item with this label in the hierarchy (vertical 0 or the current
		/// vertical), then loads it through ReadById. The scalar query takes the first row, and
		/// ORDER BY config id DESC makes that the highest config id: with matches in configs 1 and
		/// 4, config 4 wins.
		/// </summary>
		public MenuItem ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var idQuery = @"
				SELECT " + unit.menuid +
					 " FROM " + unit.sql + @"
				WHERE (" + cavid.verticalid + @" = 0 OR " + cavid.verticalid +" = ?)" + @"
				  AND " + cavid.configid + " IN " + Sql.InClause(hierarchy) + @"
				  AND label = ?
				ORDER BY " + cavid.configid + " DESC";

			// Parameters follow the placeholder order: vertical id, then label.
			var id = Connection.ExecuteQueryScalar(idQuery, hierarchy.VerticalId, name);

			// A DBNull scalar means no matching row, and null is returned.
			return id != DBNull.Value
				? ReadById(Convert.ToInt32(id, CultureInfo.CurrentCulture))
				: null;
		}

		/// <summary>
		/// Lists the menus, one per label, that contain an entry naming the given item. Rows are
		/// sorted by label and then config id descending, so the first row of each label carries
		/// the highest config id and the later rows with that label are skipped.
		/// </summary>
		public IList<IdAndName> FindReferencingMenus(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var found = new List<IdAndName>();

			var sql = @"
				SELECT DISTINCT item.*
				FROM " + unit.sql + " item" + @"
					JOIN " + PortalAccess.MenuEntrySqlName + " entry ON item." + unit.menuid + @" = entry.menuid
				WHERE entry.menuentry = ?
				  AND (item." + cavid.verticalid + @" = ? OR item." + cavid.verticalid + @" = 0)
				  AND item." + cavid.configid + " IN " + Sql.InClause(hierarchy) + @"
				ORDER BY item.label, item.configid DESC";

			// The in-clause holds the config ids inline, so only the entry name and the vertical
			// id are bound.
			DataTable reader = Connection.ExecuteQuery(sql, name, hierarchy.VerticalId);
			if (reader.IsEmpty()) return found;

			var previousLabel = String.Empty;
			foreach (DataRow row in reader.Rows)
			{
				var label = row.GetString(unit.labelName);
				// Relies on the ORDER BY: rows with equal labels are adjacent, so comparing
				// against the previous label is enough to drop duplicates. Example: (Main, cfg 3),
				// (Main, cfg 1), (Tools, cfg 1) yields Main with the cfg 3 id, then Tools.
				if (label != previousLabel)
				{
					found.Add(new IdAndName { Id = row.GetInt32(unit.menuidName), Name = label });
					previousLabel = label;
				}
			}

			return found;
		}

		/// <summary>
		/// Returns the entries of one menu in ascending entry-number order, or an empty collection
		/// when there are none.
		/// </summary>
		public IEntityCollection<MenuEntry> FindMenuEntries(int menuId)
		{
			DataTable reader = Connection.ExecuteQuery(@"
				SELECT *
				FROM " + PortalAccess.MenuEntrySqlName + " entry" + @"
				WHERE " + unit.menuid + @" = ?
				ORDER BY " + PortalAccess.MenuEntryNrName + " ASC", menuId);

			if (reader.IsEmpty()) return EntityCollection.Create<MenuEntry>();

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(reader, writer, new EntityReaderInfo<MenuEntry>());
			return writer.GetRootCollectionOrEmpty<MenuEntry>();
		}

		/// <summary>
		/// Builds the full entry list of a menu: inherited entries from the extended parent chain
		/// come first, then the menu's own entries are appended in number order.
		/// </summary>
		public IEntityCollection<MenuEntry> FindAllEntries(IConfigAndVerticalIdHierarchy hierarchy, int id)
		{
			IEntityCollection<MenuEntry> entries = FindParentEntries(hierarchy, id);
			foreach (MenuEntry entry in FindMenuEntries(id))
				entries.Add(entry);

			return entries;
		}

		/// <summary>
		/// Follows the extends-parent chain for one menu. When the flag is unset, or the menu row
		/// is missing, an empty collection is returned. Otherwise the same-labelled item with the
		/// next lower config id in the hierarchy is found, and its full entry list, which recurses
		/// through FindAllEntries, becomes the result.
		/// </summary>
		public IEntityCollection<MenuEntry> FindParentEntries(IConfigAndVerticalIdHierarchy hierarchy, int id)
		{
			IEntityCollection<MenuEntry> entries = EntityCollection.Create<MenuEntry>();
			using (DataTable reader = Connection.ExecuteQuery(@"
					SELECT " + cavid.configid + @", " + PortalAccess.ExtendsParentName + @"
					FROM " + unit.sql + @" item, " + PortalAccess.MenuSqlName + @" menu 
					WHERE item.menuid = ? AND item.menuid = menu.menuid", id))
			{
				// A missing extends-parent value is read as 0, so an absent flag counts as not
				// extending.
				if (reader.IsEmpty() ||
					reader.Rows[0].GetInt32(PortalAccess.ExtendsParentName, 0) == 0)
					return entries;

				// The menu's own config id becomes the upper bound: only items in strictly lower
				// config ids can serve as its parent, so each recursion step moves to a smaller
				// config id.
				var previousConfigId = reader.Rows[0].GetInt32(cavid.configidName);

				/* Get all menuitems with the same name which are defined within another config
				 * without the current configid and with a smaller configid and have a verticalid of 0 or of 
				 * the current verticalid */

				using (DataTable childReader = Connection.ExecuteQuery(@"
							SELECT menuid 
							FROM " + unit.sql + @"
							WHERE label IN (SELECT label FROM " + unit.sql + @" WHERE " + unit.menuid + @" = ?)
							  AND " + cavid.configid + @" IN " + Sql.InClause(hierarchy) + @"
							  AND " + cavid.configid + @" < ?
							  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + " = 0)" + @"
							ORDER BY " + cavid.configid + " DESC", id, previousConfigId, hierarchy.VerticalId))
				{
					if (!childReader.IsEmpty())
					{
						// Example: item 30 in config 5 extends, and the same label exists in
						// configs 3 and 1. DESC ordering picks config 3, whose FindAllEntries in
						// turn looks below config 3 if that item also extends.
						entries = FindAllEntries(hierarchy, childReader.Rows[0].GetInt32(unit.menuidName));
					}
					return entries;
				}
			}
		}

		/// <summary>
		/// Lists action items, one per label, whose menu-action row has a non-null action id.
		/// Duplicate labels are collapsed to the first row as in FindReferencingMenus, which is the
		/// row with the highest config id.
		/// </summary>
		public IList<IdAndName> FindMenuActions(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var found = new List<IdAndName>();

			var sql = @"
				SELECT DISTINCT item.*
				FROM " + unit.sql + " item" + @"
					JOIN " + PortalAccess.MenuActionSqlName + " ma ON item." + unit.menuid + @" = ma.menuid
				WHERE NOT ma." + PortalAccess.ActionIdName + @" IS NULL
				  AND (item." + cavid.verticalid + @" = ? OR item." + cavid.verticalid + @" = 0)
				  AND item." + cavid.configid + " IN " + Sql.InClause(hierarchy) + @"
				ORDER BY item.label, item.configid DESC";

			DataTable reader = Connection.ExecuteQuery(sql, hierarchy.VerticalId);
			if (reader.IsEmpty()) return found;

			var previousLabel = String.Empty;
			foreach (DataRow row in reader.Rows)
			{
				var label = row.GetString(unit.labelName);
				if (label != previousLabel)
				{
					found.Add(new IdAndName
					{
						Id = row.GetInt32(unit.menuidName),
						Name = label
					});
					previousLabel = label;
				}
			}

			return found;
		}

		/// <summary>
		/// Returns one item per label for the requested kind, or null when no row matches (an empty
		/// table, not an empty collection). Each query orders by label, config id DESC and vertical
		/// id DESC, so the first row of a label is the highest config and, within that, the
		/// vertical-specific row.
		/// </summary>
		public IEntityCollection<MenuItem> FindDistinctByType(IConfigAndVerticalIdHierarchy hierarchy, MenuItemType type)
		{
			// The in-clause is built once and shared by whichever query is chosen; the only bound
			// parameter is the vertical id.
			var configInClause = Sql.InClause(hierarchy);

			string selectSqlText;
			switch (type)
			{
				case MenuItemType.Application:
					selectSqlText = GetApplicationMenuQuery(configInClause);
					break;
				case MenuItemType.ApplicationAction:
					selectSqlText = GetApplicationActionQuery(configInClause);
					break;
				case MenuItemType.Context:
					selectSqlText = GetContextMenuQuery(configInClause);
					break;
				case MenuItemType.Action:
					selectSqlText = GetActionMenuQuery(configInClause);
					break;
				default:
					throw new ArgumentException("Invalid MenuItemType. Must be one of: Application, ApplicationAction, Context, Action");
			}

			DataTable table = Connection.ExecuteQuery(selectSqlText, hierarchy.VerticalId);
			if (table.IsEmpty()) return null;

			int menuidIndex = table.ToColumnIndex("menuid");
			int labelIndex = table.ToColumnIndex("label");

			// Keeps a row only when its label differs from the previous row's label. Example: (A,
			// cfg 5), (A, cfg 2), (B, cfg 2) keeps A from cfg 5 and B from cfg 2.
			Func<DataRow, DataRow, bool> filter = (row, previousRow) =>
				previousRow == null || !Object.Equals(previousRow[labelIndex], row[labelIndex]);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			// KeyColumn points at the menuid column found by name, because SELECT * gives no fixed
			// column position.
			EntityDataTools.Read(table, writer, new EntityReaderInfo<MenuItem>{ Filter = filter, KeyColumn = menuidIndex});
			return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<MenuItem>());
		}

		/// <summary>
		/// Context menus are menu rows whose leftframe is 0; leftframe is written from
		/// IsApplicationMenu by CreateMenuItem and Update.
		/// </summary>
		private static string GetContextMenuQuery(string configInClause)
		{
			return @"SELECT *
					FROM " + unit.sql + " item, " + PortalAccess.MenuSqlName + @" menu
					WHERE item.menuid = menu.menuid
					  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + @" = 0)
					  AND leftframe = 0
					  AND " + cavid.configid + " IN " + configInClause + " ORDER BY label, " + cavid.configid + " DESC, " + cavid.verticalid + " DESC";
		}

		/// <summary>
		/// Application menus are menu rows with a nonzero leftframe, that is, items stored with
		/// IsApplicationMenu set.
		/// </summary>
		private static string GetApplicationMenuQuery(string configInClause)
		{
			return @"SELECT *
					FROM " + unit.sql + " item, " + PortalAccess.MenuSqlName + @" menu
					WHERE item.menuid = menu.menuid
					  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + @" = 0)
					  AND leftframe <> 0
					  AND " + cavid.configid + " IN " + configInClause + " ORDER BY label, " + cavid.configid + " DESC, " + cavid.verticalid + " DESC";
		}

		/// <summary>
		/// Application actions are items with a nonzero leftframe that also have a menu-action row;
		/// the subquery only tests that such a row exists.
		/// </summary>
		private static string GetApplicationActionQuery(string configInClause)
		{
			return @"SELECT * FROM " + unit.sql + @"
					WHERE leftframe <> 0
						AND menuid in (select menuid from " + PortalAccess.MenuActionSqlName + @")
						AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + @" = 0)
						AND " + cavid.configid + " IN " + configInClause + " ORDER BY label, " + cavid.configid + " DESC, " + cavid.verticalid + " DESC";
		}

		/// <summary>
		/// Plain actions join the menu-action table and exclude rows whose leftframe equals 1.
		/// </summary>
		private static string GetActionMenuQuery(string configInClause)
		{
			return @"SELECT *
					FROM " + unit.sql + @" item, " + PortalAccess.MenuActionSqlName + @" action
					WHERE item.menuid = action.menuid
					  AND leftframe <> 1
					  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + @" = 0)
					  AND " + cavid.configid + " IN " + configInClause + " ORDER BY label, " + cavid.configid + " DESC, " + cavid.verticalid + " DESC";
		}

		/// <summary>
		/// Finds items whose menu action refers to a Process page reference whose "name" argument
		/// equals the given name. Only the config hierarchy filters the rows; vertical ids are not
		/// checked.
		/// </summary>
		public IEntityCollection<MenuItem> FindProcessUsages(string name, IConfigIdHierarchy hierarchy)
		{
			string verticalAndConfigIdInClause = Sql.InClause(hierarchy);

			string selectSqlText = 
@"SELECT mi.* FROM " + unit.sql + @" mi
				JOIN " + PortalAccess.MenuActionSqlName + @" ma ON ma.menuid = mi.menuid WHERE ma.refid IN
					(SELECT p.refid FROM " + PortalAccess.ReferenceName + @" p
					JOIN " + PortalAccess.ReferenceArgumentName + @" pa ON pa.refid = p.refid
						WHERE p.pagename = '"+ Reference.PortalPageName.Process +@"' AND pa.argname = 'name' AND pa.argvalue = ?) AND mi." + cavid.configid + " in "+ verticalAndConfigIdInClause + " ORDER BY mi.label";

			DataTable table = Connection.ExecuteQuery(selectSqlText, name);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<MenuItem>());
			return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<MenuItem>());
		}

		/// <summary>
		/// Builds a new MenuItem for the given kind and stores it through the entity overload. Both
		/// action kinds set ActionId to MenuAction.Unknown and take the action branch there; the
		/// Action kind also clears IsMainMenu.
		/// </summary>
		public MenuItem Create(string name, MenuItemType type, IConfigAndVerticalId configAndVerticalId, bool isMainMenu = true, UnitHistoryInfo history = null)
		{
			var menu = new MenuItem
			{
				Name = name,
				VerticalId = configAndVerticalId.VerticalId,
				ConfigId = configAndVerticalId.ConfigId,
				Visible = true,
				IsMainMenu = isMainMenu
			};
			bool isAction = false;

			switch (type)
			{
				case MenuItemType.Application:
					menu.Description = "Application-Menu: " + name;
					menu.IsApplicationMenu = true;
					break;
				case MenuItemType.ApplicationAction:
					menu.Description = "Application-Menu-Action: " + name;
					menu.IsApplicationMenu = true;
					menu.ActionId = MenuAction.Unknown;
					isAction = true;
					break;
				case MenuItemType.Context:
					menu.Description = "Context-Menu: " + name;
					menu.IsApplicationMenu = false;
					break;
				case MenuItemType.Action:
					menu.Description = "Menu-Action: " + name;
					menu.IsApplicationMenu = false;
					menu.ActionId = MenuAction.Unknown;
					menu.IsMainMenu = false;
					isAction = true;
					break;
				default:
					throw new ArgumentException("Invalid MenuItemType. Must be one of: Application, ApplicationAction, Context, Action");
			}

			return Create(menu, isAction, history);
		}

		/// <summary>
		/// Stores a new item unless one with the same label already exists in the entity's config
		/// for vertical 0 or its vertical; in that case the existing item is returned and nothing
		/// is written or committed. Action items get a menu-action row; the others get a menu row
		/// and their entries.
		/// </summary>
		public MenuItem Create(MenuItem entity, bool isAction = false, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				var id = (int?)Connection.ExecuteQueryScalar("SELECT " + unit.menuid + " FROM " + unit.sqlName
					+ " WHERE " + cavid.configid + " = ? AND ("
					+ cavid.verticalid + " = ? OR " + cavid.verticalid + " = 0) AND " + unit.labelName
					+ " = ?", entity.ConfigId, entity.VerticalId, entity.Name);

				if (id != null)
					return ReadById(id.Value);

				// Must run before the other inserts: it sets entity.Id from the identity insert,
				// and every following statement is keyed on that id.
				CreateMenuItem(entity);

				if (isAction)
				{
					Connection.ExecuteStatement(@"
						INSERT INTO " + PortalAccess.MenuActionSqlName + @" (" + unit.menuid + ", " + PortalAccess.ReferenceIdName + ") VALUES (?, ?)",
					entity.Id, Sql.ActionId(entity.ActionId));
				}
				else
				{
					Connection.ExecuteStatement(@"
						INSERT INTO " + PortalAccess.MenuSqlName + @" (" + unit.menuid + ", " + PortalAccess.MainMenuName + ", " + PortalAccess.DocumentGroupName + ", " 
							+ PortalAccess.TextNameForTextGroupId + ", " + PortalAccess.TextNameForTextId + ", " + PortalAccess.ExtendsParentName +")" +
						 "VALUES (?, ?, ?, ?, ?, ?)", 
						entity.Id, Sql.Value(entity.IsMainMenu), Sql.NullIfEmpty(entity.DocumentGroupName), Sql.TextGroupId(entity.CaptionTextGroupId), 
						Sql.TextId(entity.CaptionTextId), Sql.Value(entity.ExtendsParent));

					// Entries are only written for menus; an action item's Entries are ignored
					// here.
					if (entity.Entries != null && entity.Entries.Count > 0)
						UpdateMenuEntries(entity.Id, entity.Entries);
				}

				// The stored state is re-read inside the transaction, so history and the caller
				// see the values as saved in the database.
				entity = ReadById(entity.Id);
				Lib.UnitHistory.AddCreate(Connection, entity, history);
				transaction.Commit();

				return entity;
			}
		}

		/// <summary>
		/// Creates a new item in the first config of the hierarchy from an existing one. A copy
		/// duplicates the item, menu, action and the flattened entries of the whole extends chain;
		/// an extension uses the source name, copies only the item and menu rows, and sets the
		/// extends-parent flag, so entries are inherited at read time through FindParentEntries.
		/// </summary>
		public MenuItem CopyOrExtend(IConfigAndVerticalIdHierarchy hierarchy, int sourceId, bool extend, string nameOfCopy = null, UnitHistoryInfo history = null)
		{
			Permission.DemandCopyAccess(typeof(MenuItem));
			Permission.DemandCreateAccess(hierarchy);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				MenuItem entity = ReadById(sourceId);
				if (entity == null)
					return null;

				// An extension must keep the source's label, because the parent is found later by
				// matching labels in lower configs.
				if (String.IsNullOrEmpty(nameOfCopy) || extend)
				{
					nameOfCopy = entity.Name;
				}

				// Check whether there is already a menu item with the given name in the current config.
				IConfigAndVerticalId myHierarchy = hierarchy.First();
				// Unlike Create, this check needs an exact vertical match; an item of the same
				// label with vertical 0 does not stop the copy.
				object optResult = Connection.ExecuteQueryScalar(@"
					SELECT " + unit.menuid + " FROM " + unit.sqlName
					+ " WHERE " + cavid.configid + " = ? AND " + cavid.verticalid + " = ? AND " + unit.labelName + " = ?",
					myHierarchy.ConfigId, myHierarchy.VerticalId, nameOfCopy);

				// Returns the existing item without committing, so nothing from this call is kept.
				if (optResult != null)
					return ReadById((int)optResult);

				// Create a new menu item
				int newMenuItemId = CopyMenuItem(hierarchy, nameOfCopy, sourceId);
				// The extend flag is stored as the new menu's extends-parent value; when the
				// source has no menu row, the INSERT ... SELECT inserts nothing.
				CopyMenu(newMenuItemId, sourceId, extend);
				if (!extend)
				{
					IConfigAndVerticalId myConfAndVer = hierarchy.First();
					CopyMenuAction(myConfAndVer, newMenuItemId, sourceId);
					CopyMenuEntries(hierarchy, newMenuItemId, sourceId);
				}

				MenuItem result = ReadById(newMenuItemId);
				UnitHistory.AddCopy(Connection, result, entity, history);
				transaction.Commit();

				return result;
			}
		}

		/// <summary>
		/// Inserts the item row through an identity insert and assigns the generated id to the
		/// entity. The leftframe column receives IsApplicationMenu and the storage column receives
		/// ExternalKey.
		/// </summary>
		private void CreateMenuItem(MenuItem entity)
		{
			var sqlText = Sql.TextEntry(entity.TextGroupId, entity.TextId);

			var id = Connection.ExecuteIdentityInsert(unit.sqlName, unit.menuidName,
				unit.labelName + ", " + unit.descriptionName + ", " + unit.textgroupidName + ", " + unit.textidName + ", " + unit.visibleName + ", " + unit.ogName + ", " + unit.imageNameName + ", "
					+ PortalAccess.LeftFrameName + ", " + PortalAccess.StorageInformationName + ", " + cavid.configidName + ", " + cavid.verticalidName,
				"VALUES (", "?,?,?,?,?,?,?,?,?,?,?)",
				entity.Name, Sql.NullIfEmpty(entity.Description), sqlText.TextGroupId, sqlText.TextId,
				Sql.Value(entity.Visible), Sql.NullIfEmpty(entity.InfoAreaId), entity.ImageName,
				Sql.Value(entity.IsApplicationMenu), Sql.NullIfEmpty(entity.ExternalKey), entity.ConfigId, entity.VerticalId);

			entity.SetId(id);
		}

		/// <summary>
		/// Copies the source item row with INSERT ... SELECT, replacing only the label, vertical id
		/// and config id; the bound values follow the placeholder order name, vertical, config,
		/// then the source id in the WHERE clause.
		/// </summary>
		private int CopyMenuItem(IConfigAndVerticalIdHierarchy hierarchy, string name, int id)
		{
			Permission.DemandCopyAccess(typeof(MenuItem));
			Permission.DemandCreateAccess(hierarchy);

			return Connection.ExecuteIdentityInsert(unit.sqlName, unit.menuidName,
				unit.labelName + ", " + unit.descriptionName + ", " + unit.textgroupidName + ", " + unit.textidName + ", " + cavid.verticalidName + ", " + cavid.configidName +
					", " + unit.visibleName + ", " + unit.ogName + ", " + unit.imageNameName + ", " + PortalAccess.LeftFrameName + ", " + PortalAccess.StorageInformationName + ", " + User.menu.attrlist + 
					", " + PortalAccess.AlternateImageName + ", " + User.menu.quickLink + ", " + Attribute.ProcessId,
				"SELECT ", "?, " + unit.descriptionName + ", " + unit.textgroupidName + ", " + unit.textidName + ", ?, ?, "
					+ unit.visibleName + ", " + unit.ogName + ", " + unit.imageNameName + ", " + PortalAccess.LeftFrameName + ", " + PortalAccess.StorageInformationName + ", " + User.menu.attrlist + ", "
					+ PortalAccess.AlternateImageName + ", " + User.menu.quickLink + ", " + Attribute.ProcessId + " FROM " + unit.sql + " WHERE "
					+ unit.menuid + " = ?", name, hierarchy.VerticalId, hierarchy.ConfigId, id);
		}

		/// <summary>
		/// Copies the source menu row under the new id, setting the extends-parent flag to 1 or 0
		/// from the argument.
		/// </summary>
		private void CopyMenu(int id, int copyFromId, bool extendsParent)
		{
			Connection.ExecuteStatement(@"
				INSERT INTO " + PortalAccess.MenuSqlName + " (" + unit.menuid + ", " + PortalAccess.MainMenuName + ", " + PortalAccess.DocumentGroupName + ", "
					+ PortalAccess.TextNameForTextGroupId + ", " + PortalAccess.TextNameForTextId + ", " + PortalAccess.ExtendsParentName + ", " 
					+ PortalAccess.DefaultActionName + ")" +
				" SELECT ?, " + PortalAccess.MainMenuName + ", " + PortalAccess.DocumentGroupName + ", " + PortalAccess.TextNameForTextGroupId + ", "
					+ PortalAccess.TextNameForTextId + ", ?, " + PortalAccess.DefaultActionName + " FROM " + PortalAccess.MenuSqlName + " WHERE " 
					+ unit.menuid + " = ?", id, extendsParent ? 1 : 0, copyFromId);
		}
		
		/// <summary>
		/// Copies the source's menu-action row. When the source points at an action id above
		/// MenuAction.Unknown, that action is first copied into the target config by ActionDao and
		/// the new id is stored; otherwise the read value is stored unchanged.
		/// </summary>
		private void CopyMenuAction(IConfigAndVerticalId configAndVertical, int newMenuId, int copyFromMenuId)
		{
			DataTable reader = Connection.ExecuteQuery(
					@"SELECT " + PortalAccess.ActionIdName + @" 
						FROM " + PortalAccess.MenuActionSqlName + @" 
						WHERE " + unit.menuid + " = ?", copyFromMenuId);

			if (!reader.IsEmpty())
			{
				int actionid = reader.Rows[0].GetInt32(PortalAccess.ActionIdName, MenuAction.Unknown);
				if (actionid > MenuAction.Unknown)
				{
					var action = new ActionDao { Connection = Connection };
					actionid = action.Copy(actionid, configAndVertical);
				}

				// The INSERT ... SELECT yields one row for each source action row, each with the
				// new menu id and the action id chosen above.
				Connection.ExecuteStatement(@"
					INSERT INTO " + PortalAccess.MenuActionSqlName + " (" + unit.menuid + "," + PortalAccess.ActionIdName + @")
					SELECT ?, ? FROM " + PortalAccess.MenuActionSqlName +
					" WHERE " + unit.menuid + " = ?", newMenuId, Sql.ActionId(actionid), copyFromMenuId);
			}
		}

		/// <summary>
		/// Copies entries into the new menu, first those of every extended parent and then the
		/// source's own, shifting entry numbers so that the sets follow each other. Returns the
		/// offset for the next set: the offset passed in plus the number of entries copied.
		/// </summary>
		private int CopyMenuEntries(IConfigAndVerticalIdHierarchy hierarchy, int menuId, int copyFromMenuId)
		{
			int entryStart = 0;
			using (DataTable reader = Connection.ExecuteQuery(@"
					SELECT " + cavid.configid + @", " + PortalAccess.ExtendsParentName + @"
					FROM " + unit.sql + @" item, " + PortalAccess.MenuSqlName + @" menu 
					WHERE item.menuid = ? AND item.menuid = menu.menuid", copyFromMenuId))
			{
				if (!reader.IsEmpty() &&
					reader.Rows[0].GetInt32(PortalAccess.ExtendsParentName, 0) != 0)
				{
					var previousConfigId = reader.Rows[0].GetInt32(cavid.configidName);
					using (DataTable childReader = Connection.ExecuteQuery(@"
							SELECT menuid 
							FROM " + unit.sql + @"
							WHERE label IN (SELECT label FROM " + unit.sql + @" WHERE "
								+ unit.menuid + @" = ?)
							  AND " + cavid.configid + @" IN " + Sql.InClause(hierarchy) + @"
							  AND " + cavid.configid + @" < ?
							  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + " = 0)" + @"
							ORDER BY " + cavid.configid + " DESC", copyFromMenuId, previousConfigId, hierarchy.VerticalId))
					{
						if (!childReader.IsEmpty())
						{
							// Recurses into the parent with the next lower config id, and its
							// return value becomes the starting offset for this menu's entries.
							entryStart = CopyMenuEntries(hierarchy, menuId, childReader.Rows[0].GetInt32(unit.menuidName));
						}
					}
				}
			}

			// Get the entries of the menu which is copied
			using (DataTable checkReader = Connection.ExecuteQuery(
					"SELECT count(*) As EntryCount FROM " + PortalAccess.MenuEntrySqlName + @" 
						WHERE " + unit.menuid + " = ?", copyFromMenuId))
			{
				if (checkReader.IsEmpty())
					return entryStart;

				int entryCount = checkReader.Rows[0].GetInt32("EntryCount", 0);
				if (entryCount == 0)
					return entryStart;

				Connection.ExecuteStatement(@"
					INSERT INTO " + PortalAccess.MenuEntrySqlName + " (" + unit.menuid + "," + PortalAccess.MenuEntryNrName
						+ "," + PortalAccess.MenuEntryName + "," + Attribute.ProcessId + @")
					SELECT ?, " + PortalAccess.MenuEntryNrName + " + ?, " + PortalAccess.MenuEntryName + ", " + Attribute.ProcessId + " FROM " + PortalAccess.MenuEntrySqlName +
					" WHERE " + unit.menuid + " = ?", menuId, entryStart, copyFromMenuId);

				// Example: a parent with 2 entries returns 2, so the source's 3 entries are stored
				// with nr + 2, and 5 is returned to any caller further down the chain.
				return entryStart + entryCount;
			}
		}

		/// <summary>
		/// Deletes the item and all of its rows, and when no other item with that label remains in
		/// the hierarchy, removes or adjusts references to the label starting at the first config.
		/// Returns without action when the id is unknown.
		/// </summary>
		public void Delete(IConfigAndVerticalIdHierarchy hierarchy, int id, UnitHistoryInfo history = null)
		{
			MenuItem entity = ReadById(id);
			if (entity == null)
				return;

			Permission.DemandDeleteAccess(entity);

			var name = entity.Name;
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// Removes the referenced action through ActionDao before the menu-action row,
				// since the action id is read from that row.
				DeleteMenuAction(id);

				Connection.ExecuteStatement(@"
					DELETE FROM " + PortalAccess.MenuSqlName + @" 
						WHERE " + unit.menuid + @" = ?", id);

				Connection.ExecuteStatement(@"
					DELETE FROM " + PortalAccess.MenuEntrySqlName + @" 
						WHERE " + unit.menuid + @" = ?", id);

				Connection.ExecuteStatement(@"
					DELETE FROM " + unit.sql + @" 
						WHERE " + unit.menuid + @" = ?", id);

				// Check whether there are other references to the same unit in other configs
				string checkSqlText =
					@"SELECT " + unit.menuid + @" 
						FROM " + unit.sqlName + @"
						WHERE " + cavid.configid + " IN " + Sql.InClause(hierarchy) + @"
						AND (" + cavid.verticalidName + @" = ? OR " + cavid.verticalidName + @" = 0)
						AND " + unit.labelName + @" = ?";

				// References are only cleaned up once no item with that label is left in any
				// config of the hierarchy for vertical 0 or the current vertical.
				if (!Connection.Exists(checkSqlText, hierarchy.VerticalId, name))
				{
					DeleteReferences(hierarchy.First(), name);
				}
				Lib.UnitHistory.AddDelete(Connection, entity, history);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Deletes only the action referenced by the menu's action row; the menu-action row itself
		/// is kept.
		/// </summary>
		public void DeleteAction(int id)
		{
			Permission.DemandUpdateAccess(typeof(MenuItem));
			Permission.DemandDeleteAccess(typeof(MenuAction));
			DeleteActionInternal(id);
		}

		private void DeleteMenuAction(int menuId)
		{
			DeleteActionInternal(menuId);

			Connection.ExecuteStatement(@"
				DELETE FROM " + PortalAccess.MenuActionSqlName + @" 
					WHERE " + unit.menuidName + @" = ?", menuId);
		}

		/// <summary>
		/// Action ids of 0 or less are skipped, which also covers MenuAction.Unknown as returned by
		/// GetActionId.
		/// </summary>
		private void DeleteActionInternal(int menuId)
		{
			int actionId = GetActionId(menuId);
			if (actionId > 0)
			{
				var daoAction = new ActionDao { Connection = Connection };
				daoAction.Delete(actionId);
			}
		}

		/// <summary>
		/// Walks the config tree from the given config. In a config with no item of this label,
		/// entries naming the label are deleted and every child config is visited; in the first
		/// config that has such an item, that item's extends-parent flag is set to 0 and the walk
		/// stops on that branch.
		/// </summary>
		private void DeleteReferences(IConfigAndVerticalId configAndVertical, string name)
		{
			using (DataTable reader = Connection.ExecuteQuery(@"
						SELECT " + unit.menuid + @"
						FROM " + unit.sqlName + @" 
						WHERE " + cavid.configid + @" = ?
						  AND (" + cavid.verticalid + @" = ? OR " + cavid.verticalid + @" = 0) 
						  AND " + unit.labelName + @" = ?", configAndVertical.ConfigId, configAndVertical.VerticalId, name))
			{
				if (reader.IsEmpty())
				{
					DeleteMenuEntryReferences(configAndVertical, name);

					using (DataTable configReader = Connection.ExecuteQuery(@"
							SELECT " + cavid.configidName + " FROM " + PortalAccess.ConfigSqlName
						  +" WHERE " + PortalAccess.ParentIdName + " = ?",
						  configAndVertical.ConfigId))
					{
						// Check for references in child configs
						foreach (DataRow configRow in configReader.Rows)
						{
							DeleteReferences(new ConfigAndVerticalId
							{
								ConfigId = configRow.GetInt32(cavid.configidName),
								VerticalId = configAndVertical.VerticalId
							}, name);
						}
					}
					return;
				}

				// With several matches, the first row is used; the query has no ORDER BY, so which
				// one is not fixed.
				var foundMenuId = reader.Rows[0].GetInt32(unit.menuidName, -1);

				using (DataTable parentReader = Connection.ExecuteQuery("SELECT " + PortalAccess.ExtendsParentName + " FROM " + PortalAccess.MenuSqlName + " WHERE " + unit.menuid + @" = ?", foundMenuId))
				{
					if (!parentReader.IsEmpty())
					{
						Connection.ExecuteStatement("UPDATE " + PortalAccess.MenuSqlName + " SET " + PortalAccess.ExtendsParentName + @" = 0 WHERE " + unit.menuid + " = ?", foundMenuId);
					}
				}
			}
		}

		/// <summary>
		/// Removes every entry naming this label from menus in one config that belong to vertical 0
		/// or the given vertical.
		/// </summary>
		private void DeleteMenuEntryReferences(IConfigAndVerticalId configAndVertical, string name)
		{
			Connection.ExecuteStatement(@"
					DELETE FROM " + PortalAccess.MenuEntrySqlName + @" 
					WHERE " + PortalAccess.MenuEntryName + @" = ?
					  AND " + unit.menuidName + @" IN
							(SELECT " + unit.menuidName + @" 
							 FROM " +  unit.sqlName +" WHERE " + cavid.configidName + " = ? AND (" + cavid.verticalidName + " = 0 OR " + cavid.verticalidName + " = ?))",
						name, configAndVertical.ConfigId, configAndVertical.VerticalId);
		}

		/// <summary>
		/// Overwrites every stored column of the item, its menu row and its action row with the
		/// entity's values, then replaces all entries. An UPDATE that matches no row changes
		/// nothing, so a menu skips the action update and an action skips the menu update.
		/// </summary>
		public MenuItem Update(MenuItem entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);

			Connection.ExecuteStatement(@"
				UPDATE " + unit.sql + @" 
				SET " + unit.labelName + @" = ?,
					" + unit.descriptionName + @" = ?,
					" + unit.textgroupidName + @" = ?,
					" + unit.textidName + @" = ?,
					" + unit.visibleName + @" = ?,
					" + unit.ogName + @" = ?,
					" + unit.imageNameName + @" = ?,
					" + PortalAccess.LeftFrameName + @" = ?,
					" + PortalAccess.StorageInformationName + @" = ?,
					" + User.menu.attrlist + @" = ?,
					" + PortalAccess.AlternateImageName + @" = ?,
					" + User.menu.quickLink + @" = ?,
					" + Attribute.HotKey + @" = ?,
					" + Attribute.ProcessId + @" = ?
				WHERE " + unit.menuid + @" = ?", 
				Sql.NullIfEmpty(entity.Name), Sql.NullIfEmpty(entity.Description), 
				Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId), 
				Sql.Value(entity.Visible), Sql.NullIfEmpty(entity.InfoAreaId), Sql.NullIfEmpty(entity.ImageName), 
				Sql.Value(entity.IsApplicationMenu), Sql.NullIfEmpty(entity.ExternalKey), Sql.NullIfEmpty(entity.AttributeListName),
				Sql.NullIfEmpty(entity.AlternateImageName), Sql.NullIfEmpty(entity.QuickLinkContext), 
				Sql.NullIfEmpty(entity.HotKey), Sql.CrmProcessId(entity.ProcessId),
				entity.Id);

			UpdateMenu(entity);

			Connection.ExecuteStatement( @"
				UPDATE " + PortalAccess.MenuActionSqlName + @"
				SET " + PortalAccess.ActionIdName + " = ?"
				+ @" WHERE " + unit.menuidName + @" = ?", Sql.ActionId(entity.ActionId), entity.Id);

			// A null Entries collection leaves the menu with no entries, because the existing rows
			// are deleted before the null check.
			UpdateMenuEntries(entity.Id, entity.Entries);

			entity = ReadById(entity.Id);
			Lib.UnitHistory.AddUpdate(Connection, entity, history);

			return entity;

		}

		private void UpdateMenu(MenuItem entity)
		{
			Connection.ExecuteStatement(@"
				UPDATE " + PortalAccess.MenuSqlName + @"
				SET " + PortalAccess.MainMenuName + @" = ?,
					" + PortalAccess.DocumentGroupName + @" = ?, 
					" + PortalAccess.TextNameForTextGroupId + @" = ?,
					" + PortalAccess.TextNameForTextId + @" = ?, 
					" + PortalAccess.ExtendsParentName + @" = ?,
					" + PortalAccess.DefaultActionName + @" = ?
				WHERE " + unit.menuid + @" = ?", 
			Sql.Value(entity.IsMainMenu), Sql.NullIfEmpty(entity.DocumentGroupName), Sql.TextGroupId(entity.CaptionTextGroupId),
			Sql.TextId(entity.CaptionTextId), Sql.Value(entity.ExtendsParent), Sql.NullIfEmpty(entity.DefaultActionMenuName), 
			entity.Id);
		}

		/// <summary>
		/// Replaces the entries: all rows of the menu are deleted, then each entry is inserted with
		/// its MenuEntryId as the entry number.
		/// </summary>
		private void UpdateMenuEntries(int menuId, IEnumerable<MenuEntry> entries)
		{
			Connection.ExecuteStatement(@"
				DELETE " + PortalAccess.MenuEntrySqlName + @" 
				WHERE " + unit.menuid + " = ?", menuId);

			if (entries == null)
				return;

			foreach (var entry in entries)
			{
				Connection.ExecuteStatement(@"
				INSERT INTO " + PortalAccess.MenuEntrySqlName + @" (" + unit.menuid + "," + PortalAccess.MenuEntryNrName + ","
					+ PortalAccess.MenuEntryName + "," + Attribute.ProcessId + ") VALUES (?,?,?,?)",
					menuId, entry.MenuEntryId, entry.MenuItemName, Sql.CrmProcessId(entry.ProcessId));
			}
		}

		/// <summary>
		/// Returns the label of the item, or null when no row exists or the value is not a string.
		/// </summary>
		public string IdToName(int id)
		{
			var sqlText = "SELECT " + unit.labelName + " FROM " + unit.sqlName + " WHERE " + unit.menuid + " = ?";
			return Connection.ExecuteQueryScalar(sqlText, id) as string;
		}

		/// <summary>
		/// Looks up the id of the label within exactly one config, for vertical 0 or the given
		/// vertical; null or DBNull from the scalar query gives a null key.
		/// </summary>
		public Key NameToId(IConfigAndVerticalId source, string name)
		{
			object result = Connection.ExecuteQueryScalar(@"
				SELECT " + unit.menuidName + " FROM " + unit.sqlName + @"
				WHERE " + unit.labelName + @" = ?
				  AND " + cavid.configidName + @" = ?
				  AND (" + cavid.verticalidName + @" = 0 OR " + cavid.verticalidName + @" = ?)",
				 name, source.ConfigId, source.VerticalId);

			return result == DBNull.Value || result == null
				? null
				: new Key { UnitId = Convert.ToInt32(result, CultureInfo.CurrentCulture) };
		}

		/// <summary>
		/// True when the menu has any menu-action row, even one whose refid is null.
		/// </summary>
		public bool IsAction(int menuId)
		{
			using (var reader = Connection.ExecuteQuery(@"
						SELECT refid
						FROM " + PortalAccess.MenuActionSqlName + @" 
						WHERE " + unit.menuid + " = ?", menuId))
			{
				return !reader.IsEmpty();
			}
		}

		/// <summary>
		/// Returns the stored action id, or MenuAction.Unknown when no menu-action row exists or
		/// its action id is null.
		/// </summary>
		public int GetActionId(int menuId)
		{
			object action = Connection.ExecuteQueryScalar(
					@"SELECT " + PortalAccess.ActionIdName + @" 
						FROM " + PortalAccess.MenuActionSqlName + @" 
						WHERE " + unit.menuidName + " = ?", menuId);

			if (action == DBNull.Value || action == null)
				return MenuAction.Unknown;

			return Convert.ToInt32(action, CultureInfo.CurrentCulture);
		}
	}
}
