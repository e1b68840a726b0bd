/*
 * Reads and writes process and role records in portal_process and their parent-child links in
 * portal_process_dep, always scoped to one vertical, with rows whose verticalid is null or 0 also
 * matching. Query results become CrmProcess entities through an entity writer, keyed on the
 * processid column. Create, UpdateLinks and Delete demand permissions first, then run their
 * statements in one transaction on the connection. The static GetProcessRoleId family turns an
 * "id:child,child" string into a group record and rewrites that record's child links. ToIdList
 * parses comma-separated id strings into integers before they are joined into SQL text.
 */
namespace update.Configuration.Dao
{
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using Contracts;
	using Data;
	using Entities;
	using Security;
	using update.Configuration.Contracts;
	using update.Lib.Contracts;
	using update.Lib.Extensions;
	
	[Export(typeof(IFindDao<CrmProcess>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<CrmProcess>), Scope = "$transient")]
	internal class CrmProcessDao : SimpleDaoBase<CrmProcess>, IReadByIdDao<CrmProcess>
	{

		/// <summary>
		/// One left join loads every visible process together with its links. Ordering by process
		/// and then d.nr keeps each process's link rows together and in link order, so the reader
		/// keyed on column 0 can group the CrmProcessLink rows under their process.
		/// </summary>
		public override IEnumerable<CrmProcess> Find(IConfigAndVerticalId configAndVertical)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			var all =
				Connection.ExecuteQuery(
					"SELECT o.processid, o.type, o.name, o.displayname, d.childid, d.flags, d.nr FROM PORTAL_PROCESS o" +
					" LEFT OUTER JOIN PORTAL_PROCESS_DEP d ON o.processid = d.parentid" +
					" WHERE (o.verticalid = ? OR o.verticalid = 0 OR verticalid IS NULL) ORDER BY o.type, o.name, o.processid, d.nr",
					configAndVertical.VerticalId);
			all.Read(
				writer,
				new EntityReaderInfo<CrmProcess> { KeyColumn = 0 },
				new EntityReaderInfo<CrmProcessLink>());

			return writer.GetRootCollectionOrEmpty<CrmProcess>();
		}

