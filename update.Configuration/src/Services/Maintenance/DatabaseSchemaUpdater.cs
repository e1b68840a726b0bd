/*
 * Uploads a list of info area schemas to the database through an IDatabaseSchemaUpdateDao,
 * creating the default DAO if none was injected. Execute works in two passes. The first inserts
 * every table, assigns TableId and builds a lookup by InfoAreaId. The second inserts fields and
 * relations, which need the target tables from the first pass. Then it either runs the database
 * upgrade or leaves the data in the temporary tables, and commits. Any exception rolls back and is
 * logged, not rethrown. The finally block always writes an upgrade log row and cleans up.
 * MaintenanceBase supplies the configuration and the log writer.
 */
using System;
using System.Linq;
using update.Configuration.Services.Maintenance.DatabaseSchemaUpdate;

using update.Configuration.Contracts.Maintenance;
using update.Configuration.Lib;
using update.Lib.Logging;
using System.Collections.Generic;
using update.Configuration.Extensions;
using update.Configuration.Contracts;
using update.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using LogWriter = update.Configuration.Lib.LogWriter;

namespace update.Configuration.Services.Maintenance
{
    internal sealed class DatabaseSchemaUpdater:MaintenanceBase
    {
        private readonly Texts _texts;
        private IDatabaseSchemaUpdateDao _dao;

        public DatabaseSchemaUpdater(update.Configuration.Configuration config)
            : base(config)
        {
            _texts = new Texts(config);
            // Defaults to running the upgrade procedure; callers can switch it off before Execute.
            UpgradeDatabase = true;
        }

        /// <summary>
        /// Lets a caller supply the DAO; otherwise Execute creates a DatabaseSchemaUpdateDao on
        /// first use.
        /// </summary>
        public DatabaseSchemaUpdater(update.Configuration.Configuration config, IDatabaseSchemaUpdateDao dao)
            : this(config)
        {
            _dao = dao;
        }

        public bool UpgradeDatabase { get; set; }

        public IEnumerable<InfoAreaSchema> InfoAreas { get; set; }

        public void Execute()
        {
            if (InfoAreas == null)
                throw new InvalidOperationException("No database schema to update was provided. "
                    + "You need to set property 'InfoAreas' before executing the database schema updater!");

            Info(_texts.StartTransaction);

            if (_dao == null)
                _dao = new DatabaseSchemaUpdateDao();

            try
            {
                Info(_texts.DeleteTemporaryTable);

                int verticalId = Configuration.Vertical;
                _dao.Initialize(verticalId);

                Info(_texts.FillTable);

                var infoAreasById = new Dictionary<string, InfoAreaSchema>();

                foreach (InfoAreaSchema infoArea in InfoAreas)
                {
                    // When a base id is set, the table row is written with it instead of the info
                    // area's own id.
                    string infoAreaId = string.IsNullOrEmpty(infoArea.InfoAreaIdBase)
                        ? infoArea.InfoAreaId
                        : infoArea.InfoAreaIdBase;
                    
                    _dao.InsertTable(infoAreaId, infoArea.IsBase ? 0 : verticalId, infoArea);
                    // InsertField and InsertRelation read TableId, so this must be set in the
                    // first pass, before any field or relation is written.
                    infoArea.TableId = infoArea.InfoAreaIndex;
                    // Add throws on a duplicate InfoAreaId, which rolls back the whole upload.
                    infoAreasById.Add(infoArea.InfoAreaId, infoArea);
                    Info("Adding {0}", infoArea.InfoAreaId);
                }

                foreach (InfoAreaSchema infoArea in InfoAreas)
                {
                    // Field numbers restart at 0 for each info area and increase by one per field
                    // written.
                    int fieldNo = 0;
                    Info(_texts.FillInfoArea, infoArea.InfoAreaLabel, infoArea.InfoAreaIndex);

                    if (infoArea.Fields != null)
                    {
                        Dictionary<int, FieldSchema> fieldNoToFieldMap = null;
                        foreach (FieldSchema field in infoArea.Fields)
                        {
                            var parentCatalogFieldId = field.CatalogParentFieldId;
                            // Only catalog fields with type "K" and a parent field are remapped.
                            // For example, parent 7 with a base field whose FieldId is 7 and
                            // FieldIdBase is 42 is written as 42. An unmatched parent id is
                            // written unchanged.
                            if (field.CatalogNo >= 0 && string.Equals(field.DataType, "K", StringComparison.Ordinal) && parentCatalogFieldId >= 0)
                            {
                                if (fieldNoToFieldMap == null)
                                {
                                    // Built at most once per info area, from base fields only;
                                    // duplicate FieldIds among them make ToDictionary throw.
                                    fieldNoToFieldMap = (from f in infoArea.Fields
                                                         where f.IsBase
                                                         select f).ToDictionary(f => f.FieldId);
                                }

                                FieldSchema baseField;
                                if (fieldNoToFieldMap.TryGetValue(parentCatalogFieldId, out baseField))
                                {
                                    parentCatalogFieldId = baseField.FieldIdBase;
                                }
                            }

                            int fieldVerticalId = field.IsBase ? 0 : verticalId;
                            _dao.InsertField(fieldNo++, field, infoArea, parentCatalogFieldId, fieldVerticalId);
                        }
                    }

                    if (infoArea.Links != null)
                    {
                        foreach (LinkSchema link in infoArea.Links)
                        {
                            // A link whose target is not among InfoAreas throws
                            // KeyNotFoundException and rolls everything back.
                            InfoAreaSchema targetInfoArea = infoAreasById[link.TargetInfoAreaId];
                            _dao.InsertRelation(link, targetInfoArea, infoArea);
                        }
                    }
                }

                if (UpgradeDatabase)
                {
                    _dao.UpgradeDatabase();
                    Info(_texts.SuccessfullyUpgraded);
                }
                else
                {
                    Info(_texts.TemporaryTablesFilled);
                }

                // Even with UpgradeDatabase false, the filled temporary tables are committed.
                _dao.Commit();
            }
            catch(Exception ex)
            {
                // The exception is not rethrown, so Execute returns normally after a rollback and
                // the failure shows only in the log.
                _dao.Rollback();
                Log.Error(LogFacilities.DataModel, string.Format(CultureInfo.CurrentCulture, _texts.Error, ex.Message), ex);
            }
            finally
            {
                // An empty user or machine name is logged as "Unknown".
                string userAndMachine = string.Format(CultureInfo.CurrentCulture,
                    "User '{0}' initiated a data model upload on '{1}'",
                    string.IsNullOrEmpty(Environment.UserName) ? "Unknown" : Environment.UserName,
                    string.IsNullOrEmpty(Environment.MachineName) ? "Unknown" : Environment.MachineName);

                // Runs after Commit or Rollback, so this log row is written outside the upload
                // transaction.
                _dao.LogUpgrade(userAndMachine);
                _dao.Cleanup();
            }
        }

