/*
 * Reads and writes field groups in PORTAL_FIELDGROUP, their info rows in PORTAL_FIELDGROUP_INFO
 * and, on copy and delete, their controls in PORTAL_FIELDGROUP_CONTROL. Reads build a column list
 * with EntityDataTools.PrepareRead, join group and info rows across a configuration hierarchy, and
 * turn the rows into entities through an entity writer and GetEntities. Create, Copy and Extend
 * check permissions first, then work inside a connection transaction, re-read the new row with
 * ReadById and log it to UnitHistory before committing. The public deletes all run through the
 * private Delete(string), which removes controls, then info rows, then groups.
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
using update.Lib.Contracts.Annotations;
using FieldGroup = update.Configuration.Entities.FieldGroup;
using FieldControl = update.Configuration.Entities.FieldControl;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<FieldGroup>), Scope = "$transient")]
	internal class FieldGroupDao : SimpleDaoBase<FieldGroup>
	{
		/// <summary>
		/// Widens the single config and vertical pair to its hierarchy, so groups defined in parent
		/// configurations are returned too.
		/// </summary>
		public override IEnumerable<FieldGroup> Find(IConfigAndVerticalId configAndVertical)
		{
			return Find(ConfigAndVerticalIdHierarchy.From(configAndVertical));
		}

		public IEnumerable<FieldGroup> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			IList<EntityReaderInfo> infos = EntityDataTools.PrepareRead(
				new EntityReaderInfo<FieldGroup>() {Alias = "fg"},
				new EntityReaderInfo<FieldGroupInfo>() {Alias = "fgi", AutoAddChildren = false}
			).TryBuildVerticalFilter("name");

			// Vertical 0 rows are generic and match any vertical; within each name, rows of the
			// most specific configuration and vertical come first.
			var query = string.Format(CultureInfo.InvariantCulture,
				"SELECT {0} FROM portal_fieldgroup fg" +
				"\r\nLEFT OUTER JOIN portal_fieldgroup_info fgi ON fg.groupid = fgi.groupid" +
				"\r\nWHERE (fg.verticalid = ? OR fg.verticalid = 0) AND fg.configid IN {1} " +
				"\r\nORDER BY fg.name, fg.configid DESC, fg.verticalid DESC, fgi.infoid DESC",
				infos.SqlOutputColumns(),
				hierarchy.InClause()
			);

			// The writer is filled before the using block ends and disposes the table.
			using (var table = Connection.ExecuteQuery(query, hierarchy.VerticalId))
			{
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(table, writer, infos);
				return GetEntities(writer);
			}
		}

		[NotNull]
		public IList<FieldGroup> FindExtendedGroups(IConfigAndVerticalIdHierarchy hierarchy, string name, int configurationId)
		{
			// Starts at the level of the group's own configuration and walks upward. Each step
			// takes the nearest same-named group above the current level, adds it, and stops when
			// none is found or when that group does not extend its parent. Example: a group at
			// config 3 whose config 2 namesake extends, and whose config 1 namesake does not,
			// gives [config 2 group, config 1 group]. The result is never null, only empty.
			hierarchy = hierarchy.SkipUntil(configurationId);

			var result = new List<FieldGroup>();

			while (hierarchy.Parent != null)
			{
				var parentFieldGroup = ReadByName(hierarchy.Parent, name);
				if (parentFieldGroup == null)
					break;
				result.Add(parentFieldGroup);
				if (!parentFieldGroup.ExtendsParent)
					break;
				// Jumps to the found group's level, which may skip intermediate configurations
				// that have no group of this name.
				hierarchy = hierarchy.SkipUntil(parentFieldGroup.ConfigId);
			}

			return result;
		}

		public IEnumerable<FieldGroup> FindByName([NotNull] IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			if (hierarchy == null)
				throw new ArgumentNullException("hierarchy");

			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			var infos = EntityDataTools.PrepareRead(
				new EntityReaderInfo<FieldGroup>() {Alias = "fg"},
				new EntityReaderInfo<FieldGroupInfo>() {Alias = "fgi", AutoAddChildren = true}
				).TryBuildVerticalFilter("name");

			string query = string.Format(CultureInfo.InvariantCulture,
				"select {0} from portal_fieldgroup fg left outer join portal_fieldgroup_info fgi on fg.groupid = fgi.groupid " +
				"where fg.name = ? and fg.configid in " + hierarchy.InClause() +
				" and (fg.verticalid = ? or fg.verticalid = 0) order by fg.configid desc, fg.verticalid desc",
				infos.SqlOutputColumns()
				);
			var table = Connection.ExecuteQuery(query, name, hierarchy.VerticalId);

			// Returns null rather than an empty collection when nothing matches, so ReadByName and
			// ReadNextParent check for null.
			if (table.IsEmpty())
				return null;

			EntityDataTools.Read(table, writer, infos);
			return GetEntities(writer);
		}

		public FieldGroup Create(IConfigAndVerticalId configAndVerticalId, string groupName, int tableId, UnitHistoryInfo history = null, bool publish = false)
		{
			// Create access on the type is always required; publishing requires the Publish right
			// instead of create access on the configuration.
			Permission.DemandCreateAccess(typeof(FieldGroup));
			if (publish)
				Permission.DemandAccess(typeof(FieldGroup), "Publish");
			else
				Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				// Returns null, leaving the transaction uncommitted, when the configuration
				// already has a group of this name for this vertical or for vertical 0.
				if (
					Connection.Exists(
						"SELECT groupid FROM PORTAL_FIELDGROUP WHERE configid = ? AND (verticalid = 0 OR verticalid = ?) AND name = ?",
						configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, groupName
					))
					return null;

				// A negative tableId marks the group as multidimensional and adds no info row.
				// Example: tableId 5 stores multidimensional 0 and one info row (newId, 1, 5).
				var multiDim = tableId >= 0 ? 0 : 1;
				var insertResult = Connection.ExecuteIdentityInsert("PORTAL_FIELDGROUP",
					"groupid", "configid, verticalid, name, multidimensional", "VALUES (", "?,?,?,?)",
					configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, groupName, multiDim
				);

				if (tableId >= 0)
				{
					Connection.ExecuteStatement(
						"INSERT INTO PORTAL_FIELDGROUP_INFO (groupid,infoid,tableid) VALUES (?,1,?)",
						insertResult, tableId
					);
				}

				// Read back inside the transaction so the history entry records the row as stored.
				var newFieldGroup = ReadById(insertResult);

				UnitHistory.AddCreate(Connection, newFieldGroup, history);
				transaction.Commit();

				return newFieldGroup;
			}
		}

		public FieldGroup Copy(IConfigAndVerticalIdHierarchy hierarchy, int id, string nameOfCopy)
		{
			Permission.DemandCopyAccess(typeof(FieldGroup));
			Permission.DemandCreateAccess(hierarchy);

			using (var transaction = Connection.BeginTransaction())
			{
				// get fg-parameter values to copy
				FieldGroup old = ReadById(id);
				if (old == null)
					return null;
				string oldName = old.Name;
				int oldConfigId = old.ConfigId;
				bool oldExtendsParent = old.ExtendsParent;

				// remember id's of child entities to also copy
				if (string.IsNullOrEmpty(nameOfCopy))
					nameOfCopy = oldName;
				var idsToCopy = new List<int>();
				if (oldExtendsParent)
					idsToCopy.AddRange(FindExtendedGroups(hierarchy, oldName, oldConfigId).Select(fg => fg.Id));

				// check: (a) we're not copying something over itself and (b) that new does not exist yet
				bool renameCopy = oldName == nameOfCopy & oldExtendsParent && oldConfigId == hierarchy.ConfigId;
				// Unlike Create, this check compares the vertical exactly and does not count
				// vertical 0 rows.
				if (!renameCopy && Connection.Exists("SELECT groupid FROM portal_fieldgroup WHERE configid = ? AND verticalid = ? AND name = ?",
					hierarchy.ConfigId, hierarchy.VerticalId, nameOfCopy))
					return null;

				// In the replace case the new row first gets a GUID suffix so it does not collide
				// with the source's name until the source is deleted.
				string name = renameCopy ? nameOfCopy + Guid.NewGuid() : nameOfCopy;

				// copy the fg table record; newId from identity transaction
				int newId = Connection.ExecuteIdentityInsert("PORTAL_FIELDGROUP",
					"groupid", "configid, verticalid, name, multidimensional, additionalfields, description", "SELECT ",
					"?, ?, ?, multidimensional, additionalfields, description FROM PORTAL_FIELDGROUP WHERE groupid = ?",
					hierarchy.ConfigId, hierarchy.VerticalId, name, id
				);

				// Copy fgi records to the new fg
				Connection.ExecuteStatement(
					"INSERT INTO PORTAL_FIELDGROUP_INFO (groupid,infoid,tableid) SELECT ?, infoid, tableid FROM PORTAL_FIELDGROUP_INFO WHERE groupid = ?",
					newId, id
				);

				// The source id comes first so its controls win over those of the groups it
				// extends, because CopyFieldControls keeps only the first row for each control id.
				CopyFieldControls(hierarchy, new[] {id}.Concat(idsToCopy), newId);

				if (renameCopy)
				{
					// Removes the source's controls, info rows and row, after which the copy takes
					// over the original name. Example: "Addr" in config 4 copied into config 4
					// with an empty name becomes "Addr" plus a GUID, the source is deleted, and
					// the copy is renamed back to "Addr".
					Delete(string.Format(CultureInfo.CurrentCulture, " WHERE groupid={0}", id));
					Connection.ExecuteStatement("UPDATE portal_fieldgroup SET name = ? WHERE groupid = ?", nameOfCopy, newId);
				}

				var result = ReadById(newId);

				UnitHistory.AddCopy(Connection, result, old);
				transaction.Commit();
				return result;
			}
		}

		/// <summary>
		/// Makes a new group in the given configuration from the source's columns and info rows,
		/// with extendsparent set to 1. Unlike Copy, it copies no controls. It returns null when
		/// the source is missing or the name is already used for this exact configuration and
		/// vertical.
		/// </summary>
		public FieldGroup Extend(IConfigAndVerticalId configAndVerticalId, int id, string nameOfCopy, bool publish = false)
		{
			Permission.DemandCopyAccess(typeof(FieldGroup));
			if (publish)
				Permission.DemandAccess(typeof(FieldGroup), "Publish");
			else
				Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				// get original record
				var originalFieldGroup = ReadById(id);
				if (originalFieldGroup == null)
					return null;

				// check that new name is unique
				if (string.IsNullOrEmpty(nameOfCopy))
					nameOfCopy = originalFieldGroup.Name;
				if (Connection.Exists("SELECT groupid FROM portal_fieldgroup WHERE name = ? AND configid = ? AND verticalid = ?", nameOfCopy, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId))
					return null;

				// create new record by inserting copy with new name, reading new id
				var newId = Connection.ExecuteIdentityInsert("PORTAL_FIELDGROUP", "groupid",
					"configid, verticalid, name, multidimensional, additionalfields, description, extendsparent", "SELECT ",
					"?, ?, ?, multidimensional, additionalfields, description, 1 FROM PORTAL_FIELDGROUP WHERE groupid = ?",
					configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, nameOfCopy, id);

				// copy the fgi records of original
				Connection.ExecuteStatement("INSERT INTO PORTAL_FIELDGROUP_INFO (groupid,infoid,tableid) SELECT ?, infoid, tableid FROM PORTAL_FIELDGROUP_INFO WHERE groupid = ?",
					newId, id);

				var result = ReadById(newId);

				UnitHistory.AddCopy(Connection, result, originalFieldGroup);
				transaction.Commit();
				return result;
			}
		}

		public FieldGroup Update(FieldGroup entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);

			// Only the description is written; any other changed property of the entity is not
			// stored.
			Connection.ExecuteQuery("UPDATE portal_fieldgroup SET description = ? WHERE groupid = ?", entity.Description, entity.Id);

			// The returned entity is the freshly read row, not the instance passed in.
			entity = ReadById(entity.Id);
			UnitHistory.AddUpdate(Connection, entity, history ?? new UnitHistoryInfo { Text = "Updated description" });
			return entity;
		}

		public void Delete(int id, UnitHistoryInfo history = null)
		{
			using (var transaction = Connection.BeginTransaction())
			{
				// The permission check runs against the stored row. An unknown id does nothing and
				// commits nothing.
				var fg = ReadById(id);
				if (fg != null)
				{
					Permission.DemandDeleteAccess(fg);
					Delete(string.Format(CultureInfo.CurrentCulture, " WHERE groupid={0}", id));
					UnitHistory.AddDelete(Connection, fg, history);
					transaction.Commit();
				}
			}
		}

		public void Delete(IConfigAndVerticalId configAndVerticalId)
		{
			Permission.DemandDeleteAccess(typeof(FieldGroup));
			Permission.DemandDeleteAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				// Removes only groups whose configuration and vertical both match exactly.
				// Vertical 0 groups stay unless the vertical itself is 0.
				Delete(string.Format(CultureInfo.CurrentCulture, " WHERE configid={0} AND verticalid={1}", configAndVerticalId.ConfigId, configAndVerticalId.VerticalId));
				transaction.Commit();
			}
		}

		public FieldGroup ReadById(int id)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			var infos = EntityDataTools.PrepareRead(
				new EntityReaderInfo<FieldGroup>() {Alias = "fg"},
				new EntityReaderInfo<FieldGroupInfo>() {Alias = "fgi", AutoAddChildren = true}
				).TryBuildVerticalFilter("name");

			var query = string.Format(CultureInfo.InvariantCulture,
				"select {0} from portal_fieldgroup fg left outer join portal_fieldgroup_info fgi on fg.groupid = fgi.groupid where fg.groupid = ?",
				infos.SqlOutputColumns()
				);

			var table = Connection.ExecuteQuery(query, id);
			EntityDataTools.Read(table, writer, infos);
			// Null when no group has this id.
			return GetEntities(writer).FirstOrDefault();
		}

		private IEntityCollection<FieldGroup> GetEntities(IEntityWriter writer)
		{
			return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<FieldGroup>());
		}

		/// <summary>
		/// Same as readbyname but checking if the configid is equal to the current configid. We are looking for extended field groups
		/// that belong to different configuration levels
		/// </summary>
		public FieldGroup ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name, int tableId)
		{
			var current = FindByName(hierarchy, name);
			var currentConfigId = hierarchy.ConfigId;
			// FindByName lists the most specific configuration first, so this returns the nearest
			// group above the hierarchy's own level that uses the same table. Example: matches in
			// configs 5, 3 and 1, with the hierarchy at 5, return the config 3 group.
			return current == null ? null : current.FirstOrDefault(fc => fc.ConfigId != currentConfigId && fc.TableId == tableId);
		}

		public FieldGroup ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name, int tableId = -1)
		{
			var fieldGroup = FindByName(hierarchy, name);
			// A tableId of -1 matches any table, giving the most specific group of this name.
			return fieldGroup == null ? null : fieldGroup.FirstOrDefault(fc => tableId == -1 || fc.TableId == tableId);
		}

		public int ReadIdByName(IConfigAndVerticalIdHierarchy hierarchy, string fieldGroupName, EntityLookupScope scope)
		{
			object result;

			// ThisOrParentConfiguration searches the whole hierarchy and takes the first row, the
			// highest configid. Any other scope looks only at the hierarchy's own configuration.
			if (scope == EntityLookupScope.ThisOrParentConfiguration)
				result = Connection.ExecuteQueryScalar(
					"SELECT groupid FROM PORTAL_FIELDGROUP WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + hierarchy.InClause() + " ORDER BY configid DESC",
					fieldGroupName, hierarchy.VerticalId);
			else
				result = Connection.ExecuteQueryScalar(
					"SELECT groupid FROM PORTAL_FIELDGROUP WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid = ?",
					fieldGroupName, hierarchy.VerticalId, hierarchy.ConfigId);

			// -1 signals that no group was found.
			return result != null ? (int)result : -1;
		}

		private void Delete(string whereClause)
		{
			// whereClause must start with a space, because it is appended directly both here and
			// to the final DELETE.
			var subquery = string.Format(CultureInfo.InvariantCulture, "SELECT groupid FROM PORTAL_FIELDGROUP{0}", whereClause);
			// First delete all the field controls that belongs to the group to be deleted.
			var controlQuery = string.Format(CultureInfo.InvariantCulture, "SELECT fieldconfigid FROM PORTAL_FIELDGROUP_CONTROL WHERE groupid IN (" + subquery + ")");
			var daoFieldControl = DaoTools.CreateDao<FieldControlDao>(Connection);
			IEnumerable<int> fieldConfigIds;
			using (var table = Connection.ExecuteQuery(controlQuery))
			{
				var columnIndexFieldConfigId = table.ToColumnIndex("fieldconfigid");
				fieldConfigIds = table.Rows.Cast<DataRow>().Select(row => row.GetInt32(columnIndexFieldConfigId));
			}
			// Each control is deleted through FieldControlDao rather than by a bulk statement.
			foreach (var fieldConfigId in fieldConfigIds)
				daoFieldControl.Delete(fieldConfigId, false);

			// Delete the fgi sub entities of the fg
			Connection.ExecuteStatement("DELETE FROM PORTAL_FIELDGROUP_INFO WHERE groupid IN (" + subquery + ")");

			// Delete the fg entities of the fg
			Connection.ExecuteStatement("DELETE FROM PORTAL_FIELDGROUP" + whereClause);
		}

		private void CopyFieldControls(IConfigAndVerticalIdHierarchy hierarchy, IEnumerable<int> sourceFieldGroupIds, int targetFieldGroupId)
		{
			var daoControl = DaoTools.CreateDao<FieldControlDao>(Connection);
			// Within one source group, rows sort by control id and then by configid descending, so
			// each control's most specific configuration comes first.
			var fcSelectQuery = "SELECT fieldconfigid, controlid, infoid, description, configid FROM PORTAL_FIELDGROUP_CONTROL WHERE groupid = ? AND configid IN " + hierarchy.InClause() + " ORDER BY controlid, infoid, configid DESC";
			var finishedControls = new List<int>();

			// gather existing fieldcontrols, with most specific config first
			foreach (int sgId in sourceFieldGroupIds)
			{
				using (DataTable table = Connection.ExecuteQuery(fcSelectQuery, sgId))
				{
					foreach (var row in table.Rows.Cast<DataRow>())
					{
						int controlId = row.GetInt32("controlid");
						// Only the first row per control id is copied, across all source groups.
						// Example: control 7 in configs 4 and 2 of the source copies the config 4
						// row. A parent group's control 7 is then skipped, while its control 9 is
						// still copied.
						if (finishedControls.Contains(controlId))
							continue;

						// The copy is attached to the target group and the hierarchy's own
						// configuration and vertical, and no longer extends a parent control.
						FieldControl fc = new FieldControl()
						{
							Id = row.GetInt32("fieldconfigid"),
							FieldGroupId = targetFieldGroupId,
							FieldGroupInfoId = row.GetInt32("infoid"),
							FieldControlTypeId = controlId,
							ExtendsParent = false,
							ConfigId = hierarchy.ConfigId,
							VerticalId = hierarchy.VerticalId,
							Description = row.GetString("description")
						};

						daoControl.Copy(fc, null, false);
						finishedControls.Add(controlId);
					}
				}
			}
		}
	}
}
