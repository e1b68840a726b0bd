/*
 * Loads, creates, copies, updates and deletes expands stored in portal_tableconfig, together with
 * their child rows in portal_parenttable and portal_tableconfig_cond. Find runs three queries into
 * one shared entity writer. It filters the expands through EnterpriseDifferentiator, and
 * BuildExpands then attaches parent tables and conditions to their expand by id. Create, Copy,
 * Update and Delete each run inside a transaction on Connection and write a UnitHistory entry
 * before committing. Create, Copy and Update record the row as re-read through ReadById, while
 * Delete records the row it read before deleting. Name lookups search the configs of a hierarchy
 * through Sql.InClause and match both the given vertical and vertical 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using Expand = update.Configuration.Entities.Expand;
using ExpandCondition = update.Configuration.Entities.ExpandCondition;
using ExpandParentTable = update.Configuration.Entities.ExpandParentTable;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Registered with a transient scope, so each resolve of IFindDao&lt;Expand&gt; gets its own
	/// instance.
	/// </summary>
	[Export(typeof(IFindDao<Expand>), Scope = "$transient")]
	internal class ExpandDao : SimpleDaoBase<Expand>
	{
		/// <summary>
		/// Returns one expand per name for the exact config, with its parent tables and conditions
		/// attached; a name defined only for vertical 0 is still returned.
		/// </summary>
		public override IEnumerable<Expand> Find(IConfigAndVerticalId configAndVertical)
		{
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			var expands = Connection.ExecuteQuery(
				string.Concat(
					"SELECT * FROM portal_tableconfig WHERE configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY expandname, verticalid DESC"),
				new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId });

			var columnNameIndex = expands.ToColumnIndex("expandname");
			// The sort puts rows with the same expandname together and the highest verticalid
			// first, so keeping only a row whose name differs from the previous row keeps the
			// vertical-specific definition. For example, rows "AB" vertical 5 and "AB" vertical 0
			// produce only the vertical 5 expand.
			EntityDataTools.Read<Expand>(expands, entityWriter, (row, previousRow) => previousRow == null || !Equals(previousRow[columnNameIndex], row[columnNameIndex]));

			// The subquery matches both verticals, so children of vertical-0 rows skipped above
			// are read too; BuildExpands drops them because their expandid is not in its index.
			var reader = Connection.ExecuteQuery(
				"SELECT expandid, nr, parenttableid, relationname, tablecaptionname, linkid FROM portal_parenttable WHERE expandid IN (SELECT expandid FROM portal_tableconfig WHERE configid = ? AND (verticalid = ? or verticalid = 0)) ORDER BY expandid, nr",
				new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId });

			EntityDataTools.Read<ExpandParentTable>(reader, entityWriter);

			reader = Connection.ExecuteQuery(
				"SELECT expandid, nr, fieldid, fieldvalue, compare, alternatename, catvalid FROM portal_tableconfig_cond WHERE expandid IN (SELECT expandid FROM portal_tableconfig WHERE configid = ? AND (verticalid = ? or verticalid = 0)) ORDER BY expandid, nr",
				new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId });

			EntityDataTools.Read<ExpandCondition>(reader, entityWriter);

			// Only the expand collection is filtered and defaulted to empty; the parent and
			// condition collections stay null when their query returned no rows, which
			// BuildExpands accepts.
			var expandCollection = EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<Expand>());
			var parentCollection = entityWriter.GetRootCollectionOrNull<ExpandParentTable>();
			var conditionCollection = entityWriter.GetRootCollectionOrNull<ExpandCondition>();

			BuildExpands(expandCollection, parentCollection, conditionCollection);

			return expandCollection;
		}

		public IEnumerable<Expand> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			return DaoTools.Find<Expand>(this, hierarchy);
		}

		/// <summary>
		/// Passes a fixed column name, which FindByReferencedByName puts into the SQL text.
		/// </summary>
		public IEnumerable<IdAndName> FindByReferencedMenu(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			return FindByReferencedByName(hierarchy, "default_menu", name);
		}

		public IEnumerable<IdAndName> FindByReferencedTableCaption(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			return FindByReferencedByName(hierarchy, "tablecaptionname", name);
		}

		/// <summary>
		/// Joins expands to their parent-table rows, so an expand with several parent rows carrying
		/// the caption appears once per such row before GetFirstNames reads the table.
		/// </summary>
		public IEnumerable<IdAndName> FindByReferencedParentRelationTableCaption(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			return GetFirstNames(Connection.ExecuteQuery(
				string.Concat(
					"\r\n\t\t\t\tSELECT expand.expandid AS expandid, expand.expandname AS expandname\r\n\t\t\t\tFROM PORTAL_TABLECONFIG expand, PORTAL_PARENTTABLE parent\r\n\t\t\t\tWHERE expand.expandid = parent.expandid\r\n\t\t\t\t  AND expand.configid IN ",
					Sql.InClause(hierarchy),
					"\r\n\t\t\t\t  AND (expand.verticalid = 0 OR expand.verticalid = ?)\r\n\t\t\t\t  AND parent.tablecaptionname = ?\r\n\t\t\t\tORDER BY expand.expandname, expand.configid DESC"),
				hierarchy.VerticalId, name));
		}

		/// <summary>
		/// Returns null when an expand with this name already exists for the exact config and
		/// vertical, or when no table id can be resolved. Otherwise it returns the newly inserted
		/// expand.
		/// </summary>
		public Expand Create(IConfigAndVerticalId configAndVerticalId, string expandName, int tableId, UnitHistoryInfo history = null)
		{
			Security.Permission.DemandCreateAccess(typeof(Expand));
			Security.Permission.DemandCreateAccess(configAndVerticalId);

			Expand expand = null;

			using (var transaction = Connection.BeginTransaction())
			{
				// Exists matches only the exact vertical and config, so a same-named expand in
				// vertical 0 or in another config of the hierarchy does not block creation.
				if (!Exists(configAndVerticalId, expandName))
				{
					if (tableId < 0)
					{
						// A negative tableId means the table is looked up by its og value, taken
						// as the first two characters of the name (for example "XY" from "XY1").
						// Substring throws if the name is shorter than two characters.
						var og = expandName.Substring(0, 2);

						using (var dataTable = Connection.ExecuteQuery(
							"SELECT tableid FROM portal_table WHERE verticalid = ? AND og = ?",
							new object[] { configAndVerticalId.VerticalId, og }))
						{
							if (!dataTable.IsEmpty())
							{
								// If several tables share the og, the first row returned is used.
								tableId = dataTable.Rows[0].GetInt32("tableid");
							}
						}
					}

					// If the lookup found nothing, tableId is still negative. Nothing is inserted,
					// the transaction commits with no changes and null is returned.
					if (tableId >= 0)
					{
						using (var tableGroupingTable = Connection.ExecuteQuery(
							"SELECT og FROM portal_table WHERE tableid = ?",
							new object[] { tableId }))
						{
							// Rows[0] assumes the table id exists in portal_table.
							var tableGroupingValue = tableGroupingTable.Rows[0].GetString("og");

							// The table's og value seeds three columns: fieldgroupname,
							// tablecaptionname and headergroupname.
							int newId = Connection.ExecuteIdentityInsert("portal_tableconfig", "expandid",
								" verticalid, tableid, configid, expandname, fieldgroupname, tablecaptionname, headergroupname",
								"VALUES (",
								"?,?,?,?,?,?,?)",
								new object[] { configAndVerticalId.VerticalId, tableId, configAndVerticalId.ConfigId, expandName, tableGroupingValue, tableGroupingValue, tableGroupingValue});

							expand = ReadById(newId);

							UnitHistory.AddCreate(Connection, expand, history);
						}
					}
				}

				transaction.Commit();
			}

			return expand;
		}

		/// <summary>
		/// Looks up by expandid alone, with no config or vertical restriction; returns null when
		/// the row is missing or EnterpriseDifferentiator filters it out.
		/// </summary>
		public Expand ReadById(int id)
		{
			var dataTable = Connection.ExecuteQuery("select * from portal_tableconfig where expandid = ?", new object[] { id });
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, entityWriter, new EntityReaderInfo<Expand>());

			return EnterpriseDifferentiator
				.Filter(entityWriter.GetRootCollectionOrEmpty<Expand>())
				.FirstOrDefault();
		}

		/// <summary>
		/// Sorting by configid DESC makes FirstOrDefault pick the matching expand from the highest
		/// config id in the hierarchy that survives the filter.
		/// </summary>
		public Expand ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var commandText = string.Concat(
				"SELECT * FROM PORTAL_TABLECONFIG WHERE (verticalid = 0 OR verticalid = ?) AND configid IN ",
				Sql.InClause(hierarchy),
				" AND expandname = ? ORDER BY configid DESC");

			var dataTable = Connection.ExecuteQuery(commandText, hierarchy.VerticalId, name);

			if (dataTable.IsEmpty())
			{
				return null;
			}

			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, entityWriter, new EntityReaderInfo<Expand>());
			return EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<Expand>()).FirstOrDefault();
		}

		/// <summary>
		/// Excludes hierarchy.ConfigId itself, so this returns the definition from another config
		/// in the hierarchy. The highest configid wins, and within a config the vertical-specific
		/// row comes before vertical 0.
		/// </summary>
		public Expand ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var commandText = string.Concat(
				"select * from portal_tableconfig where expandname = ? and configid <> ? and configid in ",
				Sql.InClause(hierarchy),
				" and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc");

			var dataTable = Connection.ExecuteQuery(commandText, name, hierarchy.ConfigId, hierarchy.VerticalId);

			if (dataTable.IsEmpty())
			{
				return null;
			}

			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, entityWriter, new EntityReaderInfo<Expand>());
			return EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<Expand>()).FirstOrDefault();
		}

		/// <summary>
		/// A null name makes the copy keep the original expand's name.
		/// </summary>
		public Expand Copy(IConfigAndVerticalIdHierarchy configAndVerticalId, int expandId, UnitHistoryInfo history = null)
		{
			return Copy(configAndVerticalId, expandId, (string)null, history);
		}

		/// <summary>
		/// Returns null when the source expand does not exist, or when the target name already
		/// exists in the exact config and vertical.
		/// </summary>
		public Expand Copy(IConfigAndVerticalIdHierarchy configAndVerticalId, int expandId, string nameOfCopy, UnitHistoryInfo history = null)
		{
			Security.Permission.DemandCreateAccess(typeof(Expand));
			Security.Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				Expand originalExpand = ReadById(expandId);

				if (originalExpand == null)
				{
					return null;
				}

				if (String.IsNullOrEmpty(nameOfCopy))
				{
					nameOfCopy = originalExpand.Name;
				}

				// ReadByName searches the whole hierarchy. A match that comes from another config
				// or from vertical 0 does not block the copy, so the copy then overrides that
				// inherited definition.
				Expand existingExpand = ReadByName(configAndVerticalId, nameOfCopy);

				if (existingExpand != null && existingExpand.ConfigId == configAndVerticalId.ConfigId &&
					existingExpand.VerticalId == configAndVerticalId.VerticalId)
				{
					return null;
				}

				// INSERT ... SELECT copies every listed column from the source row except
				// vertical, config and name. The bound values follow the order of the
				// placeholders: vertical, config, name, then the source expandid.
				var newId = Connection.ExecuteIdentityInsert("portal_tableconfig", "expandid",
					"verticalid, tableid, configid, default_menu, expandname, fieldgroupname, tablecaptionname, headergroupname, attrlistname, defaultmenuaction, BottomContextMenu, ViewManagerObject, BreadCrumbTableId, BreadCrumbTableCaptionName, BreadCrumbLinkId, BreadCrumbRelationName, infoareadefaultmenu, description",
					"SELECT ", "?, tableid, ?, default_menu, ?, fieldgroupname, tablecaptionname, headergroupname, attrlistname, defaultmenuaction, BottomContextMenu, ViewManagerObject, BreadCrumbTableId, BreadCrumbTableCaptionName, BreadCrumbLinkId, BreadCrumbRelationName, infoareadefaultmenu, description FROM portal_tableconfig WHERE expandid = ?",
					configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, nameOfCopy, expandId);

				// Child rows are duplicated under the new expandid and keep their nr values.
				Connection.ExecuteStatement(
					"INSERT INTO portal_parenttable (expandid, nr, parenttableid, relationname, tablecaptionname, linkid) SELECT ?, nr, parenttableid, relationname, tablecaptionname, linkid FROM portal_parenttable WHERE expandid = ?",
					newId, expandId);

				Connection.ExecuteStatement(
					"INSERT INTO portal_tableconfig_cond (expandid, nr, fieldid, fieldvalue, compare, alternatename, catvalid) SELECT ?, nr, fieldid, fieldvalue, compare, alternatename, catvalid FROM portal_tableconfig_cond WHERE expandid = ?",
					newId, expandId);

				// The row is re-read so the history entry records the stored copy next to the
				// original.
				Expand newExpand = ReadById(newId);

				UnitHistory.AddCopy(Connection, newExpand, originalExpand, history);

				transaction.Commit();

				return newExpand;
			}
		}

		/// <summary>
		/// Rewrites the expand's columns and replaces its child rows: all existing parent-table and
		/// condition rows are deleted and the entity's collections are inserted again. Each child
		/// is written with its own ExpandId, so the items must already carry entity.Id.
		/// </summary>
		public void Update(Expand entity, UnitHistoryInfo history = null)
		{
			Security.Permission.DemandUpdateAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
				Connection.ExecuteStatement(
					"UPDATE portal_tableconfig SET default_menu = ?, fieldgroupname = ?, headergroupname = ?, tablecaptionname = ?, attrlistname = ?, defaultmenuaction = ?, BreadCrumbTableId = ?, BreadCrumbLinkId = ?, BreadCrumbTableCaptionName = ?, BreadCrumbRelationName = ?, BottomContextMenu = ?, ViewManagerObject = ?, infoareadefaultmenu = ?, description = ? WHERE expandid = ?",
					entity.DefaultMenuName, entity.FieldGroupName, entity.HeaderGroupName, entity.TableCaptionName, entity.AttributeListName,
					entity.DefaultActionMenuName, entity.BreadCrumbTableId, Sql.NullIfMin(entity.BreadCrumbLinkId), entity.BreadCrumbTableCaptionName,
					entity.BreadCrumbRelationName, entity.BottomContextMenuName, entity.ViewManagerObject, entity.InfoAreaDefaultMenuName,
					entity.Description, entity.Id);

				Connection.ExecuteStatement("DELETE FROM portal_parenttable WHERE expandid = ?", entity.Id);

				// ParentTables and Conditions may be null here. BuildExpands only creates
				// them when a row exists.
				foreach (var item in entity.ParentTables ?? Enumerable.Empty<ExpandParentTable>())
				{
					// Empty strings are stored as NULL. This changes the caller's items in place.
					if (string.IsNullOrEmpty(item.RelationName))
					{
						item.RelationName = null;
					}

					if (string.IsNullOrEmpty(item.TableCaptionName))
					{
						item.TableCaptionName = null;
					}

					Connection.ExecuteStatement(
						"INSERT INTO portal_parenttable (expandid, nr, parenttableid, relationname, tablecaptionname, linkid) VALUES (?,?,?,?,?,?)",
						item.ExpandId, item.ExpandParentTableId, item.ParentTableId, item.RelationName, item.TableCaptionName, item.LinkId);
				}

				Connection.ExecuteStatement("DELETE FROM portal_tableconfig_cond WHERE expandid = ?", entity.Id);

				foreach (var item in entity.Conditions ?? Enumerable.Empty<ExpandCondition>())
				{
					Connection.ExecuteStatement(
						"INSERT INTO portal_tableconfig_cond (expandid, nr, fieldid, fieldvalue, compare, alternatename, catvalid) VALUES (?,?,?,?,?,?, ?)",
						item.ExpandId, item.ExpandConditionId, item.FieldId, item.FieldValue, item.ComparisonOperator,
						item.AlternateExpandName, item.CatalogValueId);
				}

				// Re-reading gives the history entry the stored state; only the local variable is
				// reassigned, not the caller's reference.
				entity = ReadById(entity.Id);
				UnitHistory.AddUpdate(Connection, entity, history);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Permission is demanded only when the expand exists. A missing id commits an empty
		/// transaction, and the method returns true in every case that does not throw.
		/// </summary>
		public bool Delete(int expandId, UnitHistoryInfo history = null)
		{
			using (var transaction = Connection.BeginTransaction())
			{
				var expandToDelete = ReadById(expandId);

				if (expandToDelete != null)
				{
					Permission.DemandDeleteAccess(expandToDelete);

					// Child rows are removed before the expand row, so no parent-table or
					// condition rows are left pointing at the deleted expandid.
					Connection.ExecuteStatement("DELETE FROM portal_parenttable WHERE expandid = ?", expandId);
					Connection.ExecuteStatement("DELETE FROM portal_tableconfig_cond WHERE expandid = ?", expandId);
					Connection.ExecuteStatement("DELETE FROM portal_tableconfig WHERE expandid = ?", expandId);
					UnitHistory.AddDelete(Connection, expandToDelete, history);
				}

				transaction.Commit();
			}

			return true;
		}

		private bool Exists(IConfigAndVerticalId configAndVerticalId, string name)
		{
			return Connection.Exists("SELECT expandid FROM portal_tableconfig WHERE verticalid = ? AND configid = ? AND expandname = ?",
				new object[] { configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, name });
		}

		/// <summary>
		/// nameFieldName is concatenated into the SQL rather than bound, so only column names may
		/// be passed; the searched value is bound as a parameter. Rows are ordered by name and then
		/// by highest configid before GetFirstIdForName reads them.
		/// </summary>
		private IEnumerable<IdAndName> FindByReferencedByName(IConfigAndVerticalIdHierarchy hierarchy, string nameFieldName, string name)
		{
			return GetFirstNames(Connection.ExecuteQuery(
				string.Concat(
					"\r\n\t\t\t\tSELECT expandid, expandname\r\n\t\t\t\tFROM PORTAL_TABLECONFIG\r\n\t\t\t\tWHERE configid IN ",
					Sql.InClause(hierarchy),
					"\r\n\t\t\t\t\tAND (verticalid = 0 OR verticalid = ?)\r\n\t\t\t\t\tAND ",
					nameFieldName,
					" = ?\r\n\t\t\t\tORDER BY expandname, configid DESC"),
				hierarchy.VerticalId, name));
		}

		private static IEnumerable<IdAndName> GetFirstNames(DataTable dataTable)
		{
			return dataTable.GetFirstIdForName("expandid", "expandname");
		}

		/// <summary>
		/// Indexes expands by Id, so a later expand with the same Id replaces an earlier one.
		/// Children whose ExpandId is not indexed are ignored, and children are added in query
		/// order, which is by nr.
		/// </summary>
		private static void BuildExpands(IEnumerable<Expand> expands, IEnumerable<ExpandParentTable> parents, IEnumerable<ExpandCondition> conditions)
		{
			if (expands == null)
			{
				return;
			}

			var indexedExpands = new Dictionary<int, Expand>();

			foreach (var expand in expands)
			{
				indexedExpands[expand.Id] = expand;
			}

			if (parents != null)
			{
				foreach (var item in parents)
				{
					Expand expand;

					if (indexedExpands.TryGetValue(item.ExpandId, out expand))
					{
						// Collections are created on first use, so an expand without child rows
						// keeps null rather than an empty collection.
						if (expand.ParentTables == null)
						{
							expand.ParentTables = EntityCollection.Create<ExpandParentTable>();
						}

						expand.ParentTables.Add(item);
					}
				}
			}

			if (conditions != null)
			{
				foreach (var item in conditions)
				{
					Expand expand;

					if (indexedExpands.TryGetValue(item.ExpandId, out expand))
					{
						if (expand.Conditions == null)
						{
							expand.Conditions = EntityCollection.Create<ExpandCondition>();
						}

						expand.Conditions.Add(item);
					}
				}
			}
		}
	}
}