		/// <summary>
		/// processes is either a bare id or "id:child1,child2". For example, "17" returns 17
		/// without touching the database and "abc" returns -1. "17:3,4" decides whether record 17
		/// can be reused or a new one must be created, then replaces that record's links with 3 and
		/// 4, all in one transaction. The method returns the id it used, so "-1:3,4" always creates
		/// a new record.
		/// </summary>
		public static int GetProcessRoleId(IDatabaseConnection con, string processes, string name, int processType, int verticalId)
		{
			if (string.IsNullOrEmpty(processes)) return -1;

			var root = processes.Split(':');
			if (root.Length <= 1)
			{
				int currentid;
				if (int.TryParse(processes, out currentid)) return currentid;
				return -1; // Found no valid ID
			}

			var childs = root[1].Split(',');
			// Unlike the bare-id branch, int.Parse here throws on a non-numeric prefix instead of
			// returning -1.
			var currentId = int.Parse(root[0], CultureInfo.CurrentCulture);
			using (var transaction = con.BeginTransaction())
			{
				if (currentId >= 0)
				{
					// Check whether there is a current entry
					using (var found = con.ExecuteQuery("SELECT name, type FROM portal_process WHERE processid = ?", currentId))
					{
						// An id with no row is treated as new. A row whose name starts with "#" is
						// a generated group, and it is not reused when more than one usage
						// references it, so a new group is created instead. A row whose name has
						// no "#" is reused as it is.
						if (found.IsEmpty()) currentId = -1;
						else if (found.Rows[0].GetString("name").StartsWith("#", System.StringComparison.CurrentCulture))
						{
							// Check whether there are other roles or process referencing this.
							using (var usage = con.ExecuteQuery("SELECT count(*) As c FROM portal_processusage WHERE processid = ?", currentId))
							{
								if (usage.Rows[0].GetInt32("c") > 1) currentId = -1;
							}
						}
					}
				}

				// The "#" prefix is added before the uniqueness check, so the name tested and
				// stored always includes it. An empty name becomes "#NewGroup".
				name = "#" + name;
				if (currentId < 0)
				{
					if (name == "#") name += "NewGroup";
					// Generate new unique id
					if (con.Exists("SELECT processid FROM portal_process WHERE name = ? AND (verticalid IS NULL OR verticalid = 0 OR verticalid = ?)", name, verticalId))
					{
						// Name already exists => generate new name
						using (var exists = con.ExecuteQuery("SELECT name FROM PORTAL_PROCESS WHERE name LIKE ? AND (verticalid IS NULL OR verticalid = 0 OR verticalid = ?) ORDER BY name DESC", name + "%", verticalId))
						{
							// The highest numeric suffix among matches named name + "_" + digits
							// is used, e.g. "#A_100004" after "#A_100003", giving "#A_100005". The
							// first numbered name is "_100000" so suffixes keep the same width and
							// sort correctly as text.
							var suffix = 99999;
							// Only names of the form name + "_" + digits count. A LIKE match such
							// as "#AB" or "#A_x" is skipped, and NumberStyles.None rejects signs
							// and spaces. If nothing counts, suffix stays 99999 and the name
							// becomes "#A_100000".
							foreach (DataRow row in exists.Rows)
							{
								var existingName = row.GetString("name");
								int number;
								if (existingName.Length > name.Length + 1 && existingName[name.Length] == '_' &&
									int.TryParse(existingName.Substring(name.Length + 1), NumberStyles.None, CultureInfo.InvariantCulture, out number) &&
									number > suffix) suffix = number;
							}

							name = name + "_" + (suffix + 1).ToString(CultureInfo.InvariantCulture);
						}
					}

					// ExecuteIdentityInsert returns the generated processid, which becomes the
					// parent of the links inserted below.
					currentId = con.ExecuteIdentityInsert(
						"portal_process", 
						"processid",
						"name, type, verticalid",
						"VALUES (",
						"?, ?, ?)",
						name, processType, verticalId);
				}
				else
				{
					// A reused record keeps its row, but its old links are cleared, so the given
					// child list replaces the old one instead of adding to it.
					con.ExecuteStatement("DELETE FROM portal_process_dep WHERE parentid = ?", currentId);
				}

				foreach (var child in childs)
				{
					// Child strings go in unparsed as parameters, and no flags or nr are written
					// here, unlike UpdateLinks.
					con.ExecuteStatement("INSERT INTO portal_process_dep (parentid, childid) VALUES(?,?)", currentId, child);
				}

				transaction.Commit();
			}

			return currentId;
		}

		public static int GetProcessId(IDatabaseConnection connection, string processes, string name, int verticalId)
		{
			// Processes are stored with type 5 in the caller's vertical.
			return GetProcessRoleId(connection, processes, name, 5, verticalId);
		}

		public static int GetRoleId(IDatabaseConnection connection, string processes, string name)
		{
			// Roles are stored with type 4 and vertical 0, which every vertical's queries match.
			return GetProcessRoleId(connection, processes, name, 4, 0);
		}

