using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using update.Configuration.Data;
using update.Configuration.Exceptions;
using update.Lib.Logging;
using System.Linq;

namespace update.Configuration.Services.Maintenance
{
    /// <summary>
    /// Imports the given template into the currently opened configuration
    /// </summary>
    internal class TemplateImporter : MaintenanceBase
    {
        private static readonly Regex TableNamePattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_$#]*(\.[A-Za-z_][A-Za-z0-9_$#]*)?$", RegexOptions.CultureInvariant);

        private string _templateName;
        private readonly IList<Template> _templates = new List<Template>();
        private readonly IList<Template> _rootTemplates = new List<Template>();

        #region Protected Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the TemplateImporter class.
        /// </summary>
        /// <param name="config">Current configuration</param>
        protected TemplateImporter(Configuration config) : base(config) { }

        #endregion Protected Constructors 
        #region Public Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the TemplateImporter class.
        /// </summary>
        /// <param name="config">Current configuration</param>
        /// <param name="reader">The xml reader, positioned at Template element.</param>
        public TemplateImporter(Configuration config, XmlReader reader) : base(config)
        {
            ReadTemplate(reader);
        }

        #endregion Public Constructors 

        #region Public Properties (4) 

        /// <summary> A value indicating whether the designer upload should request an exclusive access
        /// to the temporary import tables. This results in an exception, if another import/export operation is
        /// already being performed.
        /// 
        ///  /// Defaults to true.
        /// </summary>
        public bool RequestExclusiveDatabaseAccess { get; set; } = true;

        /// <summary>
        /// Gets or sets OnlyFillTemplateTables. If true, only the templates will be transferred to the designer tables and not upgraded.
        /// </summary>
        public bool OnlyFillTemplateTables { get; set; }

        /// <summary>
        /// Name of imported template, never null but can be String.Empty.
        /// </summary>
        public virtual string TemplateName => _templateName;

        /// <summary>
        /// For package or package definition templates the package name; otherwise null.
        /// </summary>
        public virtual string PackageName => null;

        /// <summary>
        /// True if this instance is properly initialized.
        /// </summary>
        protected virtual bool Updateable => _rootTemplates != null;

        /// <summary>
        /// When true, only the temporary tables are emptied, but no data is imported. Used for testing.
        /// </summary>
        public bool KeepTempTables { get; set; }

        /// <summary>
        /// When true, deletes the invalid text references referenced in the designer interface.
        /// </summary>
        public bool DeleteInvalidTextReferences { get; set; }

        #endregion Public Properties 

        #region Public Methods (2) 

        /// <summary>
        /// Asserts that all configurations root to this template exists.
        /// </summary>
        public virtual void AssertConfigurationsExist()
        {
            //Validate, that all parent configurations exist in database (assert exits'/create if it does not exists)
            if (_rootTemplates != null)
                foreach (var template in _rootTemplates)
                {
                    AssertConfigurationsExist(template);
                }
        }

