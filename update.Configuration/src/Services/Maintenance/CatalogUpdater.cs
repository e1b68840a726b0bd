using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Logging;
using CatalogValue = update.Configuration.Entities.CatalogValue;

namespace update.Configuration.Services.Maintenance
{
	internal class CatalogUpdater : MaintenanceBase
	{
		private readonly bool _fixedCatalogs;

		private CatalogSyncMode _syncMode;
		private IDictionary<Int32, CatalogUpdaterCatalog> _cachedFixedCatalogs;
		private IDictionary<Int32, CatalogUpdaterCatalog> _cachedVariableCatalogs;

		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogUpdater"/> class.
		/// </summary>
		/// <param name="config">Configuration object.</param>
		public CatalogUpdater(Configuration config) : this(config, false) 
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogUpdater"/> class.
		/// </summary>
		/// <param name="config">Configuration object.</param>
		/// <param name="fixedCatalogs">Catalog set.</param>
		public CatalogUpdater(Configuration config, Boolean fixedCatalogs) : base(config)
		{
			_fixedCatalogs = fixedCatalogs;
			// This mode applies when a catalog has no sync mode of its own in portal_catalog.
			// Command execution may still switch it to Text when external keys are missing.
			_syncMode = fixedCatalogs ? CatalogSyncMode.Code : CatalogSyncMode.ExternalKey;
			DisplayLanguage = LanguageUid.Invalid;
		}

		/// <summary>
		/// Gets or sets a value indicating whether unused categories are displayed.
		/// </summary>
		/// <value><see langword="true"/> if unused catalogs should be read; otherwise <see langword="false"/>.</value>
		public Boolean AllCatalogs { get; set; }

		/// <summary>
		/// Gets a value indicating whether only fixed catalogs are acceptable.
		/// </summary>
		/// <value><see langword="true"/> if fixed catalogs are acceptable, otherwise <see langword="false"/>.</value>
		public Boolean FixedCatalogs
		{
			get { return _fixedCatalogs; }
		}

		/// <summary>
		/// Gets or sets the catalog synchronization mode.
		/// </summary>
		/// <value>Synchronization mode.</value>
		public CatalogSyncMode SyncMode
		{
			get { return _syncMode; }
			set
			{
				// Fixed catalogs are matched only by code, so any other mode is rejected. The
				// constructor already sets Code for them.
				if (_fixedCatalogs && (value != CatalogSyncMode.Code))
				{
					throw new NotSupportedException("Fixed catalogs can only be synchronized by code.");
				}

				_syncMode = value;
			}
		}

		/// <summary>
		/// Gets or sets the language in which the catalog values are to be synchronized.
		/// </summary>
		/// <value>Language where catalog values can be synchronized in.</value>
		public LanguageUid DisplayLanguage { get; set; }

		/// <summary>
		/// Reads a single catalog from the designer.
		/// </summary>
		/// <param name="catalogNr">Number of the catalog to be read.</param>
		/// <returns>Catalog; if no catalog is read, an exception is thrown.</returns>
		public CatalogUpdaterCatalog ReadCatalogs(Int32 catalogNr)
		{
			using (var conn = Database.OpenConnection())
			{
				// Reads the cached catalog list and indexes it. The dictionary indexer throws
				// KeyNotFoundException when the number is not a catalog the CRM knows.
				return ReadCatalogs(conn)[catalogNr];
			}
		}

