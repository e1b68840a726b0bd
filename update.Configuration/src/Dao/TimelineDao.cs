/*
 * Reads and writes timeline configurations kept in portal_timeline, together with their child rows
 * in portal_timeline_infoarea (keyed by infonr) and portal_timeline_criteria (keyed by infonr and
 * critnr). The Find methods return timelines visible to a config and vertical, where rows with
 * verticalid 0 also apply. ReadById and ReadByName load the full object graph, filling info areas
 * and then criteria for each info area. Create, Copy, Update and Delete check permissions, run
 * their writes in a transaction and, apart from the id-returning Create, log through UnitHistory.
 * Update replaces all child rows, renumbering info areas and criteria from 0.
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
using Timeline = update.Configuration.Entities.Timeline;
using TimelineInfoArea = update.Configuration.Entities.TimelineInfoArea;

namespace update.Configuration.Dao
{

	/// <summary>
	/// All SQL runs on the inherited Connection, with ? placeholders bound in the order the
	/// arguments are passed.
	/// </summary>
	[Export(typeof(IFindDao<Timeline>), Scope = "$transient")]
	class TimelineDao : SimpleDaoBase<Timeline>
	{

		/// <summary>
		/// Reads timelines, info areas and criteria with a single joined query, and the entity
		/// writer builds the parent-child graph from the flat rows.
		/// </summary>
		public override IEnumerable<Timeline> Find(IConfigAndVerticalId configAndVertical)
		{
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            var readInfos = new EntityReaderInfo[]
                                {
                                    new EntityReaderInfo<Timeline> { Alias = "tl" },
                                    new EntityReaderInfo<TimelineInfoArea> { Alias = "info" },
                                    new EntityReaderInfo<TimelineInfoAreaCriteria> { Alias = "criteria"}  
                                }
				.PrepareRead()
				.TryBuildVerticalFilter("name");

			// readInfos[1] and readInfos[2] depend on the array order above: info area second,
			// criteria third.
			var infoNrKeyColumn = readInfos.ToColumnIndex("info", "infonr");

			// Each child reader is keyed on its number column and gets a DBNull filter on that
			// same column, because the LEFT JOINs put NULL there when a timeline has no info area
			// or an info area has no criteria.
			readInfos[1].KeyColumn = infoNrKeyColumn;
			readInfos[1].Filter = EntityDataTools.DBNullFilter(infoNrKeyColumn);

            var criteriaKeyColumn = readInfos.ToColumnIndex("criteria", "critnr");

            readInfos[2].KeyColumn = criteriaKeyColumn;
            readInfos[2].Filter = EntityDataTools.DBNullFilter(criteriaKeyColumn);

            // Sorting by name and then by info and criteria numbers keeps each timeline's rows
            // together. Unlike FindCriteria, the criteria join does not restrict crittype.
            var query = String.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM portal_timeline tl 
LEFT JOIN portal_timeline_infoarea info ON tl.timelineid = info.timelineid
LEFT JOIN portal_timeline_criteria criteria ON info.timelineid = criteria.timelineid AND info.infonr = criteria.infonr
WHERE tl.configid = ? AND (tl.verticalid = ? OR tl.verticalid = 0)
ORDER BY {1}",
				readInfos.SqlOutputColumns(),
				"tl.name, tl.configid DESC, tl.verticalid DESC, info.infonr, criteria.critnr");

			// The arguments bind in placeholder order: configid first, then verticalid.
			Connection.ExecuteQuery(query, configAndVertical.ConfigId, configAndVertical.VerticalId)
				.Read(entityWriter, readInfos);

			return entityWriter.GetRootCollectionOrEmpty<Timeline>();
		}

		/// <summary>
		/// Returns one timeline per name from the configs in the hierarchy, without loading info
		/// areas or criteria.
		/// </summary>
		public IEnumerable<Timeline> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// Rows are sorted by name, then configid and verticalid descending, so the first row
			// of each name is the one from the highest configid, and a vertical-specific row comes
			// before a verticalid 0 row.
			var sql = "SELECT portal_timeline.* FROM portal_timeline, portal_config\r\n" +
			          "WHERE portal_timeline.configid = portal_config.configid AND (verticalid = 0 OR verticalid = ?)\r\n" +
			          "AND portal_timeline.configid IN " + hierarchy.InClause() +
			          " ORDER BY portal_timeline.name, portal_timeline.configid DESC, verticalid DESC";
			using (var dataTable = Connection.ExecuteQuery(sql, hierarchy.VerticalId))
			{
                var keyColumn = dataTable.ToColumnIndex("timelineid");
                var nameColumn = dataTable.ToColumnIndex("name");
                var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
                // A row is kept if it is the first row, has the same key as the row before it, or
                // starts a new name. Example: rows (name A, configid 5, id 10) then (name A,
                // configid 3, id 7) give id 10 only, because the second row repeats the name with
                // a different key.
                Func<DataRow, DataRow, bool> filter = (row, previousRow) => previousRow == null || object.Equals(row[keyColumn], previousRow[keyColumn]) || !object.Equals(row[nameColumn], previousRow[nameColumn]);
                dataTable.Read(entityWriter, new EntityReaderInfo<Timeline> {KeyColumn = keyColumn, Filter = filter});
				return entityWriter.GetRootCollectionOrEmpty<Timeline>();
			}
		}

		/// <summary>
		/// Returns null, not an empty sequence, when no row matches. Otherwise it returns every
		/// match, ordered with the highest configid first and, within a config, a specific vertical
		/// before 0.
		/// </summary>
		private IEnumerable<Timeline> FindByName(IConfigAndVerticalIdHierarchy hierarchy, String name)
		{
			var sql = String.Format(CultureInfo.InvariantCulture, @"SELECT * FROM portal_timeline WHERE name = ? AND configid IN {0} AND (verticalid = ? OR verticalid = 0)
					  ORDER BY configid DESC, verticalid DESC", hierarchy.InClause());
			using (var dataTable = Connection.ExecuteQuery(sql, name, hierarchy.VerticalId))
			{
				if (dataTable.IsEmpty()) return null;

				var keyColumn = dataTable.ToColumnIndex("timelineid");

				var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

				dataTable.Read(entityWriter, new EntityReaderInfo<Timeline> {KeyColumn = keyColumn});

				return entityWriter.GetRootCollectionOrEmpty<Timeline>();
			}
		}

		/// <summary>
		/// Loads one timeline's info areas in infonr order; their keys come from infonr.
		/// </summary>
		IEntityCollection<TimelineInfoArea> FindInfoAreas(int timelineId)
		{
			using (var dataTable = Connection.ExecuteQuery(
				"SELECT * FROM portal_timeline_infoarea WHERE timelineid = ? order by infonr",
				timelineId))
			{
				var keyColumn = dataTable.ToColumnIndex("infonr");

				var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

				dataTable.Read(entityWriter, new EntityReaderInfo<TimelineInfoArea> {KeyColumn = keyColumn});

				return entityWriter.GetRootCollectionOrEmpty<TimelineInfoArea>();
			}
		}

	    /// <summary>
	    /// Only criteria with crittype "web" are read, which is the type CreateCriteria writes.
	    /// </summary>
	    IEntityCollection<TimelineInfoAreaCriteria> FindCriteria(int timelineId, int infoId)
	    {
            using (var dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_timeline_criteria WHERE timelineid = ? AND infonr = ? AND crittype = ? order by critnr",
                timelineId, infoId, "web"))
            {
                var keyColumn = dataTable.ToColumnIndex("critnr");

                var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

                dataTable.Read(entityWriter, new EntityReaderInfo<TimelineInfoAreaCriteria> { KeyColumn = keyColumn });

                return entityWriter.GetRootCollectionOrEmpty<TimelineInfoAreaCriteria>();
            }
	    }

        /// <summary>
        /// Returns null if the id does not exist. Otherwise it runs one extra query for info areas
        /// plus one criteria query per info area.
        /// </summary>
        public Timeline ReadById(int id)
		{
			using (var dataTable = Connection.ExecuteQuery("SELECT * FROM portal_timeline WHERE timelineid = ?", id))
			{
				if (dataTable.IsEmpty()) return null;

				var keyColumn = dataTable.ToColumnIndex("timelineid");

				var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

				dataTable.Read(entityWriter, new EntityReaderInfo<Timeline> {KeyColumn = keyColumn});

			    var result = entityWriter.GetRootCollectionOrEmpty<Timeline>().First();

			    // Each info area's Id is passed as the infonr when its criteria are looked up.
			    result.InfoAreas = FindInfoAreas(result.Id);

			    foreach (var infoArea in result.InfoAreas)
			        infoArea.Criteria = FindCriteria(result.Id, infoArea.Id);

                return result;
			}
		}

		/// <summary>
		/// Returns the first match from a config other than the hierarchy's own. Example: matches
		/// in configs 12 and 5 with ConfigId 12 give the configid 5 timeline; if only config 12
		/// matches, the result is null.
		/// </summary>
		public Timeline ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, String name)
		{
			var reports = FindByName(hierarchy, name);

			var configId = hierarchy.ConfigId;

			return (reports == null) ? (default(Timeline)) : (reports.FirstOrDefault(fc => fc.ConfigId != configId));
		}

		/// <summary>
		/// Takes the most specific match, the first in FindByName's order, and then loads its info
		/// areas and criteria.
		/// </summary>
		public Timeline ReadByName(IConfigAndVerticalIdHierarchy hierarchy, String name)
		{
			var result = default(Timeline);
		    var reports = FindByName(hierarchy, name);

		    if (reports != null)
		        result = reports.FirstOrDefault();

		    if (result != null)
		    {
		        result.InfoAreas = FindInfoAreas(result.Id);

		        foreach (var infoArea in result.InfoAreas)
		            infoArea.Criteria = FindCriteria(result.Id, infoArea.Id);
		    }

			return result;	
		}

		/// <summary>
		/// Stores only vertical, config and name, and returns the new timelineid without logging
		/// history.
		/// </summary>
		public Int32 Create(IConfigAndVerticalId configAndVertical, String name)
		{
			Permission.DemandCreateAccess(typeof (Timeline));
			Permission.DemandCreateAccess(configAndVertical);

			using (var transaction = Connection.BeginTransaction())
			{
			    // The duplicate check needs an exact vertical match, so a timeline of the same
			    // name under verticalid 0 does not block creation.
			    const string checkSql = "SELECT timelineid FROM portal_timeline WHERE name = ? AND configid = ? AND verticalid = ?";

                if (Connection.Exists(checkSql, name, configAndVertical.ConfigId, configAndVertical.VerticalId))
                    throw new InvalidOperationException("Failed to create timeline configuration! The target name is already in use.");

				// The arguments bind in the column order verticalid, configid, name.
				var id = Connection.ExecuteIdentityInsert(
					"portal_timeline",
					"timelineid",
					"verticalid, configid, name",
					" VALUES (",
					" ?,?,?)", configAndVertical.VerticalId, configAndVertical.ConfigId, name);
				transaction.Commit();

				return id;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public Timeline Create(Timeline entity)
		{
			Permission.DemandCreateAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
                const string checkSql = "SELECT timelineid FROM portal_timeline WHERE name = ? AND configid = ? AND verticalid = ?";

                if (Connection.Exists(checkSql, entity.Name, entity.ConfigId, entity.VerticalId))
                    throw new InvalidOperationException("Failed to create timeline configuration! The target name is already in use.");

                var id = Connection.ExecuteIdentityInsert(
                    "portal_timeline",
                    "timelineid",
                    "verticalid, configid, name",
                    " VALUES (",
                    " ?,?,?)", entity.VerticalId, entity.ConfigId, entity.Name);

                transaction.Commit();

				entity = this.ReadById(id);

				UnitHistory.AddCreate(Connection, entity);

				return entity;
			}
		}

		/// <summary>
		/// The source is read before any permission check, so a missing source fails with
		/// InvalidOperationException whatever the caller's rights.
		/// </summary>
		public Timeline Copy(IConfigAndVerticalId configAndVertical, Int32 sourceId, String targetName = null)
		{
			var source = this.ReadById(sourceId);

			if (source == null)
				throw new InvalidOperationException("Failed to copy timeline configuration! The source does not exist.");

			Permission.DemandCopyAccess(typeof (Timeline));
			Permission.DemandCreateAccess(configAndVertical);

			targetName = targetName ?? source.Name;

			// Unlike Create, this name check also counts rows with verticalid 0 in the target
			// config.
			using (var dataTable = Connection.ExecuteQuery(
				"SELECT name FROM portal_timeline WHERE name = ? AND configid = ? AND (verticalid = ? OR verticalid = 0)",
				targetName, configAndVertical.ConfigId, configAndVertical.VerticalId))
			{
				if (!dataTable.IsEmpty())
					throw new InvalidOperationException("Failed to copy timeline configuration! The target name is already in use.");
			}

			using (var transaction = Connection.BeginTransaction())
			{
				// The insert-select takes the description from the source row in the database
				// rather than from the loaded entity.
				var id = Connection.ExecuteIdentityInsert(
					"portal_timeline",
					"timelineid",
					"verticalid, configid, name, description",
					"SELECT ", " ?, ?, ?, description FROM portal_timeline WHERE timelineid = ?",
					configAndVertical.VerticalId, configAndVertical.ConfigId, targetName, sourceId);

				// Child rows are copied with the new timelineid but keep their infonr and critnr,
				// and criteria of every crittype, setting3 included, are copied.
				using (var table = Connection.ExecuteQuery("select * from portal_timeline_infoarea where timelineid=?", sourceId))
                {
                    foreach (DataRow row in table.Rows)
                        Connection.ExecuteStatement("insert into portal_timeline_infoarea (timelineid, infonr, tableid, datefieldid, filtername, linkid) values (?,?,?,?,?,?)",
                            id, row["infonr"], row["tableid"], row["datefieldid"], row["filtername"], row["linkid"]);
                }

                using (var table = Connection.ExecuteQuery("select * from portal_timeline_criteria where timelineid=?", sourceId))
                {
                    foreach (DataRow row in table.Rows)
                        Connection.ExecuteStatement("insert into portal_timeline_criteria (timelineid, infonr, crittype, critnr, setting1, setting2, setting3, fieldid, operator, valuefrom, valueto, valuefromcatvalid) values (?,?,?,?,?,?,?,?,?,?,?,?)",
                            id, row["infonr"], row["crittype"], row["critnr"], row["setting1"], row["setting2"], row["setting3"], row["fieldid"], row["operator"], row["valuefrom"], row["valueto"], row["valuefromcatvalid"]);
                }

				// The result is re-read and logged inside the transaction, before the commit.
				var result = ReadById(id);

				UnitHistory.AddCopy(Connection, result, source);

				transaction.Commit();

				return result;
			}
		}

        /// <summary>
        /// Criteria are numbered from 0 and null entries are skipped without using a number.
        /// Example: [a, null, b] is stored as critnr 0 and 1.
        /// </summary>
        private void CreateInfoArea(int timelineId, int infoId, TimelineInfoArea infoArea)
        {
            Connection.ExecuteStatement("insert into portal_timeline_infoarea (timelineid, infonr, tableid, datefieldid, filtername, linkid) values (?,?,?,?,?,?)",
                timelineId, infoId, infoArea.TableId, infoArea.DateFieldId, infoArea.FilterName, infoArea.LinkId);

            if (infoArea.Criteria == null) return;

            var criteriaId = -1;

            foreach (var criteria in infoArea.Criteria.Where(criteria => criteria != null))
                CreateCriteria(timelineId, infoId, ++criteriaId, criteria);

        }

        /// <summary>
        /// ImageName goes to setting1 and Style to setting2; setting3 is not written. The crittype
        /// is fixed to "web" so that FindCriteria reads the row back.
        /// </summary>
        private void CreateCriteria(int timelineId, int infoId, int criteriaId, TimelineInfoAreaCriteria criteria)
        {
            Connection.ExecuteStatement("insert into portal_timeline_criteria (timelineid, infonr, crittype, critnr, setting1, setting2, fieldid, operator, valuefrom, valueto, valuefromcatvalid) values (?,?,?,?,?,?,?,?,?,?,?)",
                timelineId, infoId, "web", criteriaId, criteria.ImageName, criteria.Style, criteria.FieldId, criteria.ComparisonOperator, criteria.ValueFrom, criteria.ValueTo, criteria.CatalogValueIdFrom);

        }


		/// <summary>
		/// Returns null when the id does not exist, before any permission check. Otherwise the
		/// parent row and both child tables are removed in one transaction.
		/// </summary>
		public Timeline Delete(Int32 id)
		{
			var entity = this.ReadById(id);

			if (entity == null) return null;

			Permission.DemandDeleteAccess(entity);

            var connection = Connection;
			using (var transaction = connection.BeginTransaction())
			{
				connection.ExecuteStatement("DELETE FROM portal_timeline WHERE timelineid = ?", entity.Id);

                connection.ExecuteStatement("DELETE FROM portal_timeline_infoarea WHERE timelineid = ?", entity.Id);
                connection.ExecuteStatement("DELETE FROM portal_timeline_criteria WHERE timelineid = ?", entity.Id);

                // The deletion is logged with the entity as it was before removal.
                UnitHistory.AddDelete(Connection, entity);

				transaction.Commit();

				return entity;
			}
		}

	    /// <summary>
	    /// Only description is updated on the parent row; name, config and vertical stay unchanged.
	    /// </summary>
	    public Timeline Update(Timeline entity, UnitHistoryInfo historyInfo = null)
		{
			if (entity == null) throw new ArgumentNullException("entity");

			Permission.DemandUpdateAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
				Connection.ExecuteStatement("UPDATE portal_timeline SET description = ? WHERE timelineid = ?",
					entity.Description, entity.Id);

			    // The child rows are fully replaced: the delete removes criteria of every
			    // crittype, while CreateCriteria re-creates only "web" rows.
			    Connection.ExecuteStatement("delete from portal_timeline_infoarea where timelineid=?", entity.Id);
			    Connection.ExecuteStatement("delete from portal_timeline_criteria where timelineid=?", entity.Id);

			    if (entity.InfoAreas != null)
			    {
			        // Info areas get infonr 0, 1, ... in list order with nulls skipped, so stored
			        // numbers can differ from the ones the caller held. Example: [x, null, y]
			        // becomes 0 and 1.
			        var infoId = -1;

			        foreach (var infoArea in entity.InfoAreas.Where(infoArea => infoArea != null))
			            CreateInfoArea(entity.Id, ++infoId, infoArea);
	                
			    }

				// Re-reading inside the transaction returns the stored state, which is logged with
				// historyInfo before the commit.
				entity = this.ReadById(entity.Id);

				UnitHistory.AddUpdate(Connection, entity, historyInfo);

				transaction.Commit();

				return entity;
			}
		}

	}

}