        public void Info(string message, params object[] parameters)
        {
            Log.InfoFormat(LogFacilities.DataModel, message, parameters);
        }

        /// <summary>
        /// Each text is taken by index from the "net_designer_upgrade_texts" group, and the English
        /// string is given as the fallback.
        /// </summary>
        private sealed class Texts
        {
            private readonly TextGroup _updateTexts;

            public Texts(IConfiguration config)
            {
                _updateTexts = TextTools.GetTextGroup(config, "net_designer_upgrade_texts");
            }

            public string DeleteTemporaryTable { get { return _updateTexts.GetText(1, "Deleting all temporary tables"); } }

            public string Error { get { return _updateTexts.GetText(6, "Error: {0}; Transaction rolled back"); } }

            public string FillInfoArea { get { return _updateTexts.GetText(3, "Inserting fields for {0} ({1})"); } }

            public string FillTable { get { return _updateTexts.GetText(2, "Filling table TMP_PORTAL_TABLE"); } }

            public string StartTransaction { get { return _updateTexts.GetText(0, "Starting database transaction"); } }

            public string SuccessfullyUpgraded { get { return _updateTexts.GetText(4, "Datamodel successfully upgraded, database transaction committed"); } }

            public string TemporaryTablesFilled { get { return _updateTexts.GetText(5, "TMP tables successfully filled, database transaction committed"); } }
        }
	}

	/// <summary>Base class for maintenance operations that handles disposing.</summary>
	internal class MaintenanceBase : IDisposable
	{
		private readonly update.Configuration.Configuration _configuration;
		private readonly LogWriter _log = new LogWriter();
		/// <summary>
		/// Set by Dispose(true); later calls find it set and do nothing.
		/// </summary>
		private bool _isDisposed;

		/// <summary>Initializes a new instance of the MaintenanceBase class.</summary>
		/// <param name="config">Underlying configuration.</param>
		protected MaintenanceBase(update.Configuration.Configuration config)
		{
			_configuration = config;
		}

		/// <summary>Required for the derived class.</summary>
		protected update.Configuration.Configuration Configuration { get { return _configuration; } }

		/// <summary>In this logger any entries will be stored.</summary>
		public LogWriter Log { get { return _log; } }

		/// <summary>Part of Dispose implementation.</summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>Part of Dispose implementation.</summary>
		protected virtual void Dispose(bool isDisposing)
		{
			if (!_isDisposed)
			{
				if (isDisposing)
				{
					_isDisposed = true;
				}
			}
		}
	}
}
