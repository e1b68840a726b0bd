/*
 * Reads and maintains header groups in portal_headergroup for a configuration hierarchy, where
 * each row belongs to one configid and is either shared (verticalid 0) or tied to one vertical.
 * Lookups let the ORDER BY put the preferred row first for each name, and the private Find keeps
 * just that first row per name. Create, Delete, Copy and Extend demand permissions, work inside a
 * transaction and record a UnitHistory entry before committing. Copy first collects the groups the
 * source extends through FindExtendedGroups, then copies their standard and special headers into
 * the new group, where the first copy of each header type or name wins.
 */
namespace update.Configuration.Dao
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Entities;
	using Lib;
	using update.Configuration.Contracts;
	using Contracts;
	using Data;
	using Extensions;
	using Security;
	using update.Lib.Contracts;
	using FindDao = Contracts.IFindDao<Entities.HeaderGroup>;
	using HeaderGroup = update.Configuration.Entities.HeaderGroup;

	[Export(typeof(FindDao), Scope = "$transient")]
	internal class HeaderGroupDao : SimpleDaoBase<HeaderGroup>
	{
		#region Constants
		/// <summary>
		/// Name of the synthetic group with Id -1 that the single-configuration Find appends; it
		/// has no row in portal_headergroup.
		/// </summary>
		public const string SpecialHeaderGroupName = "Special";
		#endregion

		#region Queries
		/// <summary>
		/// Sorting by verticalid DESC within each name puts a vertical-specific row ahead of the
		/// shared row, so the name filter keeps the vertical one. For example, rows ("A", 7) and
		/// ("A", 0) with vertical 7 yield only the first.
		/// </summary>
		public override IEnumerable<HeaderGroup> Find(IConfigAndVerticalId configAndVertical)
		{
			var result = Find(
				"SELECT * FROM portal_headergroup WHERE (verticalid = 0 OR verticalid = ?) AND configid = ? ORDER BY name, verticalid DESC",
				configAndVertical.VerticalId, configAndVertical.ConfigId);

			// The private Find returns null when no rows match, so an empty configuration gets
			// null and not a list holding only the Special group.
			if (result != null)
			{
				// Add Special group
				result.Add(new HeaderGroup
				{
					ConfigId = configAndVertical.ConfigId,
					Id = -1,
					Name = SpecialHeaderGroupName
				});
			}

			return result;
		}

		/// <summary>
		/// Unlike the single-configuration Find, no Special group is appended; for each name the
		/// row with the highest configid, then the highest verticalid, is the one kept.
		/// </summary>
		public IEnumerable<HeaderGroup> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// The configuration ids are inlined into the SQL text as an IN list built from the
			// hierarchy, not passed as parameters.
			var configIds = Sql.InClause(hierarchy);

			return Find(Sql.VerticalSql(hierarchy.VerticalId,
				"SELECT * FROM portal_headergroup WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + configIds + " ORDER BY name, configid DESC, verticalid DESC")
				, hierarchy.VerticalId);
		}

		/// <summary>
		/// Returns null when no row has this id; there is no name filter here because the id
		/// selects a single row.
		/// </summary>
		public HeaderGroup ReadById(int id)
		{
			var table = Connection.ExecuteQuery("select * from portal_headergroup where headergroupid = ?", id);
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<HeaderGroup>());
			return writer.GetRootCollectionOrEmpty<HeaderGroup>().Filter().FirstOrDefault();
		}

		/// <summary>
		/// The sort makes FirstOrDefault return the match with the highest configid, preferring a
		/// vertical-specific row over a shared one within the same configuration.
		/// </summary>
		public HeaderGroup ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var commandText =
				"select * from portal_headergroup where name = ? and configid in " + Sql.InClause(hierarchy) +
				" and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";

			var table = Connection.ExecuteQuery(commandText, name, hierarchy.VerticalId);

			if (table.IsEmpty())
				return null;

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<HeaderGroup>());
			return writer.GetRootCollectionOrEmpty<HeaderGroup>().Filter().FirstOrDefault();
		}

		/// <summary>
		/// Walks upward from configurationId, collecting the same-named group seen from each parent
		/// level. It stops when no such group exists or when the group found does not extend its
		/// parent; that last group is still included. Example: a group extends one in config 2,
		/// which itself extends one in config 1 with ExtendsParent false, giving [config 2 group,
		/// config 1 group].
		/// </summary>
		public IList<HeaderGroup> FindExtendedGroups(IConfigAndVerticalIdHierarchy hierarchy, string name, int configurationId)
		{
			hierarchy = hierarchy.SkipUntil(configurationId);

			var result = new List<HeaderGroup>();

			while (hierarchy.Parent != null)
			{
				var parentHeaderGroup = ReadByName(hierarchy.Parent, name);
				if (parentHeaderGroup == null)
					break;

				result.Add(parentHeaderGroup);

				if (parentHeaderGroup.ExtendsParent == false)
					break;

				// Continuing from the found group's own configuration skips the levels between,
				// which held no group of this name.
				hierarchy = hierarchy.SkipUntil(parentHeaderGroup.ConfigId);
			}

			return result;
		}
		#endregion

		#region References
		/// <summary>
		/// Returns the items that reference the named header group, keyed as Header, Expand,
		/// SearchAndList, MenuAction, Button and ProcessStep. Each query is limited to the
		/// hierarchy's configurations and to vertical 0 or the current vertical.
		/// </summary>
		public IDictionary<string, IEnumerable<IdAndName>> FindReferences(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			var result = new Dictionary<string, IEnumerable<IdAndName>>();
			var configIds = Sql.InClause(hierarchy);
			// The shared parameter array matches queries with exactly one name placeholder
			// followed by one vertical placeholder.
			object[] parameters = { name, hierarchy.VerticalId };

			string headerSql = @"
select prefix, name, id from (
	SELECT hg.name AS prefix, ht.headertypename AS name, h.headerid AS id, h.configid, hg.verticalid
	FROM PORTAL_HEADER h 
		JOIN PORTAL_HEADERTYPE ht ON ht.headertypeid = h.headertypeid
		JOIN PORTAL_HEADERGROUP hg ON hg.headergroupid = h.headergroupid
		JOIN PORTAL_HEADER_INFOAREAS hi ON hi.headerid = h.headerid
	WHERE hi.headergroupname = ?
	UNION
	SELECT null AS headergroupname, h.headername AS name, h.headerid AS id, h.configid, h.verticalid
	FROM PORTAL_HEADER_SPECIAL h 
		JOIN PORTAL_HEADER_INFOAREAS hi ON hi.headerid = h.headerid
	WHERE hi.headergroupname = ?
) TMP
WHERE configid in " + configIds + @"
	AND verticalid in (0,?)
ORDER BY name, prefix, configid DESC, verticalid DESC
";
			// The header query repeats the name placeholder in both UNION branches, so it needs
			// its own array with the name twice. Special headers come from the second branch with
			// a null prefix.
			result["Header"] = ExecuteReferenceQuery(headerSql, new object[] { name, name, hierarchy.VerticalId });

			string expandSql = @"
SELECT null AS prefix, expandname AS name, expandid AS id, verticalid
FROM PORTAL_TABLECONFIG 
WHERE headergroupname = ?
	AND configid in " + configIds + @"
	AND verticalid in (0,?)
ORDER BY name, configid DESC, verticalid DESC";
			result["Expand"] = ExecuteReferenceQuery(expandSql, parameters);

			string searchAndListSql = @"
SELECT null AS prefix, name, searchandlistid AS id, verticalid
FROM PORTAL_SEARCHANDLIST 
WHERE headergroupname = ?
	AND configid in " + configIds + @"
	AND verticalid in (0,?)
ORDER BY name, configid DESC, verticalid DESC";
			result["SearchAndList"] = ExecuteReferenceQuery(searchAndListSql, parameters);

			// Menu actions, buttons and process steps are found through page reference arguments
			// whose argname ends in headergroupname and whose value is this name.
			string menuActionSql = @"
SELECT null AS prefix, label AS name, menuid AS id, verticalid
FROM PORTAL_MENUITEM
WHERE menuid IN 
	(SELECT menuid FROM PORTAL_MENUACTION 
	WHERE refid IN 
		(SELECT pa.refid FROM PORTAL_PAGEREF_ARGUMENTS pa
				JOIN PORTAL_PAGEREF p ON p.refid = pa.refid
			WHERE pa.argname like '%headergroupname' 
				AND pa.argvalue = ?
				AND p.verticalid in (0,?)
				AND p.configid IN " + configIds + @"))
ORDER BY name, configid DESC, verticalid DESC";
			result["MenuAction"] = ExecuteReferenceQuery(menuActionSql, parameters);

			string buttonSql = @"
SELECT null AS prefix, name, directbuttonid AS id, verticalid
FROM PORTAL_DIRECTBUTTONS 
WHERE refid in 
	(SELECT pa.refid FROM PORTAL_PAGEREF_ARGUMENTS pa
		JOIN PORTAL_PAGEREF p ON p.refid = pa.refid
	WHERE pa.argname like '%headergroupname' 
		AND pa.argvalue = ?
		AND p.verticalid in (0,?)
		AND p.configid IN " + configIds + @")
ORDER BY name, configid DESC, verticalid DESC";
			result["Button"] = ExecuteReferenceQuery(buttonSql, parameters);

			string processStepSql = @"
SELECT null AS prefix, name, proc_step_id AS id, verticalid
FROM PORTAL_PROC_STEP
WHERE action_id IN 
	(SELECT pa.refid FROM PORTAL_PAGEREF_ARGUMENTS pa
		JOIN PORTAL_PAGEREF p ON p.refid = pa.refid
	WHERE pa.argname like '%headergroupname' 
		AND pa.argvalue = ?
		AND p.verticalid in (0,?)
		AND p.configid IN " + configIds + @")
ORDER BY name, configid DESC, verticalid DESC";
			result["ProcessStep"] = ExecuteReferenceQuery(processStepSql, parameters);

			return result;
		}
		#endregion

		#region Create / Delete
		/// <summary>
		/// Returns null without writing when a group with this name already exists in the same
		/// configuration and vertical. Disposing the uncommitted transaction then ends it.
		/// </summary>
		public HeaderGroup Create(IConfigAndVerticalId configAndVerticalId, string name, int tableId)
		{
			Permission.DemandCreateAccess(typeof(HeaderGroup));
			Permission.DemandCreateAccess(configAndVerticalId);

			HeaderGroup result = null;

			using (var transaction = Connection.BeginTransaction())
			{
				// Check no existing header group with this name. If so this request was sent twice.
				if (Connection.ExecuteQuery("SELECT headergroupid FROM portal_headergroup WHERE name = ? AND configid = ? AND verticalid = ?",
					name, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId).IsEmpty())
				{
					var newId = Connection.ExecuteIdentityInsert(
						"portal_headergroup", "headergroupid",
						"name, tableid, verticalid, configid", "VALUES (",
						"?,?,?,?)",
						name, tableId.NullIfNegative(), configAndVerticalId.VerticalId, configAndVerticalId.ConfigId);

					// Reading back and recording history happen before Commit, so a failure in
					// either leaves the insert uncommitted.
					result = ReadById(newId);
					UnitHistory.AddCreate(Connection, result);
					transaction.Commit();
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true whether or not the id existed; permission is checked against the loaded
		/// row, so a missing id demands nothing.
		/// </summary>
		public bool Delete(int id)
		{
			using (var transaction = Connection.BeginTransaction())
			{
				var itemToDelete = ReadById(id);
				if (itemToDelete != null)
				{
					Permission.DemandDeleteAccess(itemToDelete);

					DeleteHeaderGroup(id);
					UnitHistory.AddDelete(Connection, itemToDelete);
					transaction.Commit();
				}
			}

			return true;
		}
		#endregion

		#region Copy / Extend
		public HeaderGroup Copy(IConfigAndVerticalIdHierarchy hierarchy, int sourceId, string nameOfCopy)
		{
			Permission.DemandCopyAccess(typeof(HeaderGroup));
			Permission.DemandCreateAccess(hierarchy);

			using (var transaction = Connection.BeginTransaction())
			{
				var source = ReadById(sourceId);
				if (source == null)
					return null;

				var sourceName = source.Name;
				var sourceConfigId = source.ConfigId;
				var sourceExtendsParent = source.ExtendsParent;
				if (string.IsNullOrEmpty(nameOfCopy))
					nameOfCopy = sourceName;

				List<int> extendedGroupIds = new List<int>();

				// if copying an extened HeaderGroup, get all extended HeaderGroup Ids
				// to later on get all headers
				if (sourceExtendsParent)
				{
					var headerGroupDao = Connection.CreateDao<HeaderGroupDao>();
					extendedGroupIds.AddRange(headerGroupDao.FindExtendedGroups(hierarchy, sourceName, sourceConfigId).Select(hg => hg.Id).ToList());
				}

				// Overwrite happens only when the copy keeps the source's name, the source extends
				// its parent and the source already lives in the target configuration. In that
				// case the extending group is replaced by a standalone group holding the merged
				// headers.
				bool overwriteExisting = sourceName == nameOfCopy && sourceExtendsParent && sourceConfigId == hierarchy.ConfigId;

				// Check no existing headergroup with the same name
				if (!overwriteExisting)
				{
					using (var checkTable = Connection.ExecuteQuery("SELECT headergroupid FROM portal_headergroup WHERE configid = ? AND verticalid = ? AND name = ?",
						hierarchy.ConfigId, hierarchy.VerticalId, nameOfCopy))
					{
						// Returning here, like returning for a missing source, leaves the
						// transaction uncommitted.
						if (!checkTable.IsEmpty())
							return null;
					}
				}

				// INSERT ... SELECT takes tableid and description from the source row;
				// extendsparent is not in the column list, so this insert does not set it.
				var newId =
					Connection.ExecuteIdentityInsert(
						"portal_headergroup", "headergroupid", "name, verticalid, configid, tableid, description", "SELECT ",
						"?, ?, ?, tableid, description FROM portal_headergroup WHERE headergroupid = ?",
						nameOfCopy, hierarchy.VerticalId, hierarchy.ConfigId, sourceId);

				// The source id comes first, so its headers take precedence over those of the
				// extended groups, because the helpers skip header types and names already copied.
				CopyStandardHeaders(hierarchy, new[] { sourceId }.Concat(extendedGroupIds), newId);
				CopySpecialHeaders(hierarchy, new[] { sourceId }.Concat(extendedGroupIds), newId);

				// if overwriting we delete old headergroup
				if (overwriteExisting)
				{
					// Deleting only after the headers are copied is required, since the copy reads
					// the source's headers.
					DeleteHeaderGroup(sourceId);
				}

				var result = ReadById(newId);
				UnitHistory.AddCopy(Connection, result, source);
				transaction.Commit();

				return result;
			}
		}

		/// <summary>
		/// Creates a group flagged extendsparent 1 that copies tableid and description from the
		/// source; no headers are copied. Returns null when the source is missing or the name
		/// already exists in the target configuration and vertical.
		/// </summary>
		public HeaderGroup Extend(IConfigAndVerticalId configAndVerticalId, int sourceId, string name)
		{
			Permission.DemandCreateAccess(typeof(HeaderGroup));
			Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				var source = ReadById(sourceId);
				if (source == null)
					return null;

				if (string.IsNullOrEmpty(name))
					name = source.Name;

				var configId = configAndVerticalId.ConfigId;

				// Check no existing headergroup with the same name
				if (Connection.Exists("SELECT headergroupid FROM portal_headergroup WHERE configid = ? AND verticalid = ? AND name = ?",
					configId, configAndVerticalId.VerticalId, name))
				{
					return null;
				}

				var newId =
					Connection.ExecuteIdentityInsert(
						"portal_headergroup", "headergroupid", "name, verticalid, configid, tableid, description, extendsparent", "SELECT ",
						"?, ?, ?, tableid, description, 1 FROM portal_headergroup WHERE headergroupid = ?",
						name, configAndVerticalId.VerticalId, configId, sourceId);

				var result = ReadById(newId);
				UnitHistory.Add(Connection, "Extend", result, source);
				transaction.Commit();

				return result;
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// Does nothing when the id is missing. Unlike the other writes it opens no transaction of
		/// its own.
		/// </summary>
		public void UpdateDescription(int id, string description)
		{
			var current = ReadById(id);
			if (current != null)
			{
				Permission.DemandUpdateAccess(current);

				Connection.ExecuteQuery("UPDATE portal_headergroup SET description = ? WHERE headergroupid = ?", description, id);
				UnitHistory.AddUpdate(Connection, current);
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Standard headers are those with a headertypeid and no headername. Source groups are
		/// handled in order, and only the first header per type is copied. For example, if the
		/// source and an extended group both have type 5, only the source's is copied. Within one
		/// group the sort offers the highest-configid row of each type first.
		/// </summary>
		private void CopyStandardHeaders(IConfigAndVerticalIdHierarchy hierarchy, IEnumerable<int> sourceHeaderGroupIds, int targetHeaderGroupId)
		{
			var headerDao = Connection.CreateDao<HeaderDao>();
			string query = @"SELECT headertypeid, headerid FROM portal_header WHERE headergroupid = ? AND NOT headertypeid IS NULL AND headername IS NULL AND configid IN " + 
				Sql.InClause(hierarchy) + " ORDER BY headertypeid, configid DESC";

			var targetHeaderGroupHeaderTypeIds = new List<int>();
			foreach (var sourceHeaderGroupId in sourceHeaderGroupIds)
			{
				using (var table = Connection.ExecuteQuery(query, sourceHeaderGroupId))
				{
					foreach (DataRow row in table.Rows)
					{
						var headerTypeId = row.GetInt32("headertypeid");
						if (targetHeaderGroupHeaderTypeIds.Contains(headerTypeId))
							continue;

						// Copies go to the configuration given by hierarchy.First().
						headerDao.Copy(hierarchy.First(), row.GetInt32("headerid"), false, targetHeaderGroupId);
						targetHeaderGroupHeaderTypeIds.Add(headerTypeId);
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as CopyStandardHeaders, but special headers have no headertypeid and are
		/// keyed by headername, which List.Contains compares with default, case-sensitive string
		/// equality.
		/// </summary>
		private void CopySpecialHeaders(IConfigAndVerticalIdHierarchy hierarchy, IEnumerable<int> sourceHeaderGroupIds, int targetHeaderGroupId)
		{
			var headerDao = Connection.CreateDao<HeaderDao>();
			string query = @"SELECT headername, headerid FROM portal_header WHERE headergroupid = ? AND headertypeid IS NULL AND NOT headername IS NULL AND configid IN " +
				Sql.InClause(hierarchy) + " ORDER BY headername, configid DESC";

			var targetHeaderGroupHeaderTypeNames = new List<string>();
			foreach (var sourceHeaderGroupId in sourceHeaderGroupIds)
			{
				using (var table = Connection.ExecuteQuery(query, sourceHeaderGroupId))
				{
					foreach (DataRow row in table.Rows)
					{
						var headerName = row.GetString("headername");
						if (targetHeaderGroupHeaderTypeNames.Contains(headerName))
							continue;

						headerDao.Copy(hierarchy.First(), row.GetInt32("headerid"), false, targetHeaderGroupId);
						targetHeaderGroupHeaderTypeNames.Add(headerName);
					}
				}
			}
		}

		/// <summary>
		/// Child rows are deleted before their headers, and headers before the group, because each
		/// child delete finds its rows through portal_header by headergroupid. Callers provide the
		/// transaction.
		/// </summary>
		private void DeleteHeaderGroup(int headerGroupId)
		{
			Connection.ExecuteStatement("DELETE FROM portal_header_buttons WHERE headerid IN (SELECT headerid FROM portal_header WHERE headergroupid = ?)", headerGroupId);
			Connection.ExecuteStatement("DELETE FROM portal_header_infoareas WHERE headerid IN (SELECT headerid FROM portal_header WHERE headergroupid = ?)", headerGroupId);
			Connection.ExecuteStatement("DELETE FROM portal_header_links WHERE headerid IN (SELECT headerid FROM portal_header WHERE headergroupid = ?)", headerGroupId);
			Connection.ExecuteStatement("DELETE FROM portal_header WHERE headergroupid = ?", headerGroupId);
			Connection.ExecuteStatement("DELETE FROM portal_headergroup WHERE headergroupid = ?", headerGroupId);
		}

		private IEnumerable<IdAndName> ExecuteReferenceQuery(string query, object[] parameters)
		{
			// Every reference query exposes its columns as id, name and prefix, the names passed
			// here.
			return Connection.ExecuteQuery(query, parameters).GetFirstIdForName("id", "name", "prefix");
		}

		/// <summary>
		/// Returns null on an empty result, which the public finders pass on. The filter drops a
		/// row whose name equals the previous row's, so it only removes duplicates when the query
		/// sorts by name first. Rows A, A, B keep the first A and B.
		/// </summary>
		private IEntityCollection<HeaderGroup> Find(string commandText, params object[] parameters)
		{
			var table = Connection.ExecuteQuery(commandText, parameters);
			if (table.IsEmpty())
				return null;

			var columnIndexName = table.ToColumnIndex("name");

			Func<DataRow, DataRow, bool> filter = (row, previousRow) => previousRow == null || !Equals(row[columnIndexName], previousRow[columnIndexName]);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<HeaderGroup>
			{
				Filter = filter
			});

			return writer.GetRootCollectionOrEmpty<HeaderGroup>().Filter();
		}
		#endregion
	}
}