        /// <summary>
        /// Begins import into the current configuration
        /// </summary>
        public void Execute()
        {
            if (!Updateable)
                return;

            Log.Info(LogFacilities.Import, "Requesting exclusive access to temporary import tables.");

            // The connection opened here is used only for the lock check. Import opens its own
            // connections and transactions for each template.
            using (var con = Database.OpenConnection())
            {
                if (RequestExclusiveDatabaseAccess)
                {
                    // Start a transaction, because we want to achieve an exclusive access in our transaction...
                    // Another import could be waiting and don't want him to advance, then unlock and NOT detect an import in progress
                    using (var tr = con.BeginTransaction())
                    {
                        bool commit = true;
                        try
                        {
                            // Before pushing new information, check if another import is complete / current.
                            var dt = con.ExecuteQuery("SELECT bulkloadid, status FROM portal_bulkload ORDER BY bulkloadid DESC");
                            // Only the newest bulkload row counts. A status above zero means an
                            // import or export is still marked as running; a NULL status or an
                            // empty table lets the import proceed.
                            if ((dt.Rows.Count > 0) && (dt.Rows[0][1] != DBNull.Value) && (Convert.ToInt32(dt.Rows[0][1], CultureInfo.CurrentCulture) > 0))
                            {
                                throw new ConfigurationDatabaseException("Failed to acquire exclusive access to the import tables. Another import/export operation is currently in progress!");
                            }
                        }
                        catch (Exception)
                        {
                            commit = false;
                            throw;
                        }
                        finally
                        {
                            // The transaction ends here either way; it commits when no active
                            // import was found.
                            tr.End(commit);
                        }
                    }
                }

                // Import errors are logged and not rethrown, so a caller of Execute does not see a
                // failure.
                try
                {
                    Import();
                }
                catch (Exception ex)
                {
                    Log.Write(LogFacilities.Import, LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Finished with error: {0}", ex.Message));
                }
            }
        }

        #endregion Public Methods 

        #region Protected Methods (5) 

        /// <summary>
        /// Imports the configuration
        /// </summary>
        protected virtual void Import()
        {          
            //Import Configurations
            Log.Info(LogFacilities.Import, "Importing configurations.");            
            foreach (var template in _rootTemplates)
            {
                // Root templates start with configId -1; in configuration mode the id is not used.
                Import(template, -1, TemplateImporterMode.Configurations);                
            }

            Log.Info(LogFacilities.Import, "Finished importing configurations successfully.");
        }

        /// <summary>
        /// Imports the given template into the currently opened configuration
        /// that will eventually happen in a transaction
        /// </summary>
        /// <param name="template">template to be imported</param>
        /// <param name="configId">id of configuration to be updated. Can be -1 when mode is Configuration.</param>
        /// <param name="mode">mode of import - configuration, package or package definition.</param>
        protected void Import(Template template, int configId, TemplateImporterMode mode)
        {
            bool commit = true;
            var tables = template.Tables;
            // A template without tables writes no bulkload row. Its children are not imported
            // either, because the method returns before they are reached.
            if (tables == null || tables.Count <= 0)
                return;

            string memo;
            switch (mode)
            {
                case TemplateImporterMode.Configurations:
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Starting import of configuration '{0}'", template.ConfigurationName));
                    memo = string.Format(CultureInfo.CurrentCulture, "User '{0}' initiated an import of configuration name '{1}' on '{2}' (TemplateImporter).", Environment.UserName, template.ConfigurationName, Environment.MachineName);
                    break;
                case TemplateImporterMode.Package:
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Starting import of package '{0}' to configuration '{1}'", PackageName, template.ConfigurationName));
                    memo = string.Format(CultureInfo.CurrentCulture, "User '{0}' initiated an import of package '{1}' to configuration '{2}' on '{3}' (TemplateImporter).",  Environment.UserName, PackageName, configId, Environment.MachineName);
                    break;
                case TemplateImporterMode.PackageDefinition:
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Starting import of package definition '{0}' to configuration '{1}'", PackageName, template.ConfigurationName));
                    memo = string.Format(CultureInfo.CurrentCulture, "User '{0}' initiated an import of package definition '{1}' to configuration '{2}' on '{3}' (TemplateImporter).",Environment.UserName, PackageName, configId, Environment.MachineName);
                    break;
                default:
                    // Should be an unreachable condition.
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Import mode '{0}' is not supported!", nameof(mode)));
            }

            using (var con = Database.OpenConnection())
            {
                // Start the transaction.
                using (var tr = con.BeginTransaction())
                {
                    try
                    {
                        // Manually create bulkload entry, don't use equ/upload stored procedures.
                        var bulkloadId = con.ExecuteIdentityInsert("portal_bulkload", "bulkloadid", "configid, verticalid, status, operation, information, startdate",
                            "VALUES (", "?, ?, 1, 0, ?, ?)",
                            -1, template.VerticalId, memo, Sql.Value(DateTime.Now));
                        // Drop temporary data tables = empty them.
                        con.ExecuteStoredProcedure("portal_drop_upgradetables");
                        Log.Info(LogFacilities.Import, "Temporary tables emptied");

                        // Any table that fails raises an exception, which rolls back the whole
                        // template, including the emptied temporary tables.
                        foreach (var table in tables)
                            Import(con, table, Database.IsSql);

                        // With this option set, the data stays in the temporary tables and nothing
                        // is moved into the live tables. The lock is still released below.
                        if (OnlyFillTemplateTables)
                        {
                            Log.Info(LogFacilities.Import,
                                "Skipping transfer of temporary tables to configuration tables, because option 'OnlyFillTemplateTables' has been activated.");
                        }
                        else
                        {
                            // Only do this check when it is a configurations package.
                            if (DeleteInvalidTextReferences 
                                && mode == TemplateImporterMode.Configurations
                                && string.CompareOrdinal(Configuration.Application.GetDatabaseVersion(), "8.83") > -1) // Only affected since 8.83.
                            {
                                //if the temporary data has detected invalid text references referenced in the designer interface, these will be deleted.
                                bool hasInvalidTextReferences = CheckTemporaryData(con);
                                // The stored procedure runs only when at least one invalid
                                // reference was found and logged.
                                if (hasInvalidTextReferences)
                                    con.ExecuteStoredProcedure("PORTAL_DELETE_INVALID_TEXT_REFERENCES");
                            }

                            switch (mode)
                            {
                                case TemplateImporterMode.Configurations:
                                    con.ExecuteStoredProcedure("portal_upgrade_configfromtmp");
                                    Log.Info(LogFacilities.Import, "Configuration updated");
                                    break;
                                case TemplateImporterMode.Package:
                                    // A package import runs the package-definition upgrade first
                                    // and then the package upgrade, both for the same configId.
                                    con.ExecuteStoredProcedure("portal_upgrade_packagedef", configId);
                                    con.ExecuteStoredProcedure("portal_upgrade_package", configId);
                                    Log.Info(LogFacilities.Import, "Package updated");
                                    break;
                                case TemplateImporterMode.PackageDefinition:
                                    con.ExecuteStoredProcedure("portal_upgrade_packagedef", configId);
                                    Log.Info(LogFacilities.Import, "Package definition updated");
                                    break;
                            }
                        }


                        // Finally, signal update complete, release import lock!
                        con.ExecuteStatement("UPDATE portal_bulkload SET status = 0 WHERE bulkloadid = ?", bulkloadId);
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and then wrapped. The finally block still rolls back
                        // the transaction, which also discards the lock row.
                        string error = string.Format(CultureInfo.CurrentCulture, "Failed to uploaded configuration! {0}.", ex.Message);
                        Log.Write(LogFacilities.Import, LogLevel.Error, error);
                        commit = false;
                        throw new ConfigurationDatabaseException(error,  ex);
                    }
                    finally
                    {
                        tr.End(commit);
                    }
                }
                // Recursively Import sub-configurations, all begin in their own transaction
                if (template.Children != null && template.Children.Count > 0)
                {
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Importing sub-configurations of configuration {0}.", template.ConfigurationName));
                    foreach (var subConfiguration in template.Children)
                        Import(subConfiguration, -1, TemplateImporterMode.Configurations);
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Finished importing of sub-configurations of configuration {0}.", template.ConfigurationName));
                }
            }   // connection
        }

        #endregion Protected Methods 

        #region Private Methods (8) 

        /// <summary>
        /// Asserts that the given configuration exists. If it does not, it will try to create a new configuration according to the parent configuration of the templtate.
        /// </summary>
        /// <param name="template"></param>
        private void AssertConfigurationsExist(Template template)
        {
            //assert existents
            AssertConfigurationExists(template);

            // The parent is asserted before its children, so a child created from its parent name
            // finds the parent already in the database.
            if (template.Children != null)
                foreach (var subTemplate in template.Children)
                    AssertConfigurationsExist(subTemplate);
        }

        /// <summary>
        /// Asserts that the given configuration exists. If it does not, it will try to create a new configuration according to the parent configuration of the templtate.
        /// </summary>
        /// <param name="template">Template to be validated, updated with the configuration id if the configuration could be asserted.</param>
        private void AssertConfigurationExists(Template template)
        {
            bool commit = true;
            using (var con = Database.OpenConnection())
            {
                using (var tr = con.BeginTransaction())
                {
                    // When several rows share the name, the lowest configid is used.
                    DataTable configuration = con.ExecuteQuery("SELECT configid FROM portal_config WHERE name = ? ORDER BY configid ASC", template.ConfigurationName);
                    try
                    {
                        //Check that current template exists" in the database
                        if (configuration.Rows.Count > 0)
                        {
                            //assume that it has been updated based upon template information
                            template.DestinationConfigId = Convert.ToInt32(configuration.Rows[0][0], CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            //if not, create based on parent config
                            configuration = con.ExecuteQuery("SELECT configid FROM portal_config c WHERE name = ? ORDER BY configid ASC", template.ParentConfigurationName);

                            // Abort if the parent configuration is missing.
                            if (configuration.Rows.Count == 0)
                            {
                                commit = false;
                                throw new ConfigurationDatabaseException(string.Format(CultureInfo.InvariantCulture, "Parent configuration '{0}' does not exist.", template.ParentConfigurationName));
                            }

                            //Creating a new id would throw the error:
                            //System.Data.OleDb.OleDbException (0x800A0E7A): Cannot insert the value NULL into column 'configid', table 'update_client_backup.dbo.portal_config'; column does not allow nulls. INSERT fails.                                
                            int parentid = Convert.ToInt32(configuration.Rows[0][0], CultureInfo.CurrentCulture);
                            // New ids are taken from the range 1001 to 99999: one above the
                            // highest id found there, or 1001 when the range is empty. For
                            // example, with ids 1001 and 1007 present, the new configuration gets
                            // 1008. The id is set explicitly because the configid column does not
                            // accept NULL.
                            configuration = con.ExecuteQuery("SELECT configid FROM portal_config WHERE configid < " + 100000 + " AND configid > 1000 ORDER BY configid DESC");
                            int newconfigid = (configuration.Rows.Count > 0) ? (Convert.ToInt32(configuration.Rows[0][0], CultureInfo.CurrentCulture) + 1) : 1001;
                            // The pda flag is copied from the parent row through INSERT ...
                            // SELECT, so the new configuration inherits it. The parent id appears
                            // twice, once as the new parentid and once in the WHERE filter.
                            con.ExecuteStatement("INSERT INTO portal_config (configid, parentid, name, description, pda, updateable, offlinename) SELECT ?, ?, ?, ?, pda, ?, ? FROM portal_config WHERE configid = ?",
                                                     newconfigid, parentid, template.ConfigurationName, "Template " + TemplateName, template.IsUpdateable, template.OfflineConfigurationName, parentid);

                            template.DestinationConfigId = newconfigid;
                            Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Configuration '{0}' was created with id {1}.", template.ConfigurationName, template.DestinationConfigId));
                        }
                    }
                    catch (Exception ex)
                    {
                        string error = string.Format(CultureInfo.CurrentCulture, "Could not create configuration '{0}': {1}.", template.ConfigurationName, ex.Message);
                        Log.Write(LogFacilities.Import, LogLevel.Error, error);
                        commit = false;
                        throw new ConfigurationDatabaseException(error, ex);
                    }
                    finally
                    {
                        tr.End(commit);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the templates from the xml reader.
        /// </summary>
        private void ReadTemplate(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            if (!reader.IsStartElement("Template"))
                throw new ArgumentException("The xml reader must be positioned at XML element <Template/>.");

            _templateName = reader.GetAttribute("name");
            _templates.Clear();
            _rootTemplates.Clear();

            // IsEmptyElement has to be read before ReadStartElement. Afterwards the reader has
            // moved on and an empty <Template/> would leave no end element to read.
            var isEmptyRoot = reader.IsEmptyElement;
            reader.ReadStartElement("Template");
            if (isEmptyRoot)
                return;

            while (reader.IsStartElement())
            {
                switch (reader.LocalName)
                {
                    case "Configurations":
                        ReadConfigurations(reader);
                        break;
                    default:
                        // Unknown elements are skipped whole, including their subtrees, so the
                        // loop stays on sibling elements.
                        reader.Skip();
                        break;
                }
            }
            reader.ReadEndElement();

            if (_templates.Count > 0)
            {
                // create hierarchy from flat table
                var d = _templates.ToDictionary(t => t.ConfigurationName);
                // A template becomes a root only when it names a parent that is not among the
                // loaded templates. Templates with a null parent name are never roots, and
                // children are linked from the roots. ToDictionary throws if two configurations
                // have the same name.
                foreach (var template in _templates)
                    if (template.ParentConfigurationName != null && !d.ContainsKey(template.ParentConfigurationName))
                    {
                        _rootTemplates.Add(template);
                        template.BuildChildren(d);
                    }
            }
        }

        private void ReadConfigurations(XmlReader reader)
        {
            // The same rule applies here: an empty <Configurations/> has no end element, so it is
            // returned from early.
            var isEmptyConfigs = reader.IsEmptyElement;
            reader.ReadStartElement("Configurations");
            if (isEmptyConfigs)
                return;

            while (reader.IsStartElement())
            {
                switch (reader.LocalName)
                {
                    case "Configuration":
                        _templates.Add(Template.Create(reader));
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Imports the select/insert from the template
        /// </summary>
        /// <param name="con">active connection to the database to import the template table into.</param>
        /// <param name="templateTable">Template table</param>
        /// <param name="isSql">If true, the database connection is a connection to a SQL, else to any other database type.</param>
        private void Import(IDatabaseConnection con, TemplateTable templateTable, bool isSql)
        {
            if (templateTable == null)
                throw new ArgumentNullException(nameof(templateTable));

            string tableName = templateTable.Name;
            try
            {
                var data = templateTable.Data;

                // Don't skip anything before the insert command is generated. It throws an exception, if the Data column has not returned any data due to NULL/Empty/NOT EXIST etc.
                if (string.IsNullOrEmpty(data))
                {
                    Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Table {0} contains no data.", tableName));
                    return;
                }

                // The table name is concatenated into SQL text rather than passed as a parameter.
                // Only plain identifiers, or schema.table pairs built from letters, digits, '_',
                // '$' and '#', are accepted.
                if (tableName == null || !TableNamePattern.IsMatch(tableName))
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Invalid table name '{0}'.", tableName));

                // This query is run only to learn the column names and types of the temporary
                // table. The INSERT statement and its placeholders follow that column order.
                var resultsetDummy = con.ExecuteQuery("SELECT * FROM " + tableName);
                var insertSql = string.Empty;
                var inserRecords = 0;

                var columnNames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                var columnTypes = new Type[resultsetDummy.Columns.Count];

                foreach (DataColumn column in resultsetDummy.Columns)
                {
                    // On SQL connections the column names are bracketed, so names that are
                    // reserved words or contain special characters still work in the INSERT.
                    var columnName = string.Format(CultureInfo.InvariantCulture, isSql ? "[{0}]" : "{0}", column.ColumnName);

                    if (inserRecords == 0)
                        insertSql = "INSERT INTO " + tableName + " (" + columnName;
                    else
                        insertSql += ", " + columnName;

                    columnTypes[inserRecords] = column.DataType;
                    // Column positions are stored under an upper-cased key, but the dictionary
                    // ignores case, so XML element names in any case still match. This position is
                    // also the index used into columnTypes, the placeholders and each record
                    // array.
                    columnNames.Add(column.ColumnName.ToUpper(CultureInfo.CurrentCulture), inserRecords++);
                }
                insertSql += ") VALUES (";

                for (var i = 0; i < inserRecords; i++)
                {
                    if (i > 0)
                        insertSql += ", ";

                    insertSql += Database.SqlParameterPlaceholder(columnTypes[i]);
                }

                insertSql += ")";

                using (var ctr = new XmlTextReader(new StringReader(data)))
                {

                    ctr.MoveToContent();

                    // The data is expected to be one wrapper element holding one element per row,
                    // with one child element per column. An empty row element still inserts a row
                    // made entirely of nulls.
                    ctr.ReadStartElement();
                    while (ctr.IsStartElement())
                    {
                        // Columns that have no element in the row stay null in this array.
                        // Elements whose names match no column are read and then dropped.
                        var record = new object[inserRecords];
                        var isEmpty = ctr.IsEmptyElement;
                        ctr.ReadStartElement();
                        if (!isEmpty)
                        {
                            while (ctr.IsStartElement())
                            {
                                var name = ctr.LocalName;
                                var content = ctr.ReadElementString();

                                // bug fix for manifest table: ignore real columns stuff from fourth column "hash"
                                int colIndex;
                                if (columnNames.TryGetValue(name, out colIndex))
                                {
                                    var columnType = columnTypes[colIndex];

                                    // Date values are parsed in round-trip form and passed on as
                                    // "yyyy-MM-dd HH:mm:ss" text. For example, 2020-01-02T03:04:05
                                    // becomes "2020-01-02 03:04:05".
                                    if (columnType.Name == "DateTime")
                                        record[colIndex] = XmlConvert.ToDateTime(content, XmlDateTimeSerializationMode.RoundtripKind).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                                    else if (columnType.Name == "Int64")
                                        record[colIndex] = XmlConvert.ToInt64(content);
                                    else if (columnType.Name == "Int32")
                                        record[colIndex] = XmlConvert.ToInt32(content);
                                    else
                                        record[colIndex] = content;
                                }
                            }
                            ctr.ReadEndElement();
                        }

                        con.ExecuteStatement(insertSql, record);
                    }

                    ctr.ReadEndElement();
                }

                Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Table {0} uploaded", tableName));
            }
            catch (Exception ex)
            {
                // The table name is kept in the message so the caller's wrapper can show which
                // table failed.
                var message = string.Format(CultureInfo.CurrentCulture, "Table {0} could not be imported: {1}", tableName, ex.Message);
                Log.Error(LogFacilities.Import, message, ex);
                throw new ConfigurationDatabaseException(message, ex);
            }
        }

        /// <summary>
        /// Checks temporary data before move into the designer DB.
        /// </summary>
        /// <param name="con">active connection to the database to import the template data into.</param>
        private bool CheckTemporaryData(IDatabaseConnection con)
        {
            Log.Info(LogFacilities.Import, "Analyzing temporary data before importing into the designer DB");

            //get the number of invalid text references found in the given configuration and log a warning for each invalid text reference.
            int invalidTextReferences = GetInvalidTextReferences(con);

            if (invalidTextReferences > 0)
            {
                Log.Info(LogFacilities.Import, string.Format(CultureInfo.CurrentCulture, "Found {0} unit(s) referencing an invalid text", invalidTextReferences));
                return true;
            }

            Log.Info(LogFacilities.Import, "Finished analyzing temporary data before importing into the designer DB");
            
            return false;
        }

        /// <summary>
        /// Gets the list of invalid text references referenced in the designer interface.
        /// </summary>
        /// <param name="con">active connection to the database to import the template data into.</param>
        private int GetInvalidTextReferences(IDatabaseConnection con)
        {
            //area and area type are always pairs. Area and type can be used together by one unit, type can be used without an area.
            con.ExecuteStoredProcedure("PORTAL_DETECT_INVALID_TEXT_REFERENCES");
            // Columns are read by position: index 2 holds the link name, 5 the unit and 6 an
            // optional configuration name.
            DataTable dataTable = con.ExecuteQuery("SELECT * FROM TMP_INVALID_TEXT_REFERENCES");

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var linkName = dataRow[2];
                var configName = dataRow[6];
                // When a configuration name is present it is prefixed to the link, as "Config -
                // Link".
                if (configName != DBNull.Value)
                    linkName = configName + " - " + linkName;

                Log.Write(LogFacilities.Default, LogLevel.Warning, string.Format(CultureInfo.CurrentCulture, "Designer unit '{0}' ({1}) references a missing text.", dataRow[5], linkName));
            }

            // The return value is the number of rows found, and one warning has already been
            // logged for each row.
            return dataTable.Rows.Count;
        }

        #endregion Private Methods 
    }
}
