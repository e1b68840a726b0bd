using System;
using System.Linq;
using Npgsql;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using Xunit;

namespace update.Configuration.Tests
{
    /// <summary>
    /// The configuration database on PostgreSQL (setting PostgreSql). The statements are the
    /// product's own; the tables are the ones the read of a form touches.
    /// </summary>
    public class PostgreSqlTests
    {
        private static readonly string Server = Environment.GetEnvironmentVariable("CONFIGURATION_TEST_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=notif;Password=notif";

        private const string Tables = @"
CREATE TABLE portal_dbversion (version varchar(20));
CREATE TABLE portal_config (configid int PRIMARY KEY, name varchar(64), parentid int, description varchar(255), pda int, updateable int, fileexporttarget varchar(255), offlinename varchar(64), processid int);
CREATE TABLE portal_user (userid serial PRIMARY KEY, loginname varchar(64), configid int, createnewgrouponchange int, application varchar(64), logintype int, dynamicparent int, processid int);
CREATE TABLE portal_form (form_id serial PRIMARY KEY, form_name varchar(64), verticalid int, configid int);
CREATE TABLE portal_form_item (form_id int, form_item_id int, item_name varchar(64), item_kind int, item_type varchar(64), options text, binding text, processid int, PRIMARY KEY (form_id, form_item_id));
CREATE TABLE portal_form_attr (form_id int, form_item_id int, form_attr_id int, attr_type int, attr_key varchar(64), attr_value text, PRIMARY KEY (form_id, form_item_id, form_attr_id));
CREATE TABLE portal_form_event (form_id int, form_item_id int, form_event_id int, event_name varchar(64), handler_type int, handler text, PRIMARY KEY (form_id, form_item_id, form_event_id));
CREATE TABLE portal_catalog (katnr int, verticalid int, syncmode int, parentkatnr int, completedate timestamp);
CREATE TABLE portal_catalog_value (catvalid serial PRIMARY KEY, katnr int, verticalid int, defaulttext varchar(255), mandnr int, parentcatvalid int, code int, extkey varchar(64));
CREATE TABLE portal_catval_usage (catvalid int, configid int, verticalid int);
INSERT INTO portal_dbversion VALUES ('8.90');
INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (0, 'Base', -1, 1), (1, 'Custom', 0, 1);
INSERT INTO portal_user (loginname, configid, createnewgrouponchange, application, dynamicparent, processid) VALUES ('DefaultUser', 1, 0, 'update.generic', 0, -1);
INSERT INTO portal_form (form_id, form_name, verticalid, configid) VALUES (7, 'Start', 0, 0), (8, 'Start', 0, 1);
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

        private static ConfigurationHost StartHost()
        {
            var host = new ConfigurationHost();
            host.Start("<PostgreSql>" + CreateDatabase() + "</PostgreSql><VersionCheckOff>true</VersionCheckOff>");
            return host;
        }

        private static Form GetForm(string name)
        {
            var service = Session.Current.Get<IConfigurationSession>().GetUnitService<IFormService>();
            return service.GetUnit(UnitName.Create(UnitType.Form, name), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>A fresh database holding the tables.</summary>
        private static string CreateDatabase()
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
                new NpgsqlCommand(Tables, connection).ExecuteNonQuery();
            }
            return connectionString;
        }
    }
}