		/// <summary>
		/// Returns null when the id does not exist or belongs to another vertical. Only the process
		/// columns are loaded, without links.
		/// </summary>
		public CrmProcess ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			using (var processes =
				Connection.ExecuteQuery(
					"SELECT processid, type, name, displayname FROM portal_process WHERE processid = ? AND (verticalid = ? OR verticalid = 0 OR verticalid IS NULL)" +
					" ORDER BY type, name",
					id,
					configAndVertical.VerticalId))
			{
				if (processes.IsEmpty()) return null;
				var idx = processes.ToColumnIndex("processid");
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				processes.Read(writer, new EntityReaderInfo<CrmProcess> { KeyColumn = idx });
				return writer.GetRootCollectionOrEmpty<CrmProcess>().First();
			}
		}

		/// <summary>
		/// Only processid is selected, so the entity carries just what that column supplies.
		/// Without an ORDER BY, which row wins among several matches is not fixed.
		/// </summary>
		public CrmProcess ReadByName(IVerticalId vertical, string name, int type)
		{
			using (var processes =
				Connection.ExecuteQuery(
					"SELECT processid FROM portal_process WHERE name = ? AND type = ? AND (verticalid IS NULL OR verticalid = 0 OR verticalid = ?)",
					name,
					type,
					vertical.VerticalId))
			{
				if (processes.IsEmpty()) return null;
				var idx = processes.ToColumnIndex("processid");
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				processes.Read(writer, new EntityReaderInfo<CrmProcess> { KeyColumn = idx });
				return writer.GetRootCollectionOrEmpty<CrmProcess>().First();
			}
		}

		/// <summary>
		/// When exact is false, name is used as a LIKE pattern as given, so the caller supplies any
		/// wildcards. It is bound three times because it is tested against name, displayname and
		/// extrainfo. types "all" drops the type filter, and otherwise "4, 5" becomes " AND type IN
		/// (4,5)".
		/// </summary>
		public IEnumerable<CrmProcess> ReadByName(IVerticalId vertical, string name, bool exact, string types)
		{
			var connection = Connection;
			var cmp = exact ? "=" : "LIKE";
			var filter = types == "all" ? string.Empty : " AND type IN (" + ToIdList(types) + ")";
			var statement =
				string.Format(CultureInfo.InvariantCulture,
					"SELECT processid,name,displayname,type FROM PORTAL_PROCESS WHERE (verticalid IS NULL OR verticalid = 0 OR verticalid = ?) AND " +
					" (name {0} ? OR displayname {0} ? OR extrainfo {0} ?){1} ORDER BY displayname, name",
					cmp,
					filter);
			using (var found = connection.ExecuteQuery(statement, vertical.VerticalId, name, name, name))
			{
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				found.Read(writer, new EntityReaderInfo<CrmProcess> { KeyColumn = 0 });
				return writer.GetRootCollectionOrEmpty<CrmProcess>();
			}
		}


		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public int ReadNumberOfChildren(CrmProcess processNode)
		{
			// A null node has zero children, with no query made.
			if (processNode == null) return 0;
			using (var childs = Connection.ExecuteQuery("SELECT count(*) as c FROM portal_process_dep WHERE parentid = ?", processNode.Id))
			{
				return childs.Rows[0].GetInt32("c");
			}
		}

		public int ReadNumberOfUsages(int processId)
		{
			using (var childs = Connection.ExecuteQuery("SELECT count(*) As c FROM portal_processusage WHERE processid = ?", processId))
			{
				return childs.Rows[0].GetInt32("c");
			}
		}

		/// <summary>
		/// Finds usages in the given configs that reference one of the ids directly, or that
		/// reference a process having one of the ids as a child. Both lists are written into the
		/// SQL text: configIds joined with commas, and ids parsed through ToIdList.
		/// </summary>
		public IEnumerable<ProcessUsage> FindUsages(int[] configIds, string ids)
		{
			var sqlStatement = string.Format(
				CultureInfo.InvariantCulture,
				@"
SELECT u.processid, u.Unittype, u.Id, u.Sid, u.Ssid, u.configid, u.verticalid, u.UnitName FROM PORTAL_PROCESSUSAGE u
LEFT OUTER JOIN PORTAL_PROCESS p ON p.processid = u.processid
LEFT OUTER JOIN PORTAL_PROCESS_DEP pc ON pc.parentid = p.processid
WHERE u.configid IN ({0}) AND (u.processid IN ({1}) OR pc.childid IN ({1}))
",
				configIds.Join(','),
				ToIdList(ids));

			using (
				var processes =
					Connection.ExecuteQuery(sqlStatement))
			{
				return from DataRow row in processes.Rows
						select new ProcessUsage
						{
							ConfigId = row.GetInt32("configid"),
							ProcessId = row.GetInt32("processid"),
							UnitId = row.GetInt32("Id"),
							UnitName = row.GetString("UnitName"),
							UnitType = row.GetString("UnitType"),
							VerticalId = row.GetInt32("verticalid"),
							Sid = row.GetInt32("Sid"),
							SecondSubId = row.GetInt32("Ssid")
						};
			}
		}

		public IEnumerable<int> FindParentIds(int processId)
		{
			// DISTINCT returns each parent once, even when the same link occurs several times.
			using (var processes = Connection.ExecuteQuery("SELECT DISTINCT parentid FROM PORTAL_PROCESS_DEP WHERE childid = ?", processId))
			{
				var parentIdColumn = processes.ToColumnIndex("parentId");
				return from DataRow row in processes.Rows select row.GetInt32(parentIdColumn);
			}
		}

		public int Create(IVerticalId vertical, string name, string displayName, int type)
		{
			Permission.DemandCreateAccess(typeof(CrmProcess));
			Permission.DemandCreateAccess(vertical);

			// Insert
			using (var transaction = Connection.BeginTransaction())
			{
				var result = Connection.ExecuteIdentityInsert(
					"portal_process",
					"processid",
					"name, type, displayname, verticalid",
					"VALUES (",
					"?,?,?,?)",
					name, type, displayName ?? name, vertical.VerticalId);
				transaction.Commit();

				return result;
			}
		}

		/// <summary>
		/// links is a comma list of child ids, each with an optional ":r". For example, "12,15:r,9"
		/// gives rows (12,flags 0,nr 1), (15,flags 1,nr 2) and (9,flags 0,nr 3). Any suffix other
		/// than "r" gives flags 0, and empty entries are skipped before numbering.
		/// </summary>
		public void UpdateLinks(int processId, string links)
		{
			Permission.DemandUpdateAccess(typeof(CrmProcess));
			Permission.DemandUpdateAccess(typeof(CrmProcessLink));

			var connection = Connection;

			using (var transaction = connection.BeginTransaction())
			{
				connection.ExecuteStatement("DELETE FROM PORTAL_PROCESS_DEP WHERE parentid = ?", processId);
				var proc = links.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < proc.Length; ++i)
				{
					var p = proc[i].Split(':');
					int prId;
					var flags = 0;
					if (p.Length > 1)
					{
						if (p[1] == "r") flags = 1;
						prId = int.Parse(p[0], CultureInfo.CurrentCulture);
					}
					else
					{
						prId = int.Parse(proc[i], CultureInfo.CurrentCulture);
					}

					connection.ExecuteStatement("INSERT INTO PORTAL_PROCESS_DEP (parentid,childid,flags,nr) VALUES(?,?,?,?)", processId, prId, flags, i + 1);
				}

				transaction.Commit();
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public void Delete(CrmProcess entity)
		{
			// Check permission
			Permission.DemandDeleteAccess(entity);

			var connection = Connection;

			// Removes the links in which the process is a child, then the process row, in one
			// transaction.
			using (var transaction = connection.BeginTransaction())
			{
				connection.ExecuteStatement("DELETE FROM PORTAL_PROCESS_DEP WHERE childid = ?", entity.Id);
				connection.ExecuteStatement("DELETE FROM PORTAL_PROCESS WHERE processid = ?", entity.Id);

				transaction.Commit();
			}
		}

		/// <summary>
		/// For example, " 3, 4,,5" becomes "3,4,5". Null or empty input returns an empty string,
		/// and a non-integer entry throws a FormatException.
		/// </summary>
		private static string ToIdList(string ids)
		{
			if (string.IsNullOrEmpty(ids)) return string.Empty;
			return string.Join(
				",",
				ids.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
					.Select(id => int.Parse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture)));
		}
	}
}
