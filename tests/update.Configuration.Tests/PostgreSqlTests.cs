using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Npgsql;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;

namespace update.Configuration.Tests
{
    /// <summary>
    /// The configuration database on PostgreSQL (setting PostgreSql), made from the shipped
    /// ConfigurationDatabase.sql. The statements are the product's own.
    /// </summary>
    public class PostgreSqlTests
    {
        private static readonly string Server = Environment.GetEnvironmentVariable("CONFIGURATION_TEST_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=notif;Password=notif";

        /// <summary>Configuration 1 derives from the base configuration 0; each has a form "Start".</summary>
        private const string Data = @"
INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (1, 'Custom', 0, 1);
INSERT INTO portal_user (loginname, configid, createnewgrouponchange, application, dynamicparent, processid) VALUES ('DefaultUser', 1, 0, 'update.generic', 0, -1);
INSERT INTO portal_form (form_id, form_name, verticalid, configid) VALUES (7, 'Start', 0, 0), (8, 'Start', 0, 1);
SELECT setval('portal_form_form_id_seq', 8);
INSERT INTO portal_form_item (form_id, form_item_id, item_name, item_kind, processid) VALUES (7, 0, 'base', 1, -1), (8, 0, 'title', 1, -1);";

        [Fact]
        public void SessionReadsUnitsFromThePostgreSqlDatabase()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            {
                Assert.Equal("title", GetForm("Start").Items.Single().ItemId);
            }
        }

        [Fact]
        public void NewFormIsWrittenToThePostgreSqlDatabase()
        {
            using (var host = StartHost())
            {
                using (Session.CreateScope())
                {
                    var form = new Form { Name = "Other", Items = new[] { new FormItem { ItemId = "subtitle", ItemType = FormItemType.Visual } } };
                    Session.Current.Get<IConfigurationSession>().GetUnitService<IFormService>().UpdateUnit(form, null);
                }
                using (Session.CreateScope())
                {
                    var form = GetForm("Other");
                    Assert.Equal(1, form.ConfigurationId);
                    Assert.Equal("subtitle", form.Items.Single().ItemId);
                }
            }
        }

        /// <summary>
        /// The maintenance service's schema update takes the CRM's info areas of the session's
        /// vertical through the staging tables and portal_upgrade_mminfo: base info areas go under
        /// vertical 0, the others and their fields under the vertical, links are stored, and an info
        /// area the schema no longer has is marked deleted.
        /// </summary>
        [Fact]
        public void SchemaUpdateTakesTheInfoAreasOfTheVertical()
        {
            using (var host = StartHost("<Vertical>1</Vertical>", "INSERT INTO portal_table (tableid, verticalid, og, bbinfoareaid, tablename, deleted) VALUES (9, 1, 'XX', 'XX', 'Old', 0);"))
            using (Session.CreateScope())
            {
                var company = new InfoAreaSchema { InfoAreaId = "FI", InfoAreaIndex = 1, InfoAreaLabel = "Company", IsBase = true,
                    Fields = new[] { new FieldSchema { Id = "2", Label = "Name", DataType = "C", FieldId = 2, FieldIdBase = 2, CatalogNo = -1, CatalogNoBase = -1, CatalogParentFieldId = -1, IsBase = true } },
                    Links = new[] { new LinkSchema { LinkId = 0, LinkName = "Projects", TargetInfoAreaId = "PR" } } };
                var project = new InfoAreaSchema { InfoAreaId = "PR", InfoAreaIndex = 3, InfoAreaLabel = "Project" };
                Session.Current.Get<IConfigurationSession>();
                Session.Current.Add(new Service { Id = typeof(IDatabaseSchemaProvider), Instance = new SchemaProvider(company, project) });
                Session.Current.Get<IMaintenanceService>().UpdateDatabaseSchema(new DatabaseSchemaUpdateRequest());

                Assert.Equal("1:0:FI:Company:0 3:1:PR:Project:0 9:1:XX:Old:1",
                    Scalar(host, "SELECT string_agg(tableid || ':' || verticalid || ':' || bbinfoareaid || ':' || tablename || ':' || deleted, ' ' ORDER BY tableid) FROM portal_table"));
                Assert.Equal("Name", Scalar(host, "SELECT fieldname FROM portal_field WHERE tableid = 1 AND fieldid = 0 AND bbfieldid = 2 AND verticalid = 0"));
                Assert.Equal("Projects", Scalar(host, "SELECT linkname FROM portal_relations WHERE tableid = 1 AND relatedtableid = 3 AND verticalid = 1"));
            }
        }

        /// <summary>
        /// A configuration exported as a template (portal_create_exporttables, the staging tables
        /// that portal_tablelist names) and imported back (portal_drop_upgradetables,
        /// portal_upgrade_configfromtmp) keeps its units under new keys.
        /// </summary>
        [Fact]
        public void TemplateExportedAndImportedBackKeepsTheUnits()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            {
                Session.Current.Get<IConfigurationSession>();
                var maintenance = Session.Current.Get<IMaintenanceService>();
                var xml = maintenance.ExportTemplate(new ExportTemplateRequest { ConfigurationUri = new[] { "Custom" }, IncludeSubConfigurations = true, TemplateName = "T" }).Xml;
                Assert.Contains("tmp_portal_form_item", xml);

                maintenance.ImportTemplate(new ImportTemplateRequest { Xml = xml });
                Assert.Equal("Start:title", Scalar(host, "SELECT form_name || ':' || item_name FROM portal_form f JOIN portal_form_item i ON i.form_id = f.form_id WHERE f.configid = 1"));
                Assert.Equal(0L, Scalar(host, "SELECT count(*) FROM portal_form WHERE form_id = 8"));
            }
        }

        private sealed class SchemaProvider : IDatabaseSchemaProvider
        {
            private readonly InfoAreaSchema[] _infoAreas;

            public SchemaProvider(params InfoAreaSchema[] infoAreas) => _infoAreas = infoAreas;

            public IList<InfoAreaSchema> BuildSchema() => _infoAreas;

            public IList<InfoAreaSchema> BuildSchema(IServiceLocator services) => _infoAreas;
        }

        private static object Scalar(ConfigurationHost host, string sql)
        {
            using (var connection = new NpgsqlConnection(host.ConnectionString))
            {
                connection.Open();
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        private static ConfigurationHost StartHost(string settings = "", string data = "")
        {
            var host = new ConfigurationHost { ConnectionString = CreateDatabase(data) };
            host.Start("<PostgreSql>" + host.ConnectionString + "</PostgreSql><VersionCheckOff>true</VersionCheckOff>" + settings);
            return host;
        }

        private static Form GetForm(string name)
        {
            var service = Session.Current.Get<IConfigurationSession>().GetUnitService<IFormService>();
            return service.GetUnit(UnitName.Create(UnitType.Form, name), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>A fresh database made from the shipped script, holding the data.</summary>
        private static string CreateDatabase(string data)
        {
            const string name = "configuration_test";
            // The previous test's pooled connections still hold the database.
            NpgsqlConnection.ClearAllPools();
            using (var connection = new NpgsqlConnection(Server + ";Database=postgres"))
            {
                connection.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + name, connection).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + name, connection).ExecuteNonQuery();
            }
            var connectionString = Server + ";Database=" + name;
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationDatabase.sql")), connection).ExecuteNonQuery();
                new NpgsqlCommand(Data + data, connection).ExecuteNonQuery();
            }
            return connectionString;
        }
    }
}