		/// <summary>
		/// Reads the categories available in the selected catalog set.
		/// </summary>
		/// <returns>Catalog entries returned as a dictionary with the entry's identifier as the key.</returns>
		[NotNull]
		public IDictionary<Int32, CatalogUpdaterCatalog> ReadCatalogs(
			)
		{
			Dictionary<Int32, CatalogUpdaterCatalog> catalogs = new Dictionary<Int32, CatalogUpdaterCatalog>();

			using (var conn = Database.OpenConnection())
			using (var tc = conn.BeginTransaction())
			{
				// Get catalog names from the CRM.
				IDictionary<Int32, CatalogUpdaterCatalog> crmCatalogs = ReadCatalogs(conn);

				// Gets the list of catalogs that are in use by the designer.
				String usageSql = "SELECT {{CatalogNr}}, Count(*) As Usage "
					+ "FROM portal_field WHERE (verticalid = ? OR verticalid = 0) AND type = '{0}' AND (Deleted = 0 OR Deleted Is Null) AND NOT {{CatalogNr}} Is NULL";
				// Field type 'X' marks fixed catalogs and 'K' marks variable ones. The same
				// letters are used again for the usage count in Update.
				usageSql = String.Format(CultureInfo.CurrentUICulture, usageSql, _fixedCatalogs ? "X" : "K");

				DataTable designerCatalogs;

				// Read only valid/proposed category.
				if (!AllCatalogs)
				{
					String validCatalogSql = " AND {{CatalogNr}} IN (SELECT {0}{{KatNr}} FROM portal_catalog WHERE (portal_catalog.verticalid = portal_field.verticalid OR portal_catalog.verticalid = 0))";
					// Fixed catalogs are stored in portal_catalog under negated numbers. The "-"
					// prefix negates the column so it compares with the positive number in
					// portal_field.
					validCatalogSql = String.Format(CultureInfo.CurrentUICulture, validCatalogSql, _fixedCatalogs ? "-" : String.Empty);

					usageSql += validCatalogSql;
				}

				usageSql += " GROUP BY {CatalogNr} ORDER BY {CatalogNr}";
				usageSql = Sql.VerticalSql(Configuration.Vertical, usageSql);

				designerCatalogs = conn.ExecuteQuery(usageSql, Configuration.Vertical);

				if (designerCatalogs != null)
				{
					foreach (DataRow row in designerCatalogs.Rows)
					{
						Int32 catalogNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
						// Only non-negative numbers that the CRM also reports are listed. Designer
						// fields pointing at unknown catalogs are silently dropped.
						if ((catalogNr >= 0) && crmCatalogs.TryGetValue(catalogNr, out var crmCatalog))
						{
							CatalogUpdaterCatalog catalog = new CatalogUpdaterCatalog {
								FixedCatalog = _fixedCatalogs,
								CatalogNr = catalogNr,
								UsageCount = row.GetInt32(1, 0),
								CatalogName = crmCatalog.CatalogName,
								IsBaseCatalog = crmCatalog.IsBaseCatalog,
								CoreCatalogNr = crmCatalog.CoreCatalogNr
							};

							// A negative parent number means there is no parent. In that case the
							// parent fields keep their defaults.
							if (crmCatalog.ParentCatalogNr >= 0)
							{
								catalog.ParentCatalogNr = crmCatalog.ParentCatalogNr;
								catalog.ParentCatalogName = crmCatalog.ParentCatalogName;
								catalog.ParentCoreCatalogNr = crmCatalog.ParentCoreCatalogNr;
							}

							catalog.UniqueFieldId = crmCatalog.UniqueFieldId;
							catalog.InfoAreaId = crmCatalog.InfoAreaId;

							catalogs.Add(catalog.CatalogNr, catalog);
						}
					}

					// Load data about the catalogs in the designer.
					String sql = "SELECT {0}portal_catalog.{{KatNr}}, portal_catalog.CompleteDate, count(*) As ValueCount "
						+ "FROM portal_catalog, portal_catalog_value "
						+ "WHERE portal_catalog.katnr = portal_catalog_value.katnr AND portal_catalog.verticalid = portal_catalog_value.verticalid "
						+ "AND (portal_catalog.verticalid = ? OR portal_catalog.verticalid = 0) AND portal_catalog.{{KatNr}} {1} 0 GROUP BY portal_catalog.{{KatNr}}, "
						+ "portal_catalog.CompleteDate ORDER BY portal_catalog.{{KatNr}} {2}";

					if (_fixedCatalogs)
					{
						// Fixed catalogs have negative numbers, so they are filtered with "< 0".
						// Sorting descending gives ascending catalog numbers, e.g. stored -3, -7
						// sort as -3, -7 and negate to 3, 7.
						sql = String.Format(CultureInfo.InvariantCulture, sql, "-", "<", "DESC");
					}
					else
					{
						sql = String.Format(CultureInfo.InvariantCulture, sql, String.Empty, ">", String.Empty);
					}
					sql = Sql.VerticalSql(Configuration.Vertical, sql);

					designerCatalogs = conn.ExecuteQuery(sql, Configuration.Vertical);

					// Check catalogs if they exist in the database
					if (designerCatalogs != null)
					{
						foreach (DataRow row in designerCatalogs.Rows)
						{
							Int32 catalogNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
							if (catalogs.TryGetValue(catalogNr, out var catalog))
							{
								catalog.CatalogInDatabase = true;
								// The value count comes from an inner join, so catalogs without
								// values never appear here. The next query handles those.
								catalog.ValuesInDatabase = row.GetInt32(2);
								catalog.LastSynchDate = row.GetDateTime(1);
							}
							else
							{
								update.Lib.Logging.Log.Current.Warning(LogFacilities.Catalogs, String.Format(CultureInfo.InvariantCulture, "Failed to read catalogs! Catalog #{0} exists in designer database, but this catalog does not exist in the datamodel", catalogNr));
							}
						}
					}

					// Now, check for any empty catalogs that might have synchronized only
					// once and then were emptied.
					sql = "SELECT {0}portal_catalog.{{KatNr}}, portal_catalog.CompleteDate FROM portal_catalog WHERE (verticalid = ? OR verticalid = 0) "
						+ "AND portal_catalog.katnr {1} 0 AND NOT portal_catalog.{{KatNr}} IS NULL "
						+ "AND NOT EXISTS (SELECT * FROM portal_catalog_value WHERE portal_catalog_value.katnr = portal_catalog.katnr "
						+ "AND portal_catalog_value.verticalid = portal_catalog.verticalid)";

					if (_fixedCatalogs)
					{
						sql = String.Format(CultureInfo.InvariantCulture, sql, "-", "<");
					}
					else
					{
						sql = String.Format(CultureInfo.InvariantCulture, sql, String.Empty, ">");
					}
					sql = Sql.VerticalSql(Configuration.Vertical, sql);

					designerCatalogs = conn.ExecuteQuery(sql, Configuration.Vertical);

					// Check catalogs if they exist in the database
					if (designerCatalogs != null)
					{
						foreach (DataRow row in designerCatalogs.Rows)
						{
							Int32 catalogNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
							// An empty catalog only gets its last sync date. ValuesInDatabase and
							// CatalogInDatabase are left unset.
							if (catalogs.TryGetValue(catalogNr, out var catalog))
							{
								// there are no catalog values in the designer; so the catalog has
								// to be empty
								catalog.LastSynchDate = row.GetDateTime(1);
							}
							else
							{
								update.Lib.Logging.Log.Current.Warning(LogFacilities.Catalogs, String.Format(CultureInfo.InvariantCulture, "Failed to read catalogs! Catalog #{0} exists in designer database, but this catalog does not exist in the datamodel", catalogNr));
							}
						}
					}
				}

				// The transaction only wraps reads and is committed so it is closed cleanly.
				tc.Commit();
				return catalogs;
			}
		}

