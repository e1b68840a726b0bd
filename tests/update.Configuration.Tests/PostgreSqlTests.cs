/*
 * Runs the configuration plug-in against a real PostgreSQL database that each test rebuilds from
 * scratch. StartHost calls CreateDatabase to drop and recreate the database, run the shipped
 * schema script and seed it with Data plus the test's own rows. It then starts a ConfigurationHost
 * whose settings section names that database. A test opens a session scope and reaches the product
 * through the configuration session, its unit services or the DAOs. It checks the outcome with
 * Scalar, which queries the database over a connection of its own. The two nested classes replace
 * session services, so a test can feed in a schema or capture history entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Npgsql;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Dao.Commands;
using update.Configuration.Data;
using update.Configuration.Services;
using update.Configuration.Units;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;
using Entities = update.Configuration.Entities;

namespace update.Configuration.Tests
{
    /// <summary>
    /// The configuration database on PostgreSQL (setting PostgreSql), made from the shipped
    /// ConfigurationDatabase.sql. The statements are the product's own.
    /// </summary>
    public class PostgreSqlTests
    {
        /// <summary>
        /// Taken from the CONFIGURATION_TEST_DB environment variable when it is set, otherwise a
        /// local server on the default port; CreateDatabase appends the database name to it.
        /// </summary>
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
            // The scope is disposed first and the host last, which ends the hosting environment
            // and deletes the host's temp folder.
            using (var host = StartHost())
            using (Session.CreateScope())
            {
                // Configuration 1 and the base both have a form named Start; the hierarchy lookup
                // is expected to yield configuration 1's form, whose single item is title, not the
                // base's form with item base.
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
                    // The new form carries no configuration id, so the configuration it lands in
                    // comes from the session that writes it.
                    var form = new Form { Name = "Other", Items = new[] { new FormItem { ItemId = "subtitle", ItemType = FormItemType.Visual } } };
                    Session.Current.Get<IConfigurationSession>().GetUnitService<IFormService>().UpdateUnit(form, null);
                }
                // A second scope reads the form back through a new session, not the one that wrote
                // it.
                using (Session.CreateScope())
                {
                    var form = GetForm("Other");
                    // The form is expected in configuration 1, the configuration Data assigns to
                    // DefaultUser.
                    Assert.Equal(1, form.ConfigurationId);
                    Assert.Equal("subtitle", form.Items.Single().ItemId);
                }
            }
        }

        /// <summary>
        /// A configuration made under the base configuration 0 gets its units from the base; moving
        /// it to another id (PORTAL_MOVEALLUNITS) takes its own units along, and deleting it
        /// (PORTAL_DELETE_CONFIGURATION) removes them.
        /// </summary>
        [Fact]
        public void ConfigurationIsCreatedDerivedMovedAndDeleted()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                // The DAO works on the connection opened for this scope, apart from the session's
                // unit services.
                var configurations = connection.CreateDao<ConfigurationInfoDao>();
                // Configuration 5 has no units of its own yet, so the Start lookup below can only
                // reach the base's form, whose item is base.
                configurations.Create(new Entities.ConfigurationInfo { Id = 5, ParentId = 0, Name = "Derived" });
                var session = Session.Current.Get<IConfigurationSession>();
                // A form service is made for configuration 5, taken in the session's CRM language,
                // rather than for the session's own configuration.
                var derived = session.Application.GetConfiguration(5, session.CrmLanguage);
                var baseForm = session.Application.CreateUnitService<IFormService>(derived).GetUnit(UnitName.Create(UnitType.Form, "Start"), UnitLookupOptions.ConfigurationHierarchy);
                Assert.Equal("base", baseForm.Items.Single().ItemId);

                // Gives configuration 5 a unit of its own, with an empty item collection, for the
                // move to carry along.
                connection.CreateDao<FormDao>().Update(new Entities.Form { Name = "Own", ConfigId = 5, VerticalId = 0, Items = Entities.EntityCollection.Create<Entities.FormItem>() });
                // After the move the list reads 0 1 6: the row for 5 is renamed, not copied, and
                // the form Own follows it to 6.
                configurations.UpdateConfigId(5, 6);
                Assert.Equal("0 1 6", Scalar(host, "SELECT string_agg(configid::text, ' ' ORDER BY configid) FROM portal_config"));
                // configid is an integer column, so Scalar returns a boxed int that compares equal
                // to 6.
                Assert.Equal(6, Scalar(host, "SELECT configid FROM portal_form WHERE form_name = 'Own'"));

                // Removes configuration 6 and, as the checks below expect, its form Own.
                configurations.DeleteWithUnits(6);
                Assert.Equal("0 1", Scalar(host, "SELECT string_agg(configid::text, ' ' ORDER BY configid) FROM portal_config"));
                // count(*) is bigint in PostgreSQL, so the expected value must be the long 0L for
                // Assert.Equal on the boxed result to match.
                Assert.Equal(0L, Scalar(host, "SELECT count(*) FROM portal_form WHERE form_name = 'Own'"));
            }
        }

        /// <summary>
        /// The configuration's units written to Config_&lt;id&gt;.xml (with its parents) read back,
        /// with no database, as the same units the database gave; a web config type listing the
        /// forms of each configuration keeps merging them with the parents' ones.
        /// </summary>
        [Fact]
        public void UnitsExportedToConfigFilesAreReadBackTheSame()
        {
            Form form;
            TextGroup group;
            bool mergeWithParents;
            // This host has no database; only its temp folder is used until Start below.
            using (var files = new ConfigurationHost())
            {
                // TextData and WebConfigData give the export a text group with a translation and a
                // web config type besides the forms.
                using (var host = StartHost("", TextData + WebConfigData))
                using (Session.CreateScope())
                {
                    var session = Session.Current.Get<IConfigurationSession>();
                    // The export is expected to return exactly one path, Config_1.xml in the files
                    // folder; Single throws on any other count.
                    Assert.Equal(Path.Combine(files.Folder, "Config_1.xml"), session.Configuration.WriteToXmlFiles(files.Folder, true, false).Single());
                    form = GetForm("Start");
                    group = GetTextGroup("greetings");
                    // The units are captured while the database host is running, so they can be
                    // compared after it is gone.
                    mergeWithParents = GetWebConfigSpecialType("Forms").MergeWithParents;
                    Assert.True(mergeWithParents);
                }
                // By now the database host is disposed and its hosting environment ended; Start
                // makes a new one that reads Config_<id>.xml from the files folder, with no
                // database.
                files.Start();
                using (Session.CreateScope())
                {
                    // Each unit read from the files is compared with Assert.Equal to the one the
                    // database gave.
                    Assert.Equal(form, GetForm("Start"));
                    Assert.Equal(group, GetTextGroup("greetings"));
                    Assert.Equal(mergeWithParents, GetWebConfigSpecialType("Forms").MergeWithParents);
                    // Hi is TextData's translation for language 2, read through the member
                    // TXT_greetings_0 on Texts.Current.
                    Assert.Equal("Hi", (string)update.Configuration.Texts.Current.TXT_greetings_0);
                }
            }
        }

        /// <summary>A text group and its text with a translation are written and read back by the session.</summary>
        [Fact]
        public void TextGroupWithItsTextsIsWrittenAndReadBack()
        {
            // Language adds the language row 2 that the translation below is stored under.
            using (var host = StartHost("", Language))
            {
                using (Session.CreateScope())
                using (var connection = OpenConnection())
                {
                    var dao = connection.CreateDao<TextGroupDao>();
                    // Create returns the stored group; its Id links the text to it.
                    var group = dao.Create(new Entities.TextGroup { Name = "greetings", ConfigId = 1, VerticalId = 0 });
                    var text = new Entities.TextGroupText { TextGroupId = group.Id, DefaultText = "Hello", ConfigId = 1, VerticalId = 0 };
                    // The check in the second scope expects this translation, not the default
                    // Hello, as the text the session gives.
                    text.SetTextForLanguage(2, "Hi");
                    dao.AddText(text);
                }
                using (Session.CreateScope())
                {
                    Assert.Equal("Hi", GetTextGroup("greetings").Texts.Single().Text);
                }
            }
        }

        /// <summary>A list's panel customization is stored, then changed in the same row (the row count decides).</summary>
        [Fact]
        public void FieldControlCustomizationIsWrittenAndChanged()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                var dao = connection.CreateDao<FieldControlDao>();
                // Two calls for the same control 3 and panel Main, one for each customization
                // type.
                dao.CreateOrUpdateCustomization(3, "Main", FieldControlCustomizationType.Collapsed, true);
                dao.CreateOrUpdateCustomization(3, "Main", FieldControlCustomizationType.Order, 2);
                // One entry, Main:2:1, shows that both values went into a single row, order 2 and
                // collapsed stored as 1 for true; a second row would add a second space-separated
                // entry.
                Assert.Equal("Main:2:1", Scalar(host, "SELECT string_agg(name || ':' || ord || ':' || collapsed, ' ') FROM portal_tabs_customize WHERE fieldconfigid = 3"));
            }
        }

        /// <summary>The base's control copied into configuration 1 with its fields keeps each entry's tooltip and token.</summary>
        [Fact]
        public void CopiedFieldControlKeepsTheTooltipsAndTokensOfItsEntries()
        {
            // Seeds control 4 in the base configuration 0, in field group 3, with one entry whose
            // tooltip text group 5, text 6 and token Name are what the copy must keep.
            using (var host = StartHost("", "INSERT INTO portal_fieldgroup (groupid, name, configid, verticalid) VALUES (3, 'FI', 0, 0); " +
                "INSERT INTO portal_fieldgroup_control (fieldconfigid, groupid, controlid, infoid, configid) VALUES (4, 3, 1, 1, 0); " +
                "INSERT INTO portal_fieldgroup_entry (fieldconfigid, nr, tab, fieldid, tableid, tooltiptextgroupid, tooltiptextid, token) VALUES (4, 0, 0, 2, 1, 5, 6, 'Name');"))
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                var dao = connection.CreateDao<FieldControlDao>();
                var control = dao.ReadById(4);
                // Setting configuration 1 before the copy makes the copy a unit of configuration
                // 1.
                control.ConfigId = 1;
                // The command gets the DAO and the hierarchy of the session's configuration;
                // CopyFields true takes the entries along with the control.
                new FieldControlCopyCommand(dao, Session.Current.Get<IConfigurationSession>().Configuration.Hierarchy) { Entity = control, CopyFields = true }.Execute();
                // The entries are looked up under control.Id after Execute has run; || joins the
                // integer and text columns into one text value.
                Assert.Equal("5:6:Name", Scalar(host, "SELECT tooltiptextgroupid || ':' || tooltiptextid || ':' || token FROM portal_fieldgroup_entry WHERE fieldconfigid = " + control.Id));
            }
        }

        /// <summary>A filter is saved as a filter of its info area's table, named info area.name.</summary>
        [Fact]
        public void FilterIsSavedForItsInfoArea()
        {
            // The portal_table row maps info area FI to table id 1.
            using (var host = StartHost("", "INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0);"))
            using (Session.CreateScope())
            {
                var session = Session.Current.Get<IConfigurationSession>();
                // Logs in as SU before the filter is saved with UnitLookupOptions.Private.
                session.Login(new LoginRequest { UserName = "SU" });
                var filter = new Filter { UnitId = -1, UnitType = UnitType.Filter, UnitName = "FI", UnitSubName = "FI.Linz", InfoAreaId = "FI", Name = "Linz" };
                session.GetUnitService<IFilterService>().UpdateUnit(filter, UnitLookupOptions.Private);
                // The expected row takes its name FI.Linz from UnitSubName and its table id 1 from
                // FI through portal_table, and lies in configuration 1.
                Assert.Equal("FI.Linz:1", Scalar(host, "SELECT name || ':' || tableid FROM portal_query WHERE configid = 1"));
            }
        }

        /// <summary>
        /// A query of the configuration saved again by name, found there through another scope,
        /// is changed in place; then it is deleted.
        /// </summary>
        [Fact]
        public void QueryIsSavedAgainAndDeleted()
        {
            // Seeds a query Open in configuration 1 with the description old.
            using (var host = StartHost("", "INSERT INTO portal_query (name, configid, verticalid, tableid, description) VALUES ('Open', 1, 0, -1, 'old');"))
            using (Session.CreateScope())
            {
                var service = Session.Current.Get<IConfigurationSession>().GetUnitService<IQueryService>();
                var query = new QueryDefinition { UnitId = -1, UnitType = UnitType.Query, UnitName = "Open", Name = "Open", Description = "new" };
                // A single entry Open:new afterwards shows that the stored row was changed, not
                // joined by a second row.
                service.UpdateUnit(query, UnitLookupScope.ThisConfiguration, UnitLookupScope.ConfigurationHierarchy, false);
                Assert.Equal("Open:new", Scalar(host, "SELECT string_agg(name || ':' || description, ' ') FROM portal_query WHERE configid = 1"));

                service.DeleteUnit(UnitName.Create(UnitType.Query, "Open"), UnitLookupScope.ThisConfiguration);
                // The count runs over the whole table, so no query may be left in any
                // configuration.
                Assert.Equal(0L, Scalar(host, "SELECT count(*) FROM portal_query"));
            }
        }

        /// <summary>A query created with an info area and its field is returned with them.</summary>
        [Fact]
        public void CreatedQueryIsReturnedWithItsInfoArea()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                // A top-level area (parent -1) on table 1, with LinkId int.MinValue and one field
                // 2.
                var area = new Entities.QueryInfoArea { ParentQueryInfoAreaId = -1, TableId = 1, LinkId = int.MinValue, Fields = Entities.EntityCollection.Create<Entities.QueryField>() };
                area.Fields.Add(new Entities.QueryField { FieldId = 2 });
                var query = new Entities.Query { Name = "Open", ConfigId = 1, VerticalId = 0, TableId = -1, InfoAreas = Entities.EntityCollection.Create<Entities.QueryInfoArea>() };
                query.InfoAreas.Add(area);
                // The query Create returns replaces the local one, so the check covers what Create
                // gives back.
                query = connection.CreateDao<QueryDao>().Create(query);
                Assert.Equal(2, query.InfoAreas.Single().Fields.Single().FieldId);
            }
        }

        /// <summary>A quick search read and saved back keeps its entries as they were stored.</summary>
        [Fact]
        public void QuickSearchSavedBackKeepsItsEntries()
        {
            // Seeds quick search 4 with one entry whose table, field, menu name and process id 42
            // must survive a save.
            using (var host = StartHost("", "INSERT INTO portal_quicksearch (quicksearchid, configid, verticalid) VALUES (4, 1, 0); " +
                "INSERT INTO portal_quicksearch_entry (quicksearchid, nr, tableid, fieldid, flags, menuname, processid) VALUES (4, 0, 1, 2, 0, 'Name', 42);"))
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                var dao = connection.CreateDao<QuickSearchDao>();
                // Read and written back unchanged; the entry is then expected to hold exactly the
                // seeded values.
                dao.Update(dao.ReadById(4));
                Assert.Equal("1:2:Name:42", Scalar(host, "SELECT tableid || ':' || fieldid || ':' || menuname || ':' || processid FROM portal_quicksearch_entry"));
            }
        }

        /// <summary>A quick search saved with no entries is deleted.</summary>
        [Fact]
        public void QuickSearchWithoutEntriesIsDeleted()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                var dao = connection.CreateDao<QuickSearchDao>();
                // Created with no entries and deleted by the id that Create returns.
                dao.Delete(dao.Create(new Entities.QuickSearch { ConfigId = 1, VerticalId = 0 }).Id);
                Assert.Equal(0L, Scalar(host, "SELECT count(*) FROM portal_quicksearch"));
            }
        }

        /// <summary>A timeline deleted by id is logged in the unit history as deleted.</summary>
        [Fact]
        public void DeletedTimelineIsLoggedAsDeleted()
        {
            using (var host = StartHost("", "INSERT INTO portal_timeline (timelineid, name, configid, verticalid) VALUES (3, 'History', 1, 0);"))
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                var history = new HistoryWriter();
                // Replaces the session's IUnitHistoryWriter with the recording one, so the DAO's
                // delete can be observed.
                Session.Current.Add(new Service { Id = typeof(IUnitHistoryWriter), Instance = history });
                connection.CreateDao<TimelineDao>().Delete(3);
                // The single entry joins the operation with the timeline's name History.
                Assert.Equal("Delete History", history.Entries.Single());
            }
        }

        /// <summary>A catalog of vertical 1 and its values are written and read back.</summary>
        [Fact]
        public void CatalogWithValuesIsWrittenAndReadBack()
        {
            // The session runs with vertical 1, yet the catalog and its values are created with
            // VerticalId 0.
            using (var host = StartHost("<Vertical>1</Vertical>"))
            using (Session.CreateScope())
            using (var connection = OpenConnection())
            {
                // The DAO is built directly on the connection.
                var catalogs = new CatalogDao(connection);
                catalogs.CreateCatalogIfNotExists(new Entities.Catalog { Id = 7, ParentId = -1, VerticalId = 0, CatalogNoVertical = 7 });
                catalogs.CreateValue(new Entities.CatalogValue { CatalogId = 7, DefaultText = "Red", CrmCode = 1, VerticalId = 0, TenantNo = 0, ExternalKey = "r" });
                catalogs.CreateValue(new Entities.CatalogValue { CatalogId = 7, DefaultText = "Blue", CrmCode = 2, VerticalId = 0, TenantNo = 0 });

                var catalog = catalogs.ReadById(0, 7);
                // Values are expected in creation order; Blue has no external key, and a null
                // concatenates as empty, giving Blue:2: with nothing after the last colon.
                Assert.Equal("Red:1:r Blue:2:", string.Join(" ", catalog.Values.Select(v => v.DefaultText + ":" + v.CrmCode + ":" + v.ExternalKey)));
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
            // Vertical 1 is set, and table 9 is seeded for vertical 1 with info area XX, which the
            // new schema does not list.
            using (var host = StartHost("<Vertical>1</Vertical>", "INSERT INTO portal_table (tableid, verticalid, og, bbinfoareaid, tablename, deleted) VALUES (9, 1, 'XX', 'XX', 'Old', 0);"))
            using (Session.CreateScope())
            {
                // FI is a base info area with index 1, one base field with FieldId 2, and link 0
                // to PR.
                var company = new InfoAreaSchema { InfoAreaId = "FI", InfoAreaIndex = 1, InfoAreaLabel = "Company", IsBase = true,
                    Fields = new[] { new FieldSchema { Id = "2", Label = "Name", DataType = "C", FieldId = 2, FieldIdBase = 2, CatalogNo = -1, CatalogNoBase = -1, CatalogParentFieldId = -1, IsBase = true } },
                    Links = new[] { new LinkSchema { LinkId = 0, LinkName = "Projects", TargetInfoAreaId = "PR" } } };
                // PR is not a base info area; it has index 3 and no fields or links.
                var project = new InfoAreaSchema { InfoAreaId = "PR", InfoAreaIndex = 3, InfoAreaLabel = "Project" };
                Session.Current.Get<IConfigurationSession>();
                // The maintenance service below takes its info areas from this provider.
                Session.Current.Add(new Service { Id = typeof(IDatabaseSchemaProvider), Instance = new SchemaProvider(company, project) });
                Session.Current.Get<IMaintenanceService>().UpdateDatabaseSchema(new DatabaseSchemaUpdateRequest());

                // Each table id equals the InfoAreaIndex: FI as a base area goes under vertical 0,
                // PR under vertical 1, and Old keeps its row with deleted set to 1.
                Assert.Equal("1:0:FI:Company:0 3:1:PR:Project:0 9:1:XX:Old:1",
                    Scalar(host, "SELECT string_agg(tableid || ':' || verticalid || ':' || bbinfoareaid || ':' || tablename || ':' || deleted, ' ' ORDER BY tableid) FROM portal_table"));
                // The base field is stored for table 1 under vertical 0 with fieldid 0, and its
                // schema FieldId 2 as bbfieldid.
                Assert.Equal("Name", Scalar(host, "SELECT fieldname FROM portal_field WHERE tableid = 1 AND fieldid = 0 AND bbfieldid = 2 AND verticalid = 0"));
                // The link is stored as relation 1 to 3 under vertical 1, the session's vertical,
                // even though FI is a base area.
                Assert.Equal("Projects", Scalar(host, "SELECT linkname FROM portal_relations WHERE tableid = 1 AND relatedtableid = 3 AND verticalid = 1"));
            }
        }

        /// <summary>
        /// A configuration exported as a template (portal_create_exporttables, the staging tables
        /// that portal_tablelist names) and imported back (portal_drop_upgradetables,
        /// portal_upgrade_configfromtmp) keeps its units under new keys; the template carries its name.
        /// </summary>
        [Fact]
        public void TemplateExportedAndImportedBackKeepsTheUnits()
        {
            using (var host = StartHost())
            using (Session.CreateScope())
            {
                Session.Current.Get<IConfigurationSession>();
                var maintenance = Session.Current.Get<IMaintenanceService>();
                // Exports Custom with its subconfigurations as template T; the XML is expected to
                // name the staging table tmp_portal_form_item and to carry the template name.
                var xml = maintenance.ExportTemplate(new ExportTemplateRequest { ConfigurationUri = new[] { "Custom" }, IncludeSubConfigurations = true, TemplateName = "T" }).Xml;
                Assert.Contains("tmp_portal_form_item", xml);
                Assert.Contains("<Template name=\"T\">", xml);

                // The template is imported into the same database it came from.
                maintenance.ImportTemplate(new ImportTemplateRequest { Xml = xml });
                Assert.Equal("Start:title", Scalar(host, "SELECT form_name || ':' || item_name FROM portal_form f JOIN portal_form_item i ON i.form_id = f.form_id WHERE f.configid = 1"));
                // Form 8, configuration 1's Start in Data, is gone after the import, so the form
                // found above has a new key.
                Assert.Equal(0L, Scalar(host, "SELECT count(*) FROM portal_form WHERE form_id = 8"));
            }
        }

        /// <summary>
        /// Both overloads return the same fixed array; the service locator is ignored.
        /// </summary>
        private sealed class SchemaProvider : IDatabaseSchemaProvider
        {
            private readonly InfoAreaSchema[] _infoAreas;

            public SchemaProvider(params InfoAreaSchema[] infoAreas) => _infoAreas = infoAreas;

            public IList<InfoAreaSchema> BuildSchema() => _infoAreas;

            public IList<InfoAreaSchema> BuildSchema(IServiceLocator services) => _infoAreas;
        }

        /// <summary>
        /// Records each history write as operation and entity name; the connection, source entity
        /// and info are not used.
        /// </summary>
        private sealed class HistoryWriter : IUnitHistoryWriter
        {
            public List<string> Entries { get; } = new List<string>();

            public void Write(IDatabaseConnection connection, string operation, Entities.IEntity targetEntity, Entities.IEntity sourceEntity = null, UnitHistoryInfo info = null) => Entries.Add(operation + " " + targetEntity.Name);
        }

        /// <summary>
        /// Returns the first column of the first row, boxed: text as string, integer as int,
        /// count(*) as long. Because it uses a connection of its own, it sees only what the
        /// product's code has committed.
        /// </summary>
        private static object Scalar(ConfigurationHost host, string sql)
        {
            using (var connection = new NpgsqlConnection(host.ConnectionString))
            {
                connection.Open();
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Each call makes a new database. The settings are appended inside the section after the
        /// PostgreSql and VersionCheckOff entries; since a section is passed, Start writes no
        /// XmlStoragePath.
        /// </summary>
        private static ConfigurationHost StartHost(string settings = "", string data = "")
        {
            var host = new ConfigurationHost { ConnectionString = CreateDatabase(data) };
            host.Start("<PostgreSql>" + host.ConnectionString + "</PostgreSql><VersionCheckOff>true</VersionCheckOff>" + settings);
            return host;
        }

        /// <summary>English, the session's language (CRM language 1), as language 2.</summary>
        private const string Language = "INSERT INTO portal_language (langid, name, export2file, mmlangid, mmsublanguage) VALUES (2, 'English', 1, 1, 1);";

        /// <summary>The base's text group "greetings" with a text and its translation.</summary>
        private const string TextData = Language + @"
INSERT INTO portal_textgroup (textgroupid, name, configid, verticalid) VALUES (5, 'greetings', 0, 0);
INSERT INTO portal_text (textid, default_text, configid) VALUES (50, 'Hello', 0);
INSERT INTO portal_textgroup_entry (textgroupid, nr, textid, configid) VALUES (5, 0, 50, 0);
INSERT INTO portal_text_lang (textid, langid, text, configid) VALUES (50, 2, 'Hi', 0);";

        /// <summary>A web config type listing the forms of the configurations.</summary>
        private const string WebConfigData = @"
INSERT INTO portal_webconfig_type (webconfigtypeid, name, select_statement, hasconfigid, hasverticalid, hasoptions) VALUES (7, 'Forms', 'SELECT form_name AS value, form_name AS text FROM portal_form WHERE configid IN @configs ORDER BY form_name', 1, 0, 0);";

        /// <summary>
        /// The cast to the concrete Configuration reaches GetCachedEntities; Single throws unless
        /// exactly one cached type has the name.
        /// </summary>
        private static Entities.WebConfigSpecialType GetWebConfigSpecialType(string name)
        {
            var configuration = (Configuration)Session.Current.Get<IConfigurationSession>().Configuration;
            return configuration.GetCachedEntities<Entities.WebConfigSpecialType>().Single(t => t.Name == name);
        }

        /// <summary>The session's connection to the configuration database, as the designer opens it.</summary>
        private static IDatabaseConnection OpenConnection()
        {
            // The configuration session is requested before the connection is opened; the
            // connection is returned open, and callers dispose it with using.
            Session.Current.Get<IConfigurationSession>();
            return Database.OpenConnection();
        }

        /// <summary>
        /// Looks the group up through the configuration hierarchy of the session's configuration.
        /// </summary>
        private static TextGroup GetTextGroup(string name)
        {
            var service = Session.Current.Get<IConfigurationSession>().GetUnitService<ITextGroupService>();
            return service.GetUnit(UnitName.Create(UnitType.TextGroup, name), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>
        /// Hierarchy lookup, so configuration 1's own Start is found before the base's.
        /// </summary>
        private static Form GetForm(string name)
        {
            var service = Session.Current.Get<IConfigurationSession>().GetUnitService<IFormService>();
            return service.GetUnit(UnitName.Create(UnitType.Form, name), UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>A fresh database made from the shipped script, holding the data.</summary>
        private static string CreateDatabase(string data)
        {
            // The name is fixed, so each call replaces the database of the previous test.
            const string name = "configuration_test";
            // The previous test's pooled connections still hold the database, and a login's
            // connection stays open with its call context.
            NpgsqlConnection.ClearAllPools();
            // Connects to the postgres database, because a database cannot be dropped over a
            // connection to itself.
            using (var connection = new NpgsqlConnection(Server + ";Database=postgres"))
            {
                connection.Open();
                // WITH (FORCE) ends the connections still open on the database, so the drop does
                // not wait on them.
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + name + " WITH (FORCE)", connection).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + name, connection).ExecuteNonQuery();
            }
            var connectionString = Server + ";Database=" + name;
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                // The shipped script is read from the test output directory and run as a single
                // multi-statement command.
                new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationDatabase.sql")), connection).ExecuteNonQuery();
                // Data runs before the test's rows, so those rows can refer to configuration 1 and
                // forms 7 and 8. The setval makes the next generated form id 9, past the seeded
                // ids.
                new NpgsqlCommand(Data + data, connection).ExecuteNonQuery();
            }
            // The returned string includes the database name; StartHost stores it as the host's
            // ConnectionString.
            return connectionString;
        }
    }
}
