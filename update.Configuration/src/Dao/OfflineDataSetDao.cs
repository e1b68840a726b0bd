/*
 * Reads and writes offline datasets kept in PORTAL_DATASET, with child rows in
 * PORTAL_DATASET_FILTER and PORTAL_DATASET_LINKS keyed by datasetid. All reads go through the
 * private Find. It builds a WHERE clause from a configuration/vertical scope and an optional extra
 * condition, and keeps one dataset row per name. Unless LazyLoad is set, it also loads the filters
 * and links for all of them in two more queries. With LazyLoad set, LoadEntity fills the children
 * later for each entity. Delete, Copy, Create and Update each demand permissions and run their
 * statements inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using OfflineDataSet = update.Configuration.Entities.OfflineDataSet;
using OfflineDataSetFilter = update.Configuration.Entities.OfflineDataSetFilter;
using OfflineDataSetLink = update.Configuration.Entities.OfflineDataSetLink;

namespace update.Configuration.Dao {
	[Export(typeof(IReadByIdDao<OfflineDataSet>), Scope = "$transient"), Export(typeof(IFindDao<OfflineDataSet>), Scope = "$transient"), Export(typeof(ILazyLoadDao<OfflineDataSet>), Scope = "$transient")]
	internal class OfflineDataSetDao : SimpleDaoBase<OfflineDataSet>, IReadByIdDao<OfflineDataSet> {
		#region Find

		/// <summary>
		/// Return all offline datasets for the given configuration ID
		/// </summary>
		/// <returns>all offline datasets, or an empty collection if none are available</returns>
		public override IEnumerable<OfflineDataSet> Find(IConfigAndVerticalId configAndVertical) {
			var configAndVerticalHierarchy = ConfigAndVerticalIdHierarchy.From(configAndVertical);
			// Restricts the lookup to the given configuration, so datasets from parent
			// configurations are not included here.
			return Find(configAndVerticalHierarchy, EntityLookupScope.ThisConfigurationOnly);
		}

		/// <summary>
		/// When true, Find skips the child queries and leaves Filters and Links as the reader
		/// produced them, so callers must call LoadEntity before using them.
		/// </summary>
		public bool LazyLoad { get; set; }

		/// <summary>
		/// Fills only the collections that are still null, so calling it on an eagerly loaded or
		/// already loaded entity runs no query. Each child collection is read ordered by nr and
		/// keyed by that column.
		/// </summary>
		public void LoadEntity(OfflineDataSet entity) {
			if (entity.Filters == null) {
				var filters = Connection.ExecuteQuery("SELECT * FROM PORTAL_DATASET_FILTER WHERE datasetid = ? ORDER BY nr", entity.Id);
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(filters, writer, new EntityReaderInfo<OfflineDataSetFilter> { KeyColumn = filters.ToColumnIndex("nr") });
				entity.Filters = writer.GetRootCollectionOrEmpty<OfflineDataSetFilter>();
			}
			if (entity.Links == null) {
				var links = Connection.ExecuteQuery("SELECT * FROM PORTAL_DATASET_LINKS WHERE datasetid = ? ORDER BY nr", entity.Id);
				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(links, writer, new EntityReaderInfo<OfflineDataSetLink> { KeyColumn = links.ToColumnIndex("nr") });
				entity.Links = writer.GetRootCollectionOrEmpty<OfflineDataSetLink>();
			}
		}

		/// <summary>
		/// addWhere is a raw SQL fragment that is pasted into the statement. When configAndVertical
		/// is null, no configuration condition is added and scope is not checked.
		/// </summary>
		private IEnumerable<OfflineDataSet> Find(IConfigAndVerticalIdHierarchy configAndVertical, EntityLookupScope scope, string addWhere = null) {
			string withConfigWhere = null;
			if (configAndVertical != null) {
				if (scope == EntityLookupScope.ThisConfigurationOnly) {
					// For ConfigId 5 and VerticalId 2 this yields "configid = 5 AND (verticalid =
					// 0 OR verticalid = 2)". Rows with vertical 0 therefore match every vertical.
					withConfigWhere = string.Format(CultureInfo.InvariantCulture, "configid = {0} AND (verticalid = 0 OR verticalid = {1})", configAndVertical.ConfigId, configAndVertical.VerticalId);
				} else if (scope == EntityLookupScope.ThisOrParentConfiguration) {
					withConfigWhere = "configid in " + Sql.InClause(configAndVertical);
				} else {
					// Any scope other than the two handled values is rejected, but only when a
					// hierarchy was given.
					throw new ArgumentException("Cannot look up entities with no scope", "scope");
				}
			}

			if (addWhere != null && withConfigWhere != null) {
				// For example, "datasetid = 7" combined with a configuration condition becomes
				// "(datasetid = 7) AND (configid in ...)".
				addWhere = string.Format(CultureInfo.InvariantCulture, "({0}) AND ({1})", addWhere, withConfigWhere);
			} else if (withConfigWhere != null) {
				addWhere = withConfigWhere;
			}

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			// Within one name, the rows with the highest ConfigId and then the highest VerticalId
			// come first. The row filter below depends on this order to pick the winning dataset.
			var query = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM PORTAL_DATASET WHERE {0} ORDER BY name, ConfigId DESC, VerticalId DESC", addWhere);
			var subSubQueryTable = Connection.ExecuteQuery(query);
			if (subSubQueryTable.IsEmpty()) {
				return Enumerable.Empty<OfflineDataSet>();
			}

			var columnIndexId = subSubQueryTable.ToColumnIndex("datasetid");
			var columnIndexName = subSubQueryTable.ToColumnIndex("name");

			// Keeps a row if it is the first one, belongs to the same dataset as the preceding
			// row, or starts a new name. For rows (A, id 10, config 3), (A, id 4, config 1), (B,
			// id 5, config 1), ids 10 and 5 are kept and id 4 is dropped.
			Func<DataRow, DataRow, bool> filter = (row, previousRow) => {
				return previousRow == null || Equals(previousRow[columnIndexId], row[columnIndexId]) || !Equals(previousRow[columnIndexName], row[columnIndexName]);
			};
			EntityDataTools.Read(subSubQueryTable, writer, new EntityReaderInfo<OfflineDataSet> { KeyColumn = columnIndexId, Filter = filter });
			var result = writer.GetRootCollectionOrEmpty<OfflineDataSet>();

			if (!LazyLoad) {
				// We will read all dependent data here and merge it to the existing result

				var queryFilter = string.Format(CultureInfo.InvariantCulture, "datasetid IN (SELECT datasetid FROM PORTAL_DATASET WHERE {0})", addWhere);
				subSubQueryTable = Connection.ExecuteQuery("SELECT * FROM PORTAL_DATASET_FILTER WHERE " + queryFilter + " ORDER BY nr");
				writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(subSubQueryTable, writer, new EntityReaderInfo<OfflineDataSetFilter> { KeyColumn = subSubQueryTable.ToColumnIndex("nr") });
				OfflineDataSet offlineDataSet;
				foreach (var filterItem in writer.GetRootCollectionOrEmpty<OfflineDataSetFilter>()) {
					// Filters and links are added in nr order because both queries sort by nr.
					if (result.TryGetById(filterItem.DataSetId, out offlineDataSet)) {
						if (offlineDataSet.Filters == null) {
							offlineDataSet.Filters = EntityCollection.Create<OfflineDataSetFilter>();
						}
						offlineDataSet.Filters.Add(filterItem);
					}
				}

				subSubQueryTable = Connection.ExecuteQuery("SELECT * FROM PORTAL_DATASET_LINKS WHERE " + queryFilter + " ORDER BY nr");
				writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(subSubQueryTable, writer, new EntityReaderInfo<OfflineDataSetLink> { KeyColumn = subSubQueryTable.ToColumnIndex("nr") });
				foreach (var linkItem in writer.GetRootCollectionOrEmpty<OfflineDataSetLink>()) {
					if (result.TryGetById(linkItem.DataSetId, out offlineDataSet)) {
						if (offlineDataSet.Links == null) {
							offlineDataSet.Links = EntityCollection.Create<OfflineDataSetLink>();
						}
						offlineDataSet.Links.Add(linkItem);
					}
				}

				// After eager loading, every dataset has non-null, possibly empty Filters and
				// Links. Update enumerates both collections.
				foreach (var dataSet in result) {
					if (dataSet.Filters == null) {
						dataSet.Filters = EntityCollection.Create<OfflineDataSetFilter>();
					}
					if (dataSet.Links == null) {
						dataSet.Links = EntityCollection.Create<OfflineDataSetLink>();
					}
				}
			}

			return result;
		}

		public OfflineDataSet ReadById(IConfigAndVerticalId configAndVertical, int id) {
			var configAndVerticalHierarchy = ConfigAndVerticalIdHierarchy.From(configAndVertical);
			// Searches this and parent configurations. If several configurations hold this id,
			// only the first row in the sort order is returned. Returns null when nothing matches.
			return this.Find(configAndVerticalHierarchy, EntityLookupScope.ThisOrParentConfiguration, "datasetid = " + id).FirstOrDefault();
		}

		public OfflineDataSet ReadById(int id) {
			// Passing no hierarchy drops every configuration condition, so the dataset is found by
			// id alone.
			return this.Find(null, EntityLookupScope.ThisOrParentConfiguration, "datasetid = " + id).FirstOrDefault();
		}

		#endregion Find

		#region Delete

		/// <summary>
		/// Delete the given offlinedataset
		/// </summary>
		public void Delete(int id) {
			using (var transaction = Connection.BeginTransaction()) {
				// The read runs inside the transaction. An id that does not exist deletes nothing
				// and raises no error.
				var offlineDataSet = ReadById(id);
				if (offlineDataSet != null) {
					// If the permission demand throws, the transaction is disposed without a
					// commit.
					Permission.DemandDeleteAccess(offlineDataSet);

					// Link and filter rows are removed before the parent dataset row.
					Connection.ExecuteStatement("DELETE FROM PORTAL_DATASET_LINKS WHERE datasetid = ?", id);
					Connection.ExecuteStatement("DELETE FROM PORTAL_DATASET_FILTER WHERE datasetid = ?", id);
					Connection.ExecuteStatement("DELETE FROM PORTAL_DATASET WHERE datasetid = ?", id);
				}
				transaction.Commit();
			}
		}

		#endregion Delete

		#region Create

		/// <summary>
		/// A verticalId above 0 places the copy in that vertical. The default of -1, or any value
		/// up to 0, keeps the source's own vertical. If a dataset with the source's name already
		/// exists in the target, nothing is inserted and sourceId itself is returned.
		/// </summary>
		public int Copy(int configId, int sourceId, int verticalId = -1) {
			Permission.DemandCopyAccess(typeof(OfflineDataSet));
			Permission.DemandCreateAccess(configId);

			int result;
			using (var transaction = Connection.BeginTransaction()) {
				var dt = verticalId > 0
					? Connection.ExecuteQuery("SELECT datasetid FROM PORTAL_DATASET WHERE name IN (SELECT src.name FROM PORTAL_DATASET src WHERE src.datasetid = ?) AND ConfigId = ? AND VerticalId = ?", sourceId, configId, verticalId)
					: Connection.ExecuteQuery("SELECT datasetid FROM PORTAL_DATASET WHERE name IN (SELECT src.name FROM PORTAL_DATASET src WHERE src.datasetid = ? AND src.VerticalId = PORTAL_DATASET.VerticalId) AND ConfigId = ?", sourceId, configId);
				if (dt.IsEmpty()) {
					if (verticalId > 0) {
						// Copies name, tableid and the text ids from the source row into a new
						// identity row. The new datasetid in result is then used for the child
						// rows.
						result = Connection.ExecuteIdentityInsert("portal_dataset", "datasetid", "name, tableid, textgroupid, textid, ConfigId, VerticalId", "SELECT ", "name,tableid,textgroupid, textid,?,? FROM PORTAL_DATASET WHERE datasetid = ?", configId, verticalId, sourceId);
					} else {
						result = Connection.ExecuteIdentityInsert("portal_dataset", "datasetid", "name, tableid, textgroupid, textid, ConfigId, VerticalId", "SELECT ", "name,tableid,textgroupid, textid,?,VerticalId FROM PORTAL_DATASET WHERE datasetid = ?", configId, sourceId);
					}

					// Children are copied with their nr values unchanged, so their order matches
					// the source.
					Connection.ExecuteStatement("INSERT INTO PORTAL_DATASET_FILTER (datasetid,nr,filtertype,filtername) SELECT ?,nr,filtertype,filtername FROM PORTAL_DATASET_FILTER WHERE datasetid = ?", result, sourceId);
					Connection.ExecuteStatement("INSERT INTO PORTAL_DATASET_LINKS (datasetid,nr,name,linkid,filtername) SELECT ?,nr,name,linkid,filtername FROM PORTAL_DATASET_LINKS WHERE datasetid = ?", result, sourceId);
				} else {
					result = sourceId;
				}
				transaction.Commit();
			}
			return result;
		}

		/// <summary>
		/// Create a new offlinedataset
		/// </summary>
		public int Create(IConfigAndVerticalId configAndVertical, string name, int tableId) {
			Permission.DemandCreateAccess(typeof(OfflineDataSet));
			Permission.DemandCreateAccess(configAndVertical);

			using (var transaction = Connection.BeginTransaction()) {
				if (string.IsNullOrEmpty(name)) {
					// With no name given, the name is read from PORTAL_TABLE for tableId.
					// Sql.VerticalSql builds that query for the vertical.
					name = (string)Connection.ExecuteQueryScalar(Sql.VerticalSql(configAndVertical.VerticalId, "SELECT {InfoAreaId} FROM PORTAL_TABLE WHERE tableid = ?"), tableId);
				}

				// Uses the same config/vertical match as ThisConfigurationOnly. It runs before the
				// empty-name check, so an empty inferred name is looked up first.
				if (!Connection.ExecuteQuery("SELECT * FROM PORTAL_DATASET WHERE name = ? AND ConfigId = ? AND (VerticalId = 0 OR VerticalId = ?)", name, configAndVertical.ConfigId, configAndVertical.VerticalId).IsEmpty()) {
					throw new InvalidOperationException("Dataset already exists");
				}
				if (string.IsNullOrEmpty(name)) {
					throw new ArgumentException("No name was given or could be inferred.", "name");
				}

				// Only name, tableid, ConfigId and VerticalId are written; hide and the text ids
				// are not set here.
				var result = Connection.ExecuteIdentityInsert("portal_dataset", "datasetid", "name, tableid, ConfigId, VerticalId", "VALUES (", "?,?,?,?)", name, tableId, configAndVertical.ConfigId, configAndVertical.VerticalId);

				transaction.Commit();

				return result;
			}
		}

		#endregion Create

		#region Update

		/// <summary>
		/// Update an existing offlinedataset
		/// </summary>
		public void Update(OfflineDataSet entity) {
			// Only hide and the text ids of the dataset row change; name and tableid are left as
			// stored. Filters and Links must be non-null, so an entity read with LazyLoad needs
			// LoadEntity first.
			Permission.DemandUpdateAccess(entity);

			using (var transaction = Connection.BeginTransaction()) {
				var textEntry = Sql.TextEntry(entity.TextGroupId, entity.TextId);
				Connection.ExecuteStatement("UPDATE PORTAL_DATASET SET hide = ?, textgroupid = ?, textid = ? WHERE datasetid = ?", entity.Hide, textEntry.TextGroupId, textEntry.TextId, entity.Id);

				// Children are replaced wholesale: all existing rows are deleted, and each entry
				// is re-inserted with its Id as nr.
				Connection.ExecuteStatement("DELETE FROM PORTAL_DATASET_FILTER WHERE datasetid = ?", entity.Id);
				Connection.ExecuteStatement("DELETE FROM PORTAL_DATASET_LINKS WHERE datasetid = ?", entity.Id);
				foreach (var filter in entity.Filters) {
					Connection.ExecuteStatement("INSERT INTO PORTAL_DATASET_FILTER (datasetid,nr,filtertype,filtername) VALUES (?,?,?,?)", entity.Id, filter.Id, filter.FilterType, filter.FilterName);
				}
				foreach (var link in entity.Links) {
					// A negative LinkId is stored as NULL.
					Connection.ExecuteStatement("INSERT INTO PORTAL_DATASET_LINKS (datasetid,nr,name,linkid,filtername) VALUES (?,?,?,?,?)", entity.Id, link.Id, link.Name, link.LinkId < 0 ? null : (object)link.LinkId, link.FilterName);
				}

				transaction.Commit();
			}
		}

		#endregion Update
	}
}