		/// <summary>
		/// Updates the selected catalog.
		/// </summary>
		/// <param name="catalogNr">Number of the catalog to be updated.</param>
		/// <returns>Updated catalog record.</returns>
		public CatalogUpdaterCatalog Update(Int32 catalogNr)
		{
			// get catalog from CRM
			CatalogUpdaterCatalog currentCatalog = ReadCatalogs(catalogNr);

			// save original catalog number before it's changed
			Int32 realCatalogNr = _fixedCatalogs ? -catalogNr : catalogNr;
			// Fixed catalogs are addressed by negated numbers, e.g. CRM catalog 5 becomes -5 in
			// portal_catalog.
			Int32 designerCatalogNr = _fixedCatalogs ? -currentCatalog.CoreCatalogNr : currentCatalog.CoreCatalogNr;
			Int32 verticalid = Configuration.Vertical;

			// Do not update a catalog twice.
			if (currentCatalog.IsAlreadyUpdated)
			{
				return currentCatalog;
			}

			try
			{
				using (var conn = Database.OpenConnection())
				{
					using (var tc = conn.BeginTransaction())
					{
						// get catalog from designer
						DataTable designerCatalogs = conn.ExecuteQuery(Sql.VerticalSql(verticalid, "SELECT KatNr, verticalid, ParentKatNr, {KatNr} FROM portal_catalog WHERE {KatNr} = ? AND (verticalid = ? OR verticalid = 0)"), realCatalogNr, verticalid);
						// Look up by the CRM number first. If that finds nothing, fall back to the
						// designer number, but only when a core number exists.
						if (designerCatalogs.Rows.Count <= 0 && designerCatalogNr != 0)
						{
							designerCatalogs = conn.ExecuteQuery(Sql.VerticalSql(verticalid, "SELECT KatNr, verticalid, ParentKatNr, {KatNr} FROM portal_catalog WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)"), designerCatalogNr, verticalid);
						}
						// The parent's core number takes precedence, so the stored parent link
						// matches the designer numbering. Otherwise the CRM parent number is used.
						Int32 parentCatalogNr = currentCatalog.ParentCoreCatalogNr > 0 ? currentCatalog.ParentCoreCatalogNr : currentCatalog.ParentCatalogNr;

						// does catalog already exist in designer
						if (designerCatalogs.Rows.Count <= 0)
						{
							// catalog does not exist: insert it
							_cachedFixedCatalogs = null;
							_cachedVariableCatalogs = null;

							// core catalogs may overwrite existing catalogs, so try to find catalog with designercatalog number,
							// if designer catalogs is empty, otherwise use same catalog number in designer as in CRM
							designerCatalogNr = _fixedCatalogs ? realCatalogNr : (currentCatalog.CoreCatalogNr > 0 ? currentCatalog.CoreCatalogNr : realCatalogNr);

							conn.ExecuteVerticalInsert(Sql.VerticalSql(verticalid, "INSERT INTO portal_catalog (KatNr, ParentKatNr, verticalid, {KatNr}) VALUES (?, ?, ?, ?)"),
								designerCatalogNr,
								parentCatalogNr,
								currentCatalog.IsBaseCatalog ? 0 : verticalid,
								realCatalogNr);

							// The sign is kept consistent with the negated numbers used for fixed
							// catalogs.
							currentCatalog.CoreCatalogNr = _fixedCatalogs ? -designerCatalogNr : designerCatalogNr;
						}
						else
						{
							if (!_fixedCatalogs)
							{
								// catalog already exists: check if something changed
								DataRow row = designerCatalogs.Rows[0];

								designerCatalogNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
								Int32 existingParentCatNr = row.GetInt32(2, -1);
								Int32 existingCheckedCatNr = row.GetInt32(3, -1);

								// Note - If we are working on the base, we have to check if there are any entries in the client catalog and re-reference them if necessary.
								if (currentCatalog.IsBaseCatalog && currentCatalog.CoreCatalogNr > 0 && currentCatalog.CoreCatalogNr != designerCatalogNr && Convert.ToInt32(row[1], CultureInfo.CurrentCulture) == 0)
								{
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG_VALUE SET KatNr = ? WHERE KatNr = ? AND verticalid = 0", currentCatalog.CoreCatalogNr, designerCatalogNr);
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG SET KatNr = ? WHERE KatNr = ? AND verticalid = 0", currentCatalog.CoreCatalogNr, designerCatalogNr);
									designerCatalogNr = currentCatalog.CoreCatalogNr;
								}

								// The parent is rewritten only when it changed and one side is a
								// real parent (> 0). A switch between -1 and 0 alone writes
								// nothing.
								if ((existingParentCatNr != parentCatalogNr) && ((existingParentCatNr > 0) || (parentCatalogNr > 0)))
								{
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG SET ParentKatNr = ? WHERE KatNr = ?", parentCatalogNr, designerCatalogNr);
								}
								else if ((existingParentCatNr >= 0) && (parentCatalogNr < 0))
								{
									// This detaches a catalog that had a parent (even parent 0)
									// once the CRM reports none.
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG SET ParentKatNr = -1 WHERE KatNr = ?", designerCatalogNr);
								}

								if (existingCheckedCatNr != realCatalogNr)
								{
									// This keeps the stored CRM number in sync when the row was
									// found by designer number.
									conn.ExecuteStatement(
										Sql.VerticalSql(verticalid, "UPDATE PORTAL_CATALOG SET {KatNr} = ? WHERE KatNr = ?"),
										realCatalogNr, designerCatalogNr);
								}
							}
							else
							{
								// catalog already exists: check if something changed
								DataRow row = designerCatalogs.Rows[0];

								designerCatalogNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
								Int32 existingCheckedCatNr = row.GetInt32(3, -1);
								Int32 existingParentCatNr = row.GetInt32(2, -1);

								// Note - If we are working on the base, we have to check if there are any entries in the client catalog and re-reference them if necessary.
								if (currentCatalog.IsBaseCatalog && currentCatalog.CoreCatalogNr > 0 && (-currentCatalog.CoreCatalogNr) != designerCatalogNr)
								{
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG_VALUE SET KatNr = ? WHERE KatNr = ? AND verticalid = 0", -currentCatalog.CoreCatalogNr, designerCatalogNr);
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG SET KatNr = ? WHERE KatNr = ? AND verticalid = 0", -currentCatalog.CoreCatalogNr, designerCatalogNr);
									designerCatalogNr = -currentCatalog.CoreCatalogNr;
								}

								if (existingCheckedCatNr != realCatalogNr)
								{
									conn.ExecuteStatement(
										Sql.VerticalSql(verticalid, "UPDATE PORTAL_CATALOG SET {KatNr} = ? WHERE KatNr = ?"),
										realCatalogNr, designerCatalogNr);
								}

								// Fixed catalogs never have a parent, so any stored parent is
								// reset to -1.
								if (existingParentCatNr >= 0)
								{
									conn.ExecuteStatement("UPDATE PORTAL_CATALOG SET ParentKatNr = -1 WHERE KatNr = ?", designerCatalogNr);
								}
							}
						}

						// The catalog row is committed before the values are synchronized. A later
						// failure in value sync leaves the catalog row in place.
						tc.Commit();

						// update number of fields referencing the catalog
						String usageSql = "SELECT Count(*) As Usage "
							+ "FROM portal_field WHERE (verticalid = ? OR  verticalid = 0) AND type = ? AND (Deleted = 0 OR Deleted Is Null) AND {CatalogNr} = ?";
						usageSql = Sql.VerticalSql(verticalid, usageSql);

						currentCatalog.UsageCount = (Int32)conn.ExecuteQueryScalar(usageSql, verticalid, currentCatalog.FixedCatalog ? "X" : "K", currentCatalog.CatalogNr);
					}

					CatalogValueUpdaterCommand cmd = new CatalogValueUpdaterCommand(this) {
						Connection = conn,
						Catalog = currentCatalog,
						DesignerCatalogNr = designerCatalogNr
					};

					ICatalogsProvider provider = Configuration.Application.Services.Get<ICatalogsProvider>();
					// For a child catalog the parent is updated first, recursively, so its
					// designer value ids exist. CRM values are then fetched once per parent value
					// code.
					if (currentCatalog.ParentCatalogNr >= 0)
					{
						CatalogUpdaterCatalog parentCatalog = Update(currentCatalog.ParentCatalogNr);
						using (var tc = conn.BeginTransaction())
						{
							// Designer values are read once for the whole catalog. Each sync
							// method filters them by ParentCatalogValueId.
							IEnumerable<CatalogValue> designerValues = ReadDesignerCatalogValues(conn, designerCatalogNr);
							cmd.DesignerValues = designerValues;

							// A parent without values yields no child values at all.
							if (parentCatalog.CatalogValues != null)
							{
								foreach (CatalogValue parentValue in parentCatalog.CatalogValues)
								{
									cmd.ParentCatalogValueId = parentValue.Id;
									cmd.CrmValues = provider.GetCatalogValues(catalogNr, parentValue.CrmCode, DisplayLanguage);
									cmd.Execute();
								}
							}

							tc.Commit();
						}
					}
					else
					{
						using (var tc = conn.BeginTransaction())
						{
							cmd.DesignerValues = ReadDesignerCatalogValues(conn, designerCatalogNr);
							cmd.CrmValues = _fixedCatalogs ? provider.GetFixedCatalogValues(catalogNr, DisplayLanguage) : provider.GetCatalogValues(catalogNr, DisplayLanguage);
							// A value of -1 marks "no parent". New values then get a NULL parent
							// id.
							cmd.ParentCatalogValueId = -1;
							cmd.Execute();
							tc.Commit();
						}
					}

					// Now update the complete-date. 
					using (var tc = conn.BeginTransaction())
					{
						if (Database.IsOracle)
						{
							conn.ExecuteStatement("UPDATE portal_catalog SET CompleteDate = ? WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)", Sql.Value(DateTime.Now), designerCatalogNr, verticalid);
						}
						else
						{
							conn.ExecuteStatement("UPDATE portal_catalog SET CompleteDate = ? WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)", Sql.Value(DateTime.Now), designerCatalogNr, verticalid);
						}

						tc.Commit();
					}

					// The date is read back from the database rather than taken from DateTime.Now.
					// A NULL result becomes DateTime.MinValue.
					Object value = conn.ExecuteQueryScalar("SELECT CompleteDate FROM portal_catalog WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)", designerCatalogNr, Configuration.Vertical);
					currentCatalog.LastSynchDate = value != null ? Convert.ToDateTime(value, CultureInfo.CurrentCulture) : DateTime.MinValue;
					currentCatalog.CatalogInDatabase = true;
				}
			}
			catch (Exception e)
			{
				Log.Error(LogFacilities.Catalogs, String.Format(CultureInfo.CurrentCulture, "Failed to update catalog #{0}", catalogNr), e);
				throw;
			}

			// schedule catalog as updated
			currentCatalog.IsAlreadyUpdated = true;
			return currentCatalog;
		}

