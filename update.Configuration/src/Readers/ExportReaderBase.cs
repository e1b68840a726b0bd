/*
 * Exports configuration data from the database as XML, either for a whole configuration or for one
 * named package. ReadFromDatabase passes the package name given to the constructor (null with the
 * parameterless one) to ReadConfiguration, which subclasses may also call once per configuration.
 * BeginExport first records the run in portal_bulkload with status 1 in its own committed
 * transaction. ReadConfiguration then fills the export tables through a stored procedure and
 * writes the configuration, vertical and table rows. It sets that status to 0 on success or -1 on
 * failure, and the AbortIfBusy check in later runs reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Schema;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Xml;

namespace update.Configuration.Readers
{
    /// <summary>
    /// A base-class for configuration-readers that reads exports, used for export/import package and templates
    /// </summary>
    class ExportReaderBase : ReaderBase
    {
        /// <summary>
        /// Null when built with the parameterless constructor, which makes ReadFromDatabase export
        /// the whole configuration instead of a package.
        /// </summary>
        readonly string _packageName;
        
        /// <summary>
        /// Defaults to true, so an export refuses to start while the newest portal_bulkload row
        /// still has a positive status.
        /// </summary>
        bool _abortIfBusy = true;
        

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportReaderBase" /> class.
        /// </summary>
        public ExportReaderBase()
        {
        }

        public ExportReaderBase(string packageName)
        {
            _packageName = packageName;
        }

        /// <summary>
        /// When false, BeginExport skips the busy check and registers a new bulkload row even if
        /// another run is marked as in progress.
        /// </summary>
        public bool AbortIfBusy
        {
            get { return _abortIfBusy; }
            set { _abortIfBusy = value; }
        }

        /// <summary>
        /// Root element name reported for the exported XML of this reader.
        /// </summary>
        public override string RootXmlName
        {
            get { return "BulkXml"; }
        }

        /// <summary>
        /// Reads the configuration to Xml.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="writer"></param>
        protected override void ReadFromDatabase(IDatabaseConnection con, XmlWriter writer)
        {
            // The package name decides between a package export and a full-configuration export
            // inside ReadConfiguration.
            this.ReadConfiguration(con, this.Configuration, _packageName, writer);
        }

        /// <summary>
        /// Writes one ConfigurationData element for the given configuration and records the run's
        /// outcome in portal_bulkload. The bulkload row is created and committed by BeginExport
        /// before the main transaction, so it stays visible even if the export itself fails.
        /// </summary>
        protected void ReadConfiguration(IDatabaseConnection con, IConfiguration config, string packageName, XmlWriter writer)
        {
            bool isPackageWrite = !string.IsNullOrEmpty(packageName);

            // Throws before any XML is written if the package does not exist or the export tables
            // are busy. In those cases no status update happens here.
            var exportData =  BeginExport(packageName, con, config);

            try
            {
                // All export-table creation, reads and the final status update run in this one
                // transaction, so the status 0 becomes visible only together with the commit.
                using (IDatabaseTransaction tx = con.BeginTransaction())
                {
                    // The stored procedures that fill the export tables get five minutes before
                    // the connection times them out.
                    con.CommandTimeout = 5 * 60; // 5 minutes
                    // Create BULKEXPORT TABLES
                    if (isPackageWrite)
                    {
                        Log(LogLevel.Debug, "Creating export tables for the package.");
                        // The -1 argument passed with the package id goes to the stored procedure
                        // as given.
                        con.ExecuteStoredProcedure("portal_create_exportpackage", exportData.PackageId, -1);
                    }
                    else
                    {
                        this.Log(LogLevel.Debug, String.Format(CultureInfo.CurrentCulture, "Creating export tables for configuration '{0}' (id = {1}) and verticalid {2}", config.Name, config.Id, config.Vertical));
                        con.ExecuteStoredProcedure("portal_create_exporttables", config.Id, config.Vertical);
                    }

                    con.CommandTimeout = 0; // no timeout

                    // Write configuration
                    writer.WriteStartElement("ConfigurationData");
                    this.Log(LogLevel.Debug, "Exporting configuration data");
                    // Column 2 is parentid. When it is not null, the parent's name is looked up
                    // and written as parentName, and a missing parent row simply omits that
                    // attribute.
                    DataTable dataConfigurationId = con.ExecuteQuery("SELECT configid, name, parentid FROM portal_config WHERE configid = ?", config.Id);
                    if (dataConfigurationId.Rows.Count > 0)
                    {
                        writer.WriteStartElement("Configuration");
                        writer.WriteDatabaseAttributeValue("configId", dataConfigurationId.Rows[0][0]);
                        writer.WriteDatabaseAttributeValue("name", dataConfigurationId.Rows[0][1]);
                        if (dataConfigurationId.Rows[0][2] != DBNull.Value)
                        {
                            object parent = con.ExecuteQueryScalar("SELECT name FROM portal_config WHERE configid = ?", Convert.ToInt32(dataConfigurationId.Rows[0][2], CultureInfo.CurrentCulture));
                            if (parent != null && DBNull.Value != parent)
                            {
                                writer.WriteDatabaseAttributeValue("parentName", parent);
                            }
                        }
                        writer.WriteEndElement();
                    }

                    // Write vertical
                    this.Log(LogLevel.Debug, "Exporting vertical data");
                    // Reuses the same variable for the vertical row. No Vertical element is
                    // written when the vertical id has no matching row.
                    dataConfigurationId = con.ExecuteQuery("SELECT verticalid, verticalname FROM portal_vertical WHERE verticalid = ?", config.Vertical);
                    if (dataConfigurationId.Rows.Count > 0)
                    {
                        writer.WriteStartElement("Vertical");
                        writer.WriteDatabaseAttributeValue("verticalId", dataConfigurationId.Rows[0][0]);
                        writer.WriteDatabaseAttributeValue("name", dataConfigurationId.Rows[0][1]);
                        writer.WriteEndElement();
                    }

                    // Write tables
                    this.Log(LogLevel.Debug, "Exporting tables");
                    writer.WriteStartElement("Tables");
                    // Only tables flagged with mode_subconfig = 1 are exported, in alphabetical
                    // order. Each gets a Table element even when it has no rows.
                    dataConfigurationId = con.ExecuteQuery("SELECT tablename FROM portal_tablelist WHERE mode_subconfig = 1 ORDER BY tablename");
                    if (dataConfigurationId.Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataConfigurationId.Rows)
                        {
                            var tableName = dataRow[0].ToString();
                            // Obsolete tables are logged and skipped entirely, so no Table element
                            // appears for them.
                            if (IsObsolete(tableName))
                            {
                                Log(LogLevel.Information, string.Format(CultureInfo.CurrentCulture, "Ignoring obsolete table '{0}'.", tableName));
                                continue;
                            }

                            writer.WriteStartElement("Table");
                            writer.WriteDatabaseAttributeValue("name", tableName);
                            // Writes the table's rows, if any, inside the Table element just
                            // opened.
                            ReadToXml(con, tableName, writer);
                            writer.WriteEndElement();
                        }
                    }
                    // Closes the Tables element opened before the loop.
                    writer.WriteEndElement(); // EndTable
                    writer.WriteEndElement(); // EndConfigurationData

                    this.Log(LogLevel.Debug, "Finished successfully");

                    // Marks this run as finished, which lets the next export pass the busy check
                    // in BeginExport.
                    con.ExecuteStatement("UPDATE portal_bulkload SET status = 0 WHERE bulkloadid = ?", exportData.BulkLoadId);

                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                // Corrupting-state exceptions are rethrown at once, without logging or touching
                // the bulkload status.
                if (ex.IsCorruptingState())
                {
                    throw;
                }

                update.Lib.Logging.Log.Current.Error(LogFacilities.Database, "Failed to export configuration.", ex);

                this.Log(LogLevel.Warning, "An error occurred, no configuration data has been exported.");

                // The first transaction has already been left when this block runs, so the failure
                // status is written and committed in a fresh transaction.
                using(var tx = con.BeginTransaction())
                {
                    con.ExecuteStatement("UPDATE portal_bulkload SET status = -1 WHERE bulkloadid = ?", exportData.BulkLoadId);
                    tx.Commit();
                }
                
                // The caller still receives the original exception after the run is marked with
                // status -1.
                throw;
            }
        }

        /// <summary>
        /// Carries the ids produced by BeginExport. PackageId stays -1 for a full-configuration
        /// export.
        /// </summary>
        class Export
        {
            public int PackageId { get; set; }
            public int BulkLoadId { get; set; }
        }

        /// <summary>
        /// Resolves the package id when a package name is given, optionally refuses to start while
        /// another run is active, and inserts the bulkload row that marks this run. The transaction
        /// is committed before returning.
        /// </summary>
        Export BeginExport(string packageName, IDatabaseConnection con, IConfiguration config)
        {
            bool isPackageWrite = !string.IsNullOrEmpty(packageName);

            int packageId = -1;
            int bulkloadid;
            using(IDatabaseTransaction tx = con.BeginTransaction())
            {
                if (isPackageWrite)
                {
                    // Accepts a package defined for the configuration's own vertical or for
                    // vertical 0. Ordering by verticalid descending picks the specific one first;
                    // for example, rows with verticalid 3 and 0 yield the package of vertical 3.
                    DataTable dataPackage = con.ExecuteQuery("SELECT packageid FROM portal_package WHERE name = ? AND configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY verticalid DESC", packageName, config.Id, config.Vertical);
                    if (dataPackage.Rows.Count < 1)
                    {
                        throw new ConfigurationDatabaseException(string.Format(CultureInfo.CurrentCulture, "A package with name '{0}' does not exist in configuration '{1}' (id={2}).", packageName, config.Name, config.Id));
                    }

                    packageId = Convert.ToInt32(dataPackage.Rows[0][0], CultureInfo.CurrentCulture);

                    this.Log(LogLevel.Debug, String.Format(CultureInfo.CurrentCulture, "Exporting package {0}, packageid = {1}", packageName, packageId));
                }

                // Test if export tables are in use already
                Log(LogLevel.Debug, "Requesting exclusive access to import tables");
                DataTable dataBulkload;
                if (AbortIfBusy)
                {
                    dataBulkload = con.ExecuteQuery("SELECT bulkloadid, status, information, startdate FROM portal_bulkload ORDER BY bulkloadid DESC");
                    // Only the newest bulkload row is checked. A status above 0, such as the 1 set
                    // at the start of a run, means busy, while 0 (finished), -1 (failed) or null
                    // let the export proceed.
                    if (dataBulkload.Rows.Count > 0 && dataBulkload.Rows[0][1] != DBNull.Value && Convert.ToInt32(dataBulkload.Rows[0][1], CultureInfo.CurrentCulture) > 0)
                    {
                        tx.Commit();
                        throw new ConfigurationDatabaseException("Failed to acquire exlusive access to the import tables. Another import/export operation is currently in progress!");
                    }
                }

                string information;
                if (isPackageWrite)
                {
                    information = string.Format(CultureInfo.InvariantCulture, "User '{0}' initiated an export of package '{1}' (id={2}) from configuration '{3}' on '{4}' (TemplateExporter/BulkReader).", Environment.UserName,
                        packageName,
                        packageId,
                        (config).Id,
                        Environment.MachineName);
                }
                else
                {
                    information = string.Format(CultureInfo.InvariantCulture, "User '{0}' initiated an export of configuration id '{1}' on '{2}' (TemplateExporter/BulkReader).", Environment.UserName,
                        (config).Id,
                        Environment.MachineName);
                }

                // Inserts the run's row with status 1 and operation 0 and stores the returned
                // bulkloadid, which ReadConfiguration later uses to set the final status.
                bulkloadid = con.ExecuteIdentityInsert(
                    "portal_bulkload",
                    "bulkloadid",
                    "configid, verticalid, status, operation, information, startdate",
                    "VALUES (",
                    "?, ?, 1, 0,?,?)", config.Id, config.Vertical, information, Sql.Value(DateTime.Now));

                tx.Commit();
            }
            return new Export(){PackageId = packageId, BulkLoadId = bulkloadid};
        }

        /// <summary>
        /// Writes every row of the table as XML through a DataSet named Data, so each row becomes
        /// an element named after the table. Tables without rows produce no output.
        /// </summary>
        void ReadToXml(IDatabaseConnection con, string tableName, XmlWriter writer)
        {
            this.Log(LogLevel.Debug, String.Format(CultureInfo.CurrentCulture, "Exporting table {0}", tableName));
            // The table name comes from portal_tablelist and is placed directly into the statement
            // text.
            DataTable dataTable = con.ExecuteQuery("SELECT * FROM " + tableName);

            // Skip tables with no data
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }

            // Naming the DataTable after the database table sets the row element name in the XML.
            dataTable.TableName = tableName;
            DataSet data = new DataSet {DataSetName = "Data"};
            data.Tables.Add(dataTable);
            data.WriteXml(writer);
        }

        /// <summary>
        /// Compared case-insensitively, so for example "tmp_portal_styles" is also treated as
        /// obsolete.
        /// </summary>
        private static readonly ISet<string> _obsoleteTables = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            // Use this list when suppressing export from obsolete tables.

            "TMP_PORTAL_OUTPUTFORMATS",
            "TMP_PORTAL_STARTPAGES",
            "TMP_PORTAL_STYLES"
        };

        /// <summary>
        /// A null name is never obsolete.
        /// </summary>
        private static bool IsObsolete(string tableName)
        {
            return tableName != null && _obsoleteTables.Contains(tableName);
        }
    }
}
