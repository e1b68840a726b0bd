/*
 * Each test creates its own WebHost, logs in and calls further channel methods against the sample
 * configuration and data. Exports go through Send with a raw JSON-RPC body because their answer is
 * report text, and these tests first call LoginWithReporting. The other calls go through
 * host.Post, whose parsed answer the tests index by key, and through the static Value, Answer and
 * Error helpers of WebHost. Expected values depend on the sample data: two companies, one in
 * Vienna and one in Hamburg, a filter stored as "FI.Vienna", and the configured list, menu and
 * catalogs.
 */
using System.Collections.Generic;
using System.Linq;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The channel jobs that the other files do not run, on the sample configuration and data after a login as
    /// SU/crm: exports of lists built from rows of their own (calendar items, uploaded lists), formats written anew or
    /// again, conditional rights, the relationship tree, the companies' filter "FI.Vienna" and list, the schema, core
    /// configuration, the session's language, menus, catalogs and help topics.
    /// </summary>
    public class ExportAndConfigurationChannelsTests
    {
        /// <summary>
        /// The request body names the method in "n", the accepted type in "ac" and the parameters
        /// in "ps" as name/value pairs.
        /// </summary>
        private const string Rpc = "/api/rpc";

        /// <summary>Logs in and joins the reporting of update.Lib.Services, which web/settings.xml loads as a plug-in.</summary>
        private static void LoginWithReporting(WebHost host)
        {
            host.Login();
            // This goes through the current application's service factory, so it has to run after
            // the host exists and the login has happened.
            Application.Current.Get<IServiceFactory>().Register(typeof(update.Lib.Services.Reporting.ReportingService).Assembly, true);
        }

        [Fact]
        public void CalendarItemsAreExportedWithTheirOwnFields()
        {
            using (var host = new WebHost())
            {
                LoginWithReporting(host);
                // The list's rows come from the calendar items given in the options, not from a
                // query, and the List data source writes them as the report's rows.
                var report = host.Send("POST", Rpc, "application/json", "{\"n\":\"CalendarChannel.Export\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"options\",\"v\":{\"calendarItems\":[" +
                    "{\"caption\":\"Kick-off\",\"start\":\"2026-01-12T09:00:00\",\"end\":\"2026-01-12T10:00:00\",\"participants\":\"Super User\"}]," +
                    "\"report\":{\"dataSources\":[{\"type\":\"List\"}]}}}]}");
                Assert.Contains("fieldname=\"Caption\"", report);
                Assert.Contains("fieldname=\"Participants\"", report);
                // "Calendar", the list's alias, also names the info area CD: its fields are not the list's.
                Assert.DoesNotContain("StatNo", report);
                // Fields are numbered by their position in the item: the caption is field 0 and
                // the start is field 1.
                Assert.Contains("<field fieldno=\"0\" fid=\"0\">Kick-off</field>", report);
                Assert.Contains("<field fieldno=\"1\" fid=\"1\">2026-01-12T09:00:00</field>", report);
            }
        }

        [Fact]
        public void NavigationUrlsTakeTheRecordsFieldsAndIds()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each {n:field} placeholder takes a field of link n. {1:8} is field 8 (the city)
                // of uid1, which gives "Vienna", and {1:ID} gives uid1's record id. {4:2} names a
                // link that was not given, so it becomes empty.
                var url = (Dictionary<string, object>)Answer(host, "navigation/build-url",
                    "[{\"uid1\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"},\"url\":\"http://x/\",\"urlParameters\":\"city={1:8}&id={1:ID}&none={4:2}\"}]");
                Assert.Equal("http://x/?city=Vienna&id=x0000000100000001&none=", url["url"]);
            }
        }

        [Fact]
        public void AFixedCatalogFieldIsExported()
        {
            using (var host = new WebHost())
            {
                LoginWithReporting(host);
                // Type is a TD field whose values come from a fixed catalog; maxRows caps the
                // exported rows at 10.
                var report = host.Send("POST", Rpc, "application/json", "{\"n\":\"QueryChannel.ExecuteExport\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"queryStatement\",\"v\":\"select (Type) from (TD)\"}," +
                    "{\"n\":\"options\",\"v\":{\"maxRows\":10,\"report\":{\"dataSources\":[{\"type\":\"List\"}]}}}]}");
                Assert.Contains("fieldname=\"Type\"", report);
                // If writing the catalog value had failed, "error" would appear somewhere in the
                // report text.
                Assert.DoesNotContain("error", report);
            }
        }

        [Fact]
        public void AnUploadedListOfNoInfoAreaIsExportedWithItsColumns()
        {
            using (var host = new WebHost())
            {
                LoginWithReporting(host);
                // The alias "Items" names no info area, so the single column maps value index 0 of
                // each row to the label "Caption".
                var report = host.Send("POST", Rpc, "application/json", "{\"n\":\"UploadedListChannel.Export\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"options\",\"v\":{\"resultSet\":{" +
                    "\"recordsPerRow\":[{\"alias\":\"Items\",\"label\":\"Items\"}],\"columns\":[{\"alias\":\"Items\",\"fieldId\":0,\"label\":\"Caption\",\"visible\":true}]," +
                    "\"rows\":[{\"values\":[\"A\"]},{\"values\":[\"B\"]}]},\"report\":{\"dataSources\":[{\"type\":\"List\"}]}}}]}");
                Assert.Contains("fieldlabel=\"Caption\" tablelabel=\"Items\"", report);
                Assert.Contains(">B</field>", report);
                Assert.DoesNotContain("error", report);
            }
        }

        [Fact]
        public void AFormatWrittenAgainIsAnUpdateOfTheSameRecord()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Quotes are escaped twice, once for C# and once for the JSON string, so the XML
                // attributes arrive as plain quotes.
                const string format = "[\"<FormatDefinition type=\\\"32\\\" name=\\\"Query\\\"><FormatHeader type=\\\"32\\\"><Name>Vienna</Name><Private>true</Private></FormatHeader><Query /></FormatDefinition>\",null]";
                var created = host.Post("formats/write-xml", format);
                // The first write creates the record; writing the same name again updates that
                // record and keeps its record id.
                Assert.Equal(false, created["isUpdate"]);
                var written = host.Post("formats/write-xml", format);
                Assert.Equal(true, written["isUpdate"]);
                Assert.Equal(created["recordId"], written["recordId"]);
                // Saved as another name, the format is a new record even when it names the source's id.
                string id = update.Crm.Contracts.RecordId.FromString((string)created["recordId"]).ToInt64().ToString();
                // Three edits make the copy: an id attribute naming the source, a new name, and
                // options with SaveAs true in place of null.
                var copy = host.Post("formats/write-xml", format.Replace("<FormatDefinition", "<FormatDefinition id=\\\"" + id + "\\\"")
                    .Replace("Vienna", "Vienna copy").Replace(",null]", ",{\"SaveAs\":true}]"));
                Assert.Equal(false, copy["isUpdate"]);
                Assert.NotEqual(created["recordId"], copy["recordId"]);
            }
        }

        [Fact]
        public void FiltersAreTheNamedFiltersOfTheInfoArea()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The list gives the filter's name without its info area prefix.
                Assert.Equal("Vienna", Value(host.Post("query/get-filter-list", "[\"FI\",null]"), "filters", 0, "name"));
                // A filter's name starts with its info area: "FI.Vienna" is no filter of KP.
                Assert.Empty((object[])host.Post("query/get-filter-list", "[\"KP\",null]")["filters"]);
                // The path leads through the nested answer to the filter's single condition node.
                var leaf = Value(host.Post("query/get-filter", "[\"FI\",\"Vienna\"]"), "filter", "statement", "root", "filter", "filterNode");
                Assert.Equal(8, Value(leaf, "lValue", "fieldId"));
                Assert.Equal("Vienna", Value(leaf, "rValue", "value"));

                var result = host.Post("query/execute", "[\"select (Company, City) from (FI) where (City='Vienna')\",{\"maxRows\":10}]");
                // Item 1 of the first row holds the row's values in select order: the company
                // name, then the city.
                Assert.Equal(new object[] { "Acme Trading", "Vienna" }, Value(result, "queryResult", "rows", 0, 1));
                Assert.Equal("UnknownFieldException", Value(host.Post("query/execute", "[\"select (Nope) from (FI)\",{\"maxRows\":10}]"), "error", "type"));
            }
        }

        [Fact]
        public void TheCompaniesListIsTheConfiguredOneAndCountsItsRows()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var columns = (object[])Value(host.Post("list/get", "[{\"infoAreaId\":\"FI\",\"maxRows\":1}]"), "list", "columns");
                // The configured list shows fields 2, 8 and 5 in that order; maxRows 1 limits
                // rows, not columns.
                Assert.Equal(new object[] { 2, 8, 5 }, columns.Select(column => Value(column, "fieldId")).ToArray());
                var count = host.Post("list/get-total-number-of-rows", "[{\"infoAreaId\":\"FI\",\"maxRows\":100,\"timeout\":10000}]");
                // The count runs with its own maxRows of 100, so both companies are counted.
                Assert.Equal(2, Value(count, "queryResult", "totalNumberOfRows"));
            }
        }

        [Fact]
        public void ConditionalRightsHoldForTheRecordsTheirFilterPasses()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The revenue (28) of a company in Hamburg is neither viewed nor read: Nordwind Logistics is there, Acme Trading is not.
                var nordwind = host.Post("rights/get-conditional-rights", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}}]");
                Assert.Equal(28, Value(nordwind, "conditionalRights", 0, "fieldId"));
                Assert.Empty((object[])host.Post("rights/get-conditional-rights", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}}]")["conditionalRights"]);
                // Values given with the call stand in for the record's own.
                var moved = host.Post("rights/get-conditional-rights", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"},\"fields\":[{\"fieldId\":8,\"value\":\"Hamburg\"}]}]");
                // Sending field 8 as "Hamburg" makes the Vienna record pass the Hamburg filter, so
                // exactly one conditional right comes back.
                Assert.Single((object[])moved["conditionalRights"]);
            }
        }

        [Fact]
        public void TheRelationshipTreeFollowsTheRelationsOnceForEachAccount()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Acme Trading's supplier Nordwind Logistics names Acme as its customer: Acme comes again but is not expanded again.
                var tree = (string)host.Post("tree/get-relationship-tree", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"},\"maxRecursionDepth\":3}]")["value"];
                // Relation records (PB) link the companies, and each relation carries the related
                // company's record.
                Assert.Contains("<Relation uid=\"PB;x0000000100000001\" caption=\"Supplier\"><Record uid=\"FI;x0000000100000002\" caption=\"Nordwind Logistics Hamburg\">", tree);
                Assert.Contains("<Relation uid=\"PB;x0000000100000003\" caption=\"Customer\"><Record uid=\"FI;x0000000100000001\" caption=\"Acme Trading Vienna\" /></Relation>", tree);
                // One level when no depth is given: Nordwind's own relations are not read.
                Assert.DoesNotContain("Customer", (string)host.Post("tree/get-relationship-tree", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}}]")["value"]);
                // MA is neither FI nor KP, so the channel answers with an error and not an empty
                // tree.
                Assert.Contains("must be an existing company (FI) or person (KP)", Error(host.Post("tree/get-relationship-tree", "[{\"uid\":{\"infoAreaId\":\"MA\",\"recordId\":\"x0000000100000001\"}}]")));
            }
        }

        [Fact]
        public void TheSchemaDescribesInfoAreasAndFindsTheirTexts()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each field is an array: element 0 is its field id and element 3 its name.
                var field = (object[])Value(host.Post("schema/get-info-area-schemas", "[[\"FI\"]]"), "infoAreas", 0, "fields", 2);
                Assert.Equal(new object[] { 2, "Company" }, new[] { field[0], field[3] });
                var found = (object[])Answer(host, "schema/find-texts", "[\"Company\",2]");
                // The ContainsKey check comes first because a usage may have no field id, and the
                // cast would fail without it.
                Assert.Contains(((object[])Value(found[0], "usages")).Cast<Dictionary<string, object>>(), usage => (string)usage["infoAreaId"] == "FI" && usage.ContainsKey("fieldId") && (int)usage["fieldId"] == 2);
                // An unknown info area is reported by the error's type, not as an empty schema
                // list.
                Assert.Equal("UnknownInfoAreaException", Value(host.Post("schema/get-info-area-schemas", "[[\"ZZ\"]]"), "error", "type"));
            }
        }

        [Fact]
        public void CoreConfigurationValuesComeFromTheCoreEntries()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Assert.Equal(true, Answer(host, "settings/get-core-configuration-boolean-value", "[\"Catalogs\",\"AutomaticallyCreateExternalKey\"]"));
                // An option missing from the core entries answers false rather than an error.
                Assert.Equal(false, Answer(host, "settings/get-core-configuration-boolean-value", "[\"Catalogs\",\"NoSuchOption\"]"));
            }
        }

        [Fact]
        public void TheSessionsLanguageIsChangedAndReported()
        {
            using (var host = new WebHost())
            {
                host.Login();
                const string languages = "[{\"includeLanguages\":true}]";
                // The call answers with the language number that was set, and get-session-settings
                // then reports that language's code; switching back shows the change holds only
                // until the next one.
                Assert.Equal(1, host.Post("application/set-current-language", "[{\"code\":\"German\",\"no\":1}]")["no"]);
                Assert.Equal("German", Value(host.Post("application/get-session-settings", languages), "currentLanguage", "code"));
                Assert.Equal(2, host.Post("application/set-current-language", "[{\"code\":\"English\",\"no\":2}]")["no"]);
                Assert.Equal("English", Value(host.Post("application/get-session-settings", languages), "currentLanguage", "code"));
            }
        }

        [Fact]
        public void MenusAndCatalogsAreRead()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Only the direct children of the root item are compared, by name and in order.
                var menu = (object[])Value(host.Post("menus/get-menu", "[\"ID_NET\",null]"), "menu", "rootItem", "children");
                Assert.Equal(new[] { "ID_NET_COMPANIES", "ID_NET_PERSONS" }, menu.Select(item => (string)Value(item, "name")));

                var countries = (object[])Value(host.Post("catalog/get-catalogs", "[[{\"infoAreaId\":\"FI\",\"fieldId\":5}]]"), "catalogs", 0, "values");
                // Each catalog value is an array whose element 1 is its text.
                Assert.Equal(new[] { "Austria", "Germany", "Switzerland" }, countries.Select(value => (string)((object[])value)[1]));
                // Field 2 of FI has no catalog, so the answer is an error naming the catalog it
                // tried to read.
                Assert.Equal("Failed to get catalog K-1.", Error(host.Post("catalog/get-catalogs", "[[{\"infoAreaId\":\"FI\",\"fieldId\":2}]]")));
            }
        }

        [Fact]
        public void AHelpTopicsRelativeUrlIsPassedThrough()
        {
            using (var host = new WebHost())
            {
                LoginWithReporting(host);
                // Registering this test assembly with the service factory makes the Export
                // attribute on RelativeHelpProvider count. The expected url is the provider's
                // relative one, unchanged.
                Application.Current.Get<IServiceFactory>().Register(typeof(RelativeHelpProvider).Assembly, true);
                Assert.Equal("English/index.htm", Value(Answer(host, "help/get-help", "[\"help://relative/start\"]"), 0, "url"));
            }
        }

        /// <summary>A help provider whose topic links relative to the help folder.</summary>
        [Export(Name = "HelpProvider/Relative", Scope = "$transient")]
        public sealed class RelativeHelpProvider : IHelpProvider
        {
            /// <summary>
            /// Ignores the uri and the options and always returns one topic whose Url is relative.
            /// </summary>
            public ICollection<HelpTopic> GetHelp(IServiceLocator services, System.Uri uri, GetHelpOptions options) =>
                new List<HelpTopic> { new HelpTopic { Name = "index.htm", Url = "English/index.htm" } };
        }
    }
}