		private IEnumerable<CatalogValue> ReadDesignerCatalogValues(IDatabaseConnection con, Int32 catalogNr)
		{
			DataTable dbValues = con.ExecuteQuery("SELECT catvalid, parentcatvalid, DefaultText, MandNr, Code, extkey, displayvalue FROM portal_catalog_value WHERE katnr = ? AND (verticalid = ? OR verticalid = 0) ORDER BY catvalid", catalogNr, Configuration.Vertical);
			if (dbValues.Rows.Count <= 0)
			{
				// This returns null, not an empty list, when there are no rows. The sync methods
				// check for null.
				return null;
			}

			CatalogValue [] values = new CatalogValue [dbValues.Rows.Count];
			Int32 index = 0;
			foreach (DataRow row in dbValues.Rows)
			{
				Int32 crmCode = row.GetInt32(4);
				CatalogValue value = new CatalogValue {
					Id = row.GetInt32(0),
					ParentId = row.GetInt32(1, -1),
					CrmCode = crmCode,
					DefaultText = row.GetString(2),
					TenantNo = row.GetInt32(3),
					ExternalKey = row.GetString(5),
					Text = row.GetString(6)
				};
				values[index++] = value;
			}

			return values;
		}

		private IDictionary<Int32, CatalogUpdaterCatalog> ReadCatalogs(IDatabaseConnection con)
		{
			IDictionary<Int32, CatalogUpdaterCatalog> catalogs = new Dictionary<Int32, CatalogUpdaterCatalog>();

			// First pass: read all catalogs assigned using the base vertical
			// Second pass: read the catalogs assigned using the client vertical that are not known yet
			TableCache tc = TableCache.Current;
			Int32 vertical = Configuration.Vertical;
			String sql;

			// The first pass reads fields of vertical 0 as base catalogs. The second pass reads
			// the client vertical and adds only catalog numbers that are still unknown, so base
			// entries win.
			foreach (Boolean baseAssigned in new [] {true, false})
			{
				if (_fixedCatalogs)
				{
					// Each list is cached per instance. A cached list is returned before any query
					// runs.
					if (_cachedFixedCatalogs != null)
					{
						return _cachedFixedCatalogs;
					}

					sql = "SELECT field.{CatalogNr}, field.FieldName, null, null, field.tableid, field.fieldid, field.CatalogNr"
						+ " FROM portal_field field WHERE field.verticalid = ? AND field.type = 'X' AND field.{CatalogNr} >= 0"
						+ " ORDER BY field.{CatalogNr}, field.tableid, field.fieldid";
				}
				else
				{
					if (_cachedVariableCatalogs != null)
					{
						return _cachedVariableCatalogs;
					}

					sql = "SELECT field.{CatalogNr}, field.FieldName, parent.{CatalogNr}, parent.FieldName, field.tableid, field.fieldid, field.CatalogNr"
							+ " FROM portal_field field LEFT OUTER JOIN portal_field parent"
							+ " ON field.tableid = parent.tableid"
							+ " AND field.ucat >= 0 AND (parent.verticalid = field.verticalid OR parent.verticalid = 0)"
							+ " AND field.ucat = parent.UniqueFieldId"
							+ " WHERE field.verticalid = ? AND field.type = 'K' AND field.{CatalogNr} >= 0"
							+ " ORDER BY field.{CatalogNr}, field.tableid, field.fieldid";
				}
				sql = Sql.VerticalSql(vertical, sql);

				DataTable table = con.ExecuteQuery(sql, baseAssigned ? 0 : vertical);
				if (table.Rows.Count > 0)
				{
					Int32 lastCatalogNr = -1;

					foreach (DataRow row in table.Rows)
					{
						// Rows are ordered by catalog number, so comparing with the previous row
						// is enough to keep the first field per catalog. This also keeps Add from
						// seeing a duplicate key within one pass.
						Int32 catalogNr = row.GetInt32(0);

						// skip subsequent fields with the same catalog number
						if (catalogNr != lastCatalogNr)
						{
							CatalogUpdaterCatalog catalog;
							if (baseAssigned || !catalogs.TryGetValue(catalogNr, out catalog))
							{
								Int32 tableId = Convert.ToInt32(row[4], CultureInfo.CurrentCulture);
								Int32 fieldId = Convert.ToInt32(row[5], CultureInfo.CurrentCulture);
								String catalogName = row[1].ToString();
								Int32 parentCatalogNr = row.GetInt32(2, -1);
								String parentCatalogName = row.GetString(3, null);
								String infoAreaId = tc.TableIdToInfoAreaId(tableId);
								Int32 uniqueFieldId = tc.GetCrmFieldId(infoAreaId, fieldId);

								catalog = new CatalogUpdaterCatalog {
									FixedCatalog = _fixedCatalogs,
									CatalogNr = catalogNr,
									CatalogName = catalogName,
									ParentCatalogNr = parentCatalogNr,
									ParentCatalogName = parentCatalogName,
									InfoAreaId = infoAreaId,
									UniqueFieldId = uniqueFieldId,
									IsBaseCatalog = baseAssigned,
									CoreCatalogNr = baseAssigned ? Convert.ToInt32(row[6], CultureInfo.CurrentCulture) : catalogNr
								};
								catalogs.Add(catalogNr, catalog);
							}
							lastCatalogNr = catalogNr;
						}
					}
				}
			}

			// set parent core catalog numbers - since we have to assume that child catalogs are read
			// before parent ones
			foreach (var catalog in catalogs.Values)
			{
				CatalogUpdaterCatalog parentCatalog;
				if ((catalog.ParentCatalogNr >= 0) && (catalogs.TryGetValue(catalog.ParentCatalogNr, out parentCatalog)))
				{
					catalog.ParentCoreCatalogNr = parentCatalog.CoreCatalogNr;
				}
			}

			if (!_fixedCatalogs)
			{
				// A stored non-zero sync mode overrides the default. The designer KatNr replaces
				// the core number, and vertical 0 marks the catalog as base.
				sql = "SELECT {KatNr}, syncmode, KatNr, verticalid FROM PORTAL_CATALOG WHERE KatNr >= 0 AND syncmode <> 0 AND (verticalid = ? OR verticalid = 0) AND {KatNr} >= 0";
				sql = Sql.VerticalSql(vertical, sql);

				DataTable catTable = con.ExecuteQuery(sql, vertical);
				if (catTable.Rows.Count > 0)
				{
					foreach (DataRow row in catTable.Rows)
					{
						Int32 katNr = Convert.ToInt32(row[0], CultureInfo.CurrentCulture);
						CatalogUpdaterCatalog cat;
						if (catalogs.TryGetValue(katNr, out cat))
						{
							Int32 catalogVertical = Convert.ToInt32(row[3], CultureInfo.CurrentCulture);
							cat.SyncMode = (CatalogSyncMode)Convert.ToInt32(row[1], CultureInfo.CurrentCulture);
							cat.CoreCatalogNr = Convert.ToInt32(row[2], CultureInfo.CurrentCulture);
							cat.IsBaseCatalog = catalogVertical == 0;
						}
					}
				}
				_cachedVariableCatalogs = catalogs;
			}
			else
			{
				_cachedFixedCatalogs = catalogs;
			}

			return catalogs;
		}

		/// <summary>
		/// Describes a command used to update a complete catalog.
		/// </summary>
		private class CatalogValueUpdaterCommand
		{
			private readonly CatalogUpdater _updater;
			private readonly IDictionary<Int32, IList<CatalogValue>> _codes = new Dictionary<Int32, IList<CatalogValue>>();
			private readonly Dictionary<UniqueCatalogKey, IList<CatalogValue>> _valuesByKey = new Dictionary<UniqueCatalogKey, IList<CatalogValue>>(new UniqueCatalogKeyComparer());

			/// <summary>
			/// Initializes a new instance of the <see cref="CatalogValueUpdaterCommand"/> class.
			/// </summary>
			/// <param name="updater">Updater for the catalogs.</param>
			public CatalogValueUpdaterCommand(CatalogUpdater updater)
			{
				if (updater == null)
				{
					throw new ArgumentNullException("updater");
				}

				_updater = updater;
			}

			/// <summary>
			/// Gets or sets the connection to the database.
			/// </summary>
			/// <value>Database connection.</value>
			public IDatabaseConnection Connection { get; set; }

			/// <summary>
			/// Gets or sets the catalog.
			/// </summary>
			/// <value>Catalog that is to be updated.</value>
			public CatalogUpdaterCatalog Catalog { get; set; }

			/// <summary>
			/// Gets or sets the designer values.
			/// </summary>
			/// <value>Collection of values.</value>
			public IEnumerable<CatalogValue> DesignerValues { get; set; }

			/// <summary>
			/// Gets or sets the crm values.
			/// </summary>
			/// <value>Collection of values.</value>
			public IList<Contracts.Maintenance.CatalogValue> CrmValues { get; set; }

			/// <summary>
			/// Gets or sets the parent catalog value id.
			/// </summary>
			/// <value>Catalog's value identifier.</value>
			public Int32 ParentCatalogValueId { get; set; }

			/// <summary>
			/// Gets or sets the designer catalognr.
			/// </summary>
			/// <value>Designer catalog's number.</value>
			public Int32 DesignerCatalogNr { get; set; }

			/// <summary>
			/// Executes the command.
			/// </summary>
			[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "These objects are added to other structures.")]
			[SuppressMessage("Microsoft.Globalization", "CA1306:SetLocaleForDataTypes", Justification = "Not required here.")]
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Currently not required, perhaps future copy action.")]
			public void Execute()
			{
				// One command is reused for each parent value, so the lookup maps are reset on
				// every run.
				_valuesByKey.Clear();
				_codes.Clear();

				// With no CRM values nothing is written and CatalogValues stays as it was.
				if (CrmValues == null)
				{
					return;
				}

				CatalogUpdaterCatalog catalog = Catalog;
				// Mode resolution: the catalog's own mode comes first, then the updater's mode,
				// then Code for fixed catalogs and ExternalKey for all others.
				CatalogSyncMode syncMode = CatalogSyncMode.Default;
				if (catalog.SyncMode != CatalogSyncMode.Default)
				{
					syncMode = catalog.SyncMode;
				}

				// No mode?
				if (syncMode == CatalogSyncMode.Default)
				{
					syncMode = _updater.SyncMode != CatalogSyncMode.Default ? _updater.SyncMode : (catalog.FixedCatalog ? CatalogSyncMode.Code : CatalogSyncMode.ExternalKey);
				}

				// If a crm value (or designer value) has no external key and the update mode
				// is set to NOT text (which is the case by default), switch to the Text
				// mode, which only uses the text for comparison
				if (syncMode == CatalogSyncMode.ExternalKey)
				{
					// A single value without an external key, on either side, switches the whole
					// catalog to Text matching.
					if (DesignerValues != null)
					{
						if (DesignerValues.Any(v => String.IsNullOrEmpty(v.ExternalKey)))
						{
							syncMode = CatalogSyncMode.Text;
						}
					}

					if (CrmValues.Any(v => String.IsNullOrEmpty(v.ExternalKey)))
					{
						syncMode = CatalogSyncMode.Text;
					}
				}

				// used to create new catalog values with exact such numbers assigned.
				IList<CatalogValue> newValues = null;
				switch (syncMode)
				{
					case CatalogSyncMode.Code:
						// Sync by code, not by text or external key. This might lead to double or only partially
						// translated catalogs, but can be useful, if the customer does not want the catalog changed.
						newValues = SyncByCode();
						break;

					case CatalogSyncMode.Text:
						newValues = SyncByText();
						break;

					case CatalogSyncMode.ExternalKey:
						newValues = SyncByExternalKey();
						break;
				}

				// Post-sync tasks.
				if (newValues != null)
				{
					catalog.CatalogValues = newValues.ToArray();
				}
			}

			/// <summary>
			/// Synchronizes the current catalog by comparing the primary catalog code.
			/// </summary>
			/// <returns>Catalog values that can be used for sub-catalogs; can be <see langword="null"/>.</returns>
			[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "There is none in this special case.")]
			private IList<CatalogValue> SyncByCode()
			{
				// Designer values are grouped by CRM code. Only values under the current parent
				// count when a parent is set.
				var crmValueMap = new Dictionary<Int32, IList<CatalogValue>>();
				if (DesignerValues != null)
				{
					foreach (CatalogValue value in DesignerValues)
					{
						if ((ParentCatalogValueId >= 0) && (value.ParentId != ParentCatalogValueId))
						{
							continue;
						}
						if (!crmValueMap.TryGetValue(value.CrmCode, out var values))
						{
							values = new List<CatalogValue>();
							crmValueMap.Add(value.CrmCode, values);
						}
						values.Add(value);
					}
				}

				List<CatalogValue> catalogValues = new List<CatalogValue>();
				foreach (Contracts.Maintenance.CatalogValue crmValue in CrmValues)
				{
					CatalogValue newValue = null;
					if (crmValueMap.TryGetValue(crmValue.Code, out var foundValues))
					{
						foreach (CatalogValue value in foundValues)
						{
							if ((value.DefaultText != crmValue.DefaultText) ||
								(value.TenantNo != crmValue.TenantNo) ||
								(value.ExternalKey != crmValue.ExternalKey) ||
								(value.Text != crmValue.Text))
							{
								// check if catalog value needs updates
								Connection.ExecuteStatement(
									"UPDATE portal_catalog_value SET DefaultText = ?, MandNr = ?, extkey = ?, displayvalue = ? WHERE catvalid = ?",
									crmValue.DefaultText, crmValue.TenantNo, crmValue.ExternalKey,
									crmValue.Text, value.Id);
							}
							// Every designer row with the matching code is updated, but only the
							// first one is returned for child catalogs. Its ParentId is taken from
							// the command, not the stored row.
							if (newValue == null)
							{
								newValue = new CatalogValue {
									Id = value.Id,
									CatalogId = Catalog.CatalogNr,
									ParentId = ParentCatalogValueId,
									CrmCode = crmValue.Code,
									TenantNo = crmValue.TenantNo,
									DefaultText = crmValue.DefaultText,
									ExternalKey = crmValue.ExternalKey,
									Text = crmValue.Text
								};
							}
						}
					}
					else
					{
						newValue = CreateDesignerCatalogValue(crmValue);
					}
					catalogValues.Add(newValue);
				}

				return catalogValues;
			}

			/// <summary>
			/// Synchronizes the current catalog by comparing the catalog text.
			/// </summary>
			/// <returns>Catalog values that can be used for sub-catalogs.</returns>
			private IList<CatalogValue> SyncByText()
			{
				// The shared map is used here; Execute clears it before each run.
				Dictionary<UniqueCatalogKey, IList<CatalogValue>> designerValueMap = _valuesByKey;

				if (DesignerValues != null)
				{
					foreach (CatalogValue value in DesignerValues)
					{
						if ((ParentCatalogValueId >= 0) && (value.ParentId != ParentCatalogValueId))
						{
							continue;
						}
						// The key is tenant number plus default text.
						UniqueCatalogKey key = ToKey(value);
						if (!designerValueMap.TryGetValue(key, out var values))
						{
							values = new List<CatalogValue>();
							designerValueMap.Add(key, values);
						}
						else
						{
							// Duplicates are still added. All of them get updated below, and the
							// first one is returned.
							update.Lib.Logging.Log.Current.Warning(LogFacilities.Catalogs, String.Format(CultureInfo.CurrentCulture, "Two or more entries within catalog #{0} have the same unique catalog value '{1}/{2}' - only one was synchronized!", Catalog.CatalogNr, key.DefaultText, key.TenantNo));
						}
						values.Add(value);
					}
				}

				List<CatalogValue> catalogValues = new List<CatalogValue>();
				foreach (Contracts.Maintenance.CatalogValue crmValue in CrmValues)
				{
					CatalogValue newValue = null;
					if (designerValueMap.TryGetValue(crmValue, out var foundValues))
					{
						foreach (CatalogValue value in foundValues)
						{
							// Code, external key and display text are written back. The cached
							// designer object is updated too, so later runs in this command see
							// the new state.
							if ((crmValue.Code != value.CrmCode) || (crmValue.ExternalKey != value.ExternalKey) || (crmValue.Text != value.Text))
							{
								Connection.ExecuteStatement(
									"UPDATE portal_catalog_value SET Code = ?, extkey = ?, displayvalue = ? WHERE catvalid = ?",
									crmValue.Code, crmValue.ExternalKey, crmValue.Text, value.Id);
								value.CrmCode = crmValue.Code;
								value.ExternalKey = crmValue.ExternalKey;
								value.Text = crmValue.Text;
							}
							if (newValue == null)
							{
								newValue = value;
							}
						}
					}
					else
					{
						newValue = CreateDesignerCatalogValue(crmValue);
					}
					catalogValues.Add(newValue);
				}

				return catalogValues;
			}

			private static UniqueCatalogKey ToKey(CatalogValue value)
			{
				return new UniqueCatalogKey(value.TenantNo, value.DefaultText);
			}

			/// <summary>
			/// Synchronizes the current catalog by comparing external keys.
			/// </summary>
			/// <remarks>
			/// Catalog entries that don't have an external key are added using the code as code. 
			/// If the LOV value is changed by the crm, the designer value remains untouched, and
			/// a new entry is created.
			/// </remarks>
			/// <returns>Catalog values that can be used for sub-catalogs.</returns>
			private IList<CatalogValue> SyncByExternalKey()
			{
				Dictionary<String, IList<CatalogValue>> externalValueMap = new Dictionary<String, IList<CatalogValue>>();
				if (DesignerValues != null)
				{
					foreach (CatalogValue value in DesignerValues)
					{
						// Designer rows without an external key go into the tenant/text map. They
						// serve as a fallback for CRM values that do have a key.
						if (String.IsNullOrEmpty(value.ExternalKey))
						{
							UniqueCatalogKey key = ToKey(value);
							if (!_valuesByKey.TryGetValue(key, out var values))
							{
								values = new List<CatalogValue>();
								_valuesByKey.Add(key, values);
							}
							values.Add(value);
						}
						else
						{
							if (!externalValueMap.TryGetValue(value.ExternalKey, out var values))
							{
								values = new List<CatalogValue>();
								externalValueMap.Add(value.ExternalKey, values);
							}
							else
							{
								update.Lib.Logging.Log.Current.Warning(LogFacilities.Catalogs, String.Format(CultureInfo.CurrentCulture, "Two or more entries within catalog #{0} have the same external key '{1}' - Only one was synchronized!", Catalog.CatalogNr, value.ExternalKey));
							}
							values.Add(value);
						}
					}
				}

				List<CatalogValue> catalogValues = new List<CatalogValue>();
				foreach (Contracts.Maintenance.CatalogValue crmValue in CrmValues)
				{
					CatalogValue newValue = null;

					// CRM values without an external key add nothing to the result here.
					if (!String.IsNullOrEmpty(crmValue.ExternalKey))
					{
						if (externalValueMap.TryGetValue(crmValue.ExternalKey, out var foundValues))
						{
							foreach (CatalogValue value in foundValues)
							{
								if ((value.DefaultText != crmValue.DefaultText) ||
									(value.TenantNo != crmValue.TenantNo) ||
									(value.CrmCode != crmValue.Code) ||
									(value.Text != crmValue.Text))
								{
									Connection.ExecuteStatement(
										"UPDATE portal_catalog_value SET DefaultText = ?, MandNr = ?, code = ?, displayvalue = ? WHERE catvalid = ?",
										crmValue.DefaultText, crmValue.TenantNo, crmValue.Code,
										crmValue.Text, value.Id);
								}

								if (newValue == null)
								{
									newValue = new CatalogValue {
										Id = value.Id,
										ParentId = value.ParentId,
										CrmCode = crmValue.Code,
										CatalogId = Catalog.CatalogNr,
										DefaultText = crmValue.DefaultText,
										TenantNo = crmValue.TenantNo,
										ExternalKey = crmValue.ExternalKey,
										Text = crmValue.Text
									};
								}
							}
						}
						else if (_valuesByKey.TryGetValue(crmValue, out foundValues))
						{
							foreach (CatalogValue value in foundValues)
							{
								Connection.ExecuteStatement(
									"UPDATE portal_catalog_value SET code = ?, displayvalue = ?, extkey = ? WHERE catvalid = ?",
									crmValue.Code, crmValue.Text, crmValue.ExternalKey, value.Id);

								if (newValue == null)
								{
									newValue = BuildCatalogValue(value.Id, value.ParentId, crmValue);
								}
							}
						}
						else
						{
							newValue = CreateDesignerCatalogValue(crmValue);
						}
						catalogValues.Add(newValue);
					}
				}

				// The result is copied into an array of the same length.
				CatalogValue[] result = new CatalogValue[catalogValues.Count];
				catalogValues.CopyTo(result, 0);
				return result;
			}

			private CatalogValue BuildCatalogValue(Int32 id, Int32 parentId, Contracts.Maintenance.CatalogValue crmValue)
			{
				return new CatalogValue {
					Id = id,
					ParentId = parentId,
					CrmCode = crmValue.Code,
					CatalogId = Catalog.CatalogNr,
					TenantNo = crmValue.TenantNo,
					DefaultText = crmValue.DefaultText,
					ExternalKey = crmValue.ExternalKey,
					Text = crmValue.Text
				};
			}

			/// <summary>
			/// Creates designer catalog value.
			/// </summary>
			/// <param name="crmValue">Crm value that is to be synchronized.</param>
			/// <returns>Designer catalog value; cannot be <see langword="null"/>.</returns>
			private CatalogValue CreateDesignerCatalogValue(Contracts.Maintenance.CatalogValue crmValue)
			{
				// The identity value generated for catvalid becomes the new value's id.
				Int32 id = Connection.ExecuteIdentityInsert("portal_catalog_value", "catvalid",
					"KatNr, DefaultText, MandNr, parentcatvalid, Code, extkey, Displayvalue, verticalid",
					"VALUES (",
					"?, ?, ?, ?, ?, ?, ?, ?)",
					DesignerCatalogNr,
					crmValue.DefaultText,
					crmValue.TenantNo,
					Sql.NullIfNegative(ParentCatalogValueId),
					crmValue.Code,
					Sql.NullIfEmpty(crmValue.ExternalKey),
					Sql.NullIfEmpty(crmValue.Text),
						// Client schalt nur die Kataloge frei, wenn sie KEINE Basiskataloge sind
					Catalog.IsBase() ? 0 : _updater.Configuration.Vertical);

				return new CatalogValue {
					Id = id,
					CatalogId = Catalog.CatalogNr,
					ParentId = ParentCatalogValueId,
					CrmCode = crmValue.Code,
					TenantNo = crmValue.TenantNo,
					DefaultText = crmValue.DefaultText,
					ExternalKey = crmValue.ExternalKey,
					Text = crmValue.Text
				};
			}
		}
	}
}
