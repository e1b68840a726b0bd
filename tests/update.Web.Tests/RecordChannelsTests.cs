/*
 * Drives the web application's record channels end to end against the sample data. Each test
 * creates and disposes its own WebHost, logs in, posts JSON to a channel route and reads the
 * parsed answer through Value, Texts or Error. A route takes either a positional argument array or
 * a request object that is typed by __type. Several tests chain calls, reading back an id the
 * server assigned, such as a record id, catalog code, text key or format uid, and using it in the
 * next request. The polled-job tests register the JobsChannel assembly on the service factory
 * before polling.
 */
using System.Collections.Generic;
using System.Linq;
using update.Lib.Extensions;
using update.Web.Base.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The web application's record channels on the sample configuration and data, after a login as SU/crm: table
    /// captions (FI "%1, %2" of company and city, "%1" when the city is empty; KP "%1 %2" of first and last name), the
    /// company tree view, favorites (rep 1 marks Nordwind Logistics), catalogs and their images (Austria has one), the
    /// languages (German 1, English 2), texts, default values, formats, variables and the rest of the session jobs.
    /// </summary>
    public class RecordChannelsTests
    {
        /// <summary>
        /// Uid JSON of the first FI record. It is spliced as raw text into argument arrays and
        /// request objects, so its quoting must stay valid JSON.
        /// </summary>
        private const string AcmeTrading = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";

        /// <summary>
        /// Turns a parsed JSON array of caption objects into their text fields in answer order, so
        /// one assertion checks both the content and the order.
        /// </summary>
        private static IEnumerable<string> Texts(object items) => ((object[])items).Select(item => (string)Value(item, "text"));

        [Fact]
        public void TableCaptionsAreFormattedFromTheRecordsFields()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // read-for-uid takes the positional array [uid, captionName]. The KP caption joins
                // first and last name with a space.
                Assert.Equal("Anna Berger", Value(host.Post("table-captions/read-for-uid", "[" + Berger + ",\"KP\"]"), "tableCaption", "text"));
                // Bare record ids are enough here because the second argument names the FI caption
                // and so the info area. The captions come back in the order of the ids.
                var many = host.Post("table-captions/read-many-from-one-info-area", "[[\"x0000000100000001\",\"x0000000100000002\"],\"FI\"]");
                Assert.Equal(new[] { "Acme Trading, Vienna", "Nordwind Logistics, Hamburg" }, Texts(Value(many, "tableCaptions", "items")));

                // The persons of a company by the link name, and records of several kinds at once.
                var persons = host.Post("table-captions/read", "{\"__type\":\"ReadTableCaptionsLinkName\",\"linkUid\":" + AcmeTrading + ",\"tableCaptionName\":\"KP\",\"linkName\":\"$Link[FI]\"}");
                // The link name $Link[FI] reads the KP records linked to the AcmeTrading company.
                // Exactly one caption is expected.
                Assert.Equal(new[] { "Anna Berger" }, Texts(Value(persons, "tableCaptions", "items")));
                // Each record carries its own uid, so one request mixes FI and KP. Each caption is
                // formatted by its own info area, and the answer keeps the request order.
                var records = host.Post("table-captions/read", "{\"__type\":\"ReadTableCaptionsRecords\",\"records\":[{\"uid\":" + Nordwind + "},{\"uid\":" + Berger + "}]}");
                Assert.Equal(new[] { "Nordwind Logistics, Hamburg", "Anna Berger" }, Texts(Value(records, "tableCaptions", "items")));

                // A company without a city is captioned by the special format of an empty field 2.
                var created = host.Post("crud/create", "{\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"Company\",\"value\":\"Lone Ltd\"}]}");
                // The created record's id is only known from the create answer, so the uid JSON is
                // rebuilt from the returned recordId.
                var uid = "{\"infoAreaId\":\"FI\",\"recordId\":\"" + Value(created, "businessObject", "uid", "recordId") + "\"}";
                // With a null caption name the FI caption of the uid is used. Field 2 is empty
                // here, so the "%1" format applies and no trailing ", " appears after the company
                // name.
                Assert.Equal("Lone Ltd", Value(host.Post("table-captions/read-for-uid", "[" + uid + ",null]"), "tableCaption", "text"));
            }
        }

        [Fact]
        public void TableCaptionsOfFavoritesFiltersAndQueriesAreReadInOneBatch()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // read-batch flattens the results of all listed requests into one items list, in
                // request order. The FI favorites give Nordwind. The filter M_ALL_COMPANIES gives
                // both companies. The query Companies, capped at maxRows 1, gives one more row.
                // That makes four captions.
                var batch = host.Post("table-captions/read-batch", "[{\"items\":[{\"__type\":\"ReadTableCaptionsFavorites\",\"infoAreaId\":\"FI\"}," +
                    "{\"__type\":\"ReadTableCaptionsFilter\",\"filterName\":\"M_ALL_COMPANIES\"},{\"__type\":\"ReadTableCaptionsQuery\",\"queryName\":\"Companies\",\"maxRows\":1}]}]");
                Assert.Equal(new[] { "Nordwind Logistics, Hamburg", "Acme Trading, Vienna", "Nordwind Logistics, Hamburg", "Acme Trading, Vienna" }, Texts(batch["items"]));
                // moreRowsExist is true because the query stopped at its single row while more
                // companies match.
                Assert.Equal(true, batch["moreRowsExist"]);
            }
        }

        [Fact]
        public void UnknownTableCaptionAndInvalidUidAreRefused()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The expected strings are whole error messages, so their wording is part of what
                // is checked. An unknown caption name fails while the caption builder is being
                // created.
                Assert.Equal("Failed to create table caption builder! The table caption(s) NoSuchCaption does not exist.",
                    Error(host.Post("table-captions/read-many-from-one-info-area", "[[\"x0000000100000001\"],\"NoSuchCaption\"]")));
                // A uid that lacks recordId is refused as invalid and not read.
                Assert.Equal("Failed to read table caption! Invalid record uid.", Error(host.Post("table-captions/read-for-uid", "[{\"infoAreaId\":\"FI\"},null]")));
                // A ReadTableCaptionsLinkName without tableCaptionName is refused.
                Assert.Equal("Failed to read table captions! The request names no table caption.",
                    Error(host.Post("table-captions/read", "{\"__type\":\"ReadTableCaptionsLinkName\",\"linkUid\":" + AcmeTrading + ",\"linkName\":\"$Link[FI]\"}")));
            }
        }

        [Fact]
        public void TreeViewOfACompanyAndItsPathToRoot()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // walkUpToRootRecord asks for the captions from the record up to its root. The
                // company is expected to be the only entry.
                var tree = host.Post("tree/get", "{\"uid\":" + AcmeTrading + ",\"treeViewName\":\"FI\",\"walkUpToRootRecord\":true}");
                Assert.Equal("Company and its persons", Value(tree, "treeView", "treeViewConfiguration", "description"));
                // Index 1 of nodes is the second node of the FI tree configuration, which is the
                // KP level.
                Assert.Equal("KP", Value(tree, "treeView", "treeViewConfiguration", "nodes", 1, "infoAreaId"));
                Assert.Equal(new[] { "Acme Trading, Vienna" }, Texts(Value(tree, "treeView", "pathToRoot")));
                // get-path-to-root takes [uid, treeViewName, third argument]. For the Berger uid
                // under KP, the items hold a single caption.
                Assert.Equal(new[] { "Anna Berger" }, Texts(Value(host.Post("tree/get-path-to-root", "[" + Berger + ",\"KP\",null]"), "pathToRoot", "items")));

                // The first node configuration whose filter finds the record is answered.
                Assert.Equal("7", host.Post("tree/get-node-config-for-uid", "{\"uid\":" + AcmeTrading + ",\"configs\":[{\"configId\":7,\"filterName\":\"M_ALL_COMPANIES\"}]}")["configId"]);
                // A uid without recordId fails argument validation. The message includes the
                // newline and the "Parameter name" suffix of an ArgumentException message.
                Assert.Equal("The uid must be valid.\nParameter name: uid", Error(host.Post("tree/get-path-to-root", "[{\"infoAreaId\":\"FI\"},null,null]")));
            }
        }

        [Fact]
        public void TreeViewWithTheTreeHoldsTheCompanysPersons()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // includeTree adds the built tree to the answer. Its root label is the company's
                // caption.
                var tree = host.Post("tree/get", "{\"uid\":" + AcmeTrading + ",\"treeViewName\":\"FI\",\"includeTree\":true}");
                Assert.Equal("Acme Trading, Vienna", Value(tree, "treeView", "tree", "label"));
                // The person's label sits two levels below the root, so the index path goes
                // through children twice.
                Assert.Equal("Anna Berger", Value(tree, "treeView", "tree", "children", 0, "children", 0, "label"));
            }
        }

        [Fact]
        public void FavoritesAreAddedReadAndRemoved()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // AcmeTrading starts outside the favorites. In the sample data only Nordwind is
                // marked, by rep 1.
                Assert.Equal(false, Value(host.Post("favorites/is-favorite", "[" + AcmeTrading + "]"), "isFavorite"));
                // add answers the new favorite, carrying the uid of the record that was marked.
                Assert.Equal("x0000000100000001", Value(host.Post("favorites/add", "[" + AcmeTrading + "]"), "favorite", "uid", "recordId"));
                Assert.Equal(true, Value(host.Post("favorites/is-favorite", "[" + AcmeTrading + "]"), "isFavorite"));

                // The last written first: Acme Trading just now, Nordwind Logistics before.
                var favorites = (object[])host.Post("favorites/read", "[[\"FI\",\"KP\"]]")["favorites"];
                // favorites/read takes a list of info areas. The newest write comes first, so the
                // record just added precedes Nordwind.
                Assert.Equal(new[] { "x0000000100000001", "x0000000100000002" }, favorites.Select(f => (string)Value(f, "uid", "recordId")));
                var list = host.Post("favorites/get", "{\"infoAreaId\":\"FI\",\"maxRows\":10}");
                // favorites/get answers a list whose rows now hold both favorites, well under
                // maxRows 10.
                Assert.Equal(2, ((object[])Value(list, "list", "rows")).Length);

                // remove reports whether a favorite was removed. The second call finds none and
                // answers false instead of failing.
                Assert.Equal(true, host.Post("favorites/remove", "[" + AcmeTrading + "]")["removed"]);
                Assert.Equal(false, host.Post("favorites/remove", "[" + AcmeTrading + "]")["removed"]);
                Assert.Equal(false, Value(host.Post("favorites/is-favorite", "[" + AcmeTrading + "]"), "isFavorite"));
                // A request without infoAreaId is answered with an error.
                Assert.Equal("The info area id must not be null or empty.", Error(host.Post("favorites/get", "{\"maxRows\":10}")));
            }
        }

        [Fact]
        public void RecordIdAndUploadedListsHoldTheGivenRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // fieldIds 2 and 8 select the company name and city, and only the given record ids
                // are listed.
                var list = host.Post("record-id-list/get", "{\"infoAreaId\":\"FI\",\"fieldIds\":[2,8],\"recordIds\":[\"x0000000100000002\"]}");
                // Each row is an array whose element 1 holds the field values in fieldIds order.
                Assert.Equal(new object[] { "Nordwind Logistics", "Hamburg" }, Value(list, "list", "rows", 0, 1));
                Assert.Equal(1, Value(list, "list", "numberOfRows"));

                // uploaded-list/get builds the list from a result set that the request supplies,
                // with columns and rows holding uids and values. The row value "Acme" is taken as
                // given, not read from the stored record.
                var uploaded = host.Post("uploaded-list/get", "{\"infoAreaId\":\"FI\",\"resultSet\":{\"recordsPerRow\":[{\"alias\":\"FI\",\"infoAreaId\":\"FI\"}]," +
                    "\"columns\":[{\"alias\":\"FI\",\"infoAreaId\":\"FI\",\"fieldId\":2,\"label\":\"Company\",\"visible\":true}],\"rows\":[{\"uids\":[" + AcmeTrading + "],\"values\":[\"Acme\"]}]}}");
                Assert.Equal("Company", Value(uploaded, "list", "columns", 0, "label"));
                Assert.Equal(new object[] { "Acme" }, Value(uploaded, "list", "rows", 0, 1));
            }
        }

        [Fact]
        public void CatalogValuesAreFoundMaintainedAndGetImages()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The trailing * turns "Ger" into a prefix search in catalog 1.
                var found = host.Post("catalog/find-values", "{\"catalogNo\":1,\"text\":\"Ger*\"}");
                Assert.Equal("Germany", Value(found, "catalogEntries", 0, "languages", 0, "text"));

                // The new value's catalogCode is assigned by the server, so it is found afterwards
                // through the external key FR.
                host.Post("catalog/add-maintenance-value", "{\"catalogNo\":1,\"languages\":[{\"catalogLanguage\":2,\"text\":\"France\",\"externalKey\":\"FR\"}]}");
                // This entry's catalogCode addresses the update below.
                var france = Value(host.Post("catalog/find-values", "{\"catalogNo\":1,\"externalKey\":\"FR\"}"), "catalogEntries", 0);
                Assert.Equal("France", Value(france, "languages", 0, "text"));
                // An update that gives only the sort number keeps the value's text.
                host.Post("catalog/update-maintenance-value", "{\"catalogNo\":1,\"languages\":[{\"catalogLanguage\":2,\"catalogCode\":" + Value(france, "catalogCode") + ",\"sortNumber\":4}]}");
                // Reading by external key again shows the text left unchanged by the update.
                Assert.Equal("France", Value(host.Post("catalog/find-values", "{\"catalogNo\":1,\"externalKey\":\"FR\"}"), "catalogEntries", 0, "languages", 0, "text"));

                // Austria (code 1) has a 1 x 1 PNG in English; Germany gets the same document and loses it again.
                var image = host.Post("catalog/get-catalog-linked-image", "{\"catalogNumber\":1,\"catalogCode\":1,\"catalogLanguageNumber\":2}");
                // Name, width and height are gathered into one array so one assertion compares all
                // three.
                Assert.Equal(new object[] { "austria.png", 1, 1 }, new[] { Value(image, "imageData", "name"), Value(image, "imageData", "width"), Value(image, "imageData", "height") });
                // Links the D1 record x0000000100000001, the same document that Austria's image
                // comes from, to catalog code 2 in language 2.
                host.Post("catalog/link-image-to-catalog-value", "{\"catalogNumber\":1,\"catalogCode\":2,\"catalogLanguageNumber\":2,\"imageUid\":{\"infoAreaId\":\"D1\",\"recordId\":\"x0000000100000001\"}}");
                Assert.Equal("png", Value(host.Post("catalog/get-catalog-linked-image", "{\"catalogNumber\":1,\"catalogCode\":2,\"catalogLanguageNumber\":2}"), "imageData", "format"));
                host.Post("catalog/remove-catalog-value-image-link", "{\"catalogNumber\":1,\"catalogCode\":2,\"catalogLanguageNumber\":2}");
                // After the link is removed, imageData is present in the answer but null.
                Assert.Null(host.Post("catalog/get-catalog-linked-image", "{\"catalogNumber\":1,\"catalogCode\":2,\"catalogLanguageNumber\":2}")["imageData"]);
                // A D1 record id that is not in the data is refused with a "does not exist"
                // message.
                Assert.Contains("does not exist", Error(host.Post("catalog/link-image-to-catalog-value",
                    "{\"catalogNumber\":1,\"catalogCode\":2,\"catalogLanguageNumber\":2,\"imageUid\":{\"infoAreaId\":\"D1\",\"recordId\":\"x0000000100000009\"}}")));
            }
        }

        [Fact]
        public void LanguagesComeFromTheLanguageTableAndTheLoginLanguages()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // languages is keyed by language number written as a string, so the lookups use
                // "1" and "2".
                var languages = host.Post("application/get-languages", "{}");
                Assert.Equal("German", Value(languages, "languages", "1", "text"));
                // Language 2 is the catalog base language, which get-catalog-base-language answers
                // as English.
                Assert.Equal(true, Value(languages, "languages", "2", "isCatalogBaseLanguage"));
                Assert.Equal("English", Value(host.Post("catalog/get-catalog-base-language", "{}"), "language", "text"));
                Assert.Equal("German", Value(host.Post("catalog/get-catalog-language", "{\"languageNo\":1}"), "language", "text"));

                var login = host.Post("application/get-login-settings", "{}");
                // The login languages come from the login settings, English then Deutsch, which is
                // separate from the language table's names.
                Assert.Equal(new[] { "English", "Deutsch" }, ((object[])login["languages"]).Select(l => (string)Value(l, "name")));
                Assert.Contains("Belnevo Software GmbH", (string)login["copyrightInfo"]);
            }
        }

        [Fact]
        public void TextsOfAKeyAreReadAndSaved()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The texts of FI field 2 come one per language, English before German.
                var company = host.Post("localizer/get-texts-for-field", "[{\"infoAreaId\":\"FI\",\"fieldId\":2}]");
                Assert.Equal(new[] { "Company", "Firma" }, ((object[])company["texts"]).Select(t => (string)Value(t, "text")));

                // The first text of a new key gives the key to the others.
                var saved = host.Post("localizer/save-texts", "{\"texts\":[{\"languageNo\":2,\"text\":\"Head office\"},{\"languageNo\":1,\"text\":\"Zentrale\"}]}");
                // The saved texts answer their shared key as a dictionary with statNo and seqNo.
                var key = (Dictionary<string, object>)saved["key"];
                // get-texts takes the key as two positional numbers and answers the texts in the
                // order they were saved.
                var read = host.Post("localizer/get-texts", "[" + key["statNo"] + "," + key["seqNo"] + "]");
                Assert.Equal(new[] { "Head office", "Zentrale" }, ((object[])read["texts"]).Select(t => (string)Value(t, "text")));
            }
        }

        [Fact]
        public void DefaultValuesAreSavedAppliedAndReset()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // default-values/update takes [uid, format]. The FT uid has no recordId, and the
                // answer carries the record id of the stored format, which the next line turns
                // back into a uid.
                var format = host.Post("default-values/update", "[{\"infoAreaId\":\"FT\"},{\"name\":\"Vienna companies\",\"infoAreaId\":\"FI\",\"values\":[{\"field\":\"City\",\"value\":\"Vienna\"}]}]");
                var formatUid = "{\"infoAreaId\":\"FT\",\"recordId\":\"" + Value(format, "uid", "recordId") + "\"}";
                // read takes [formatName, scope]. The Private scope finds the format just saved,
                // with City set to Vienna.
                Assert.Equal("Vienna", Value(host.Post("default-values/read", "[\"Vienna companies\",\"Private\"]"), "defaultValues", 0, "value"));

                // apply and reset go through Send, which returns the raw response text. That text
                // is not checked.
                host.Send("POST", "/api/default-values/apply", "application/json", "[" + formatUid + ",\"FI\"]");
                // After apply, FI's first default value is field 8, the city field that fieldIds 8
                // also selected in the record id list.
                Assert.Equal(8, Value(host.Post("default-values/read-values", "[\"FI\"]"), "defaultValues", 0, "fieldId"));
                host.Send("POST", "/api/default-values/reset", "application/json", "[\"FI\"]");
                // reset leaves FI with an empty list of default values.
                Assert.Empty((object[])host.Post("default-values/read-values", "[\"FI\"]")["defaultValues"]);
                // A null format name is refused, and the message names the parameter formatName.
                Assert.Equal("Value cannot be null.\nParameter name: formatName", Error(host.Post("default-values/read", "[null,\"Private\"]")));
            }
        }

        [Fact]
        public void FormatsAreWrittenFoundAndDeleted()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // write-xml takes [xml, second argument]. Type 32 and Private true make the XML a
                // private format named "My companies".
                host.Post("formats/write-xml", "[\"<FormatDefinition type=\\\"32\\\" name=\\\"Query\\\"><FormatHeader type=\\\"32\\\"><Name>My companies</Name><Private>true</Private></FormatHeader><Query /></FormatDefinition>\",null]");
                // find with both scopes includes the private format just written.
                var found = host.Post("formats/find", "{\"formatType\":32,\"includePublicFormats\":true,\"includePrivateFormats\":true}");
                Assert.Equal("My companies", Value(found, "formats", 0, "name"));
                // format-exists answers a bare JSON boolean, so Send's raw text is compared with
                // "true". The User scope finds the private format.
                Assert.Equal("true", host.Send("POST", "/api/formats/format-exists", "application/json", "[32,\"My companies\",\"User\"]"));
                host.Post("formats/delete", "[32,\"My companies\",\"User\"]");
                Assert.Equal("false", host.Send("POST", "/api/formats/format-exists", "application/json", "[32,\"My companies\",\"User\"]"));
            }
        }

        [Fact]
        public void SessionJobsAnswerFromTheConfigurationAndTheCore()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Three variable names are asked for, and the last one is unknown.
                var variables = (object[])Answer(host, "variables/get-variable-values", "[[\"DefaultCountry\",\"MaxDiscount\",\"Nope\"]]");
                // The unknown variable gives a null entry at its position rather than an error, so
                // the answer stays aligned with the request. MaxDiscount comes back as the string
                // "12.5".
                Assert.Equal(new object[] { "Austria", "12.5", null }, variables.Select(v => v == null ? null : Value(v, "value")));
                Assert.Equal("ID_NET_COMPANIES", Value(host.Post("menus/get-default-action", "[" + AcmeTrading + ",\"Default\"]"), "actionItem", "name"));
                Assert.Equal(new[] { "FI", "KP" }, ((object[])Value(host.Post("menus/get-quick-search", "{}"), "quickSearch", "items")).Select(i => (string)Value(i, "infoAreaId")));

                // The CAT data source with parameters "FI;5" lists catalog values. data holds one
                // array per requested source, and index 0 is the only one here.
                var items = (object[])host.Post("data-source/get-items", "[[{\"source\":\"CAT\",\"parameters\":\"FI;5\"}]]")["data"];
                // The texts are sorted before comparing, so the server's order is not part of the
                // check.
                Assert.Equal(new[] { "Austria", "Germany", "Switzerland" }, ((object[])items[0]).Select(i => (string)Value(i, "text")).OrderBy(t => t));

                // settings/save takes a dictionary from settings path to value.
                host.Send("POST", "/api/settings/save", "application/json", "[{\"Web.Client/Grid\":\"10\"}]");
                // settings/load answers the stored value as a JSON string, which is why the
                // expected text is quoted.
                Assert.Equal("\"10\"", host.Send("POST", "/api/settings/load", "application/json", "[\"Web.Client/Grid\"]"));
                // An empty settings path is refused with a message that names the parameter path.
                Assert.Equal("Failed to access settings! The settings path must not be null or empty.\nParameter name: path", Error(host.Post("settings/load", "[\"\"]")));
            }
        }

        [Fact]
        public void PolledJobsAnswerTheRepsNewTodoAndMessage()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Registers the channels found in the JobsChannel assembly on the running
                // application's service factory so that jobs/poll can be answered.
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterChannels(typeof(update.Server.Web.Channels.JobsChannel).Assembly);
                // This crud/create form is positional: [infoAreaId, field list, null]. It writes a
                // TD record for rep 1 with state #0.
                host.Post("crud/create", "[\"TD\", [{\"Field\":\"RepID\",\"Value\":\"1\"},{\"Field\":\"State\",\"Value\":\"#0\"},{\"Field\":\"StrategyParameter\",\"Value\":\"Visit Acme Trading\"}], null]");
                host.Post("crud/create", "[\"MD\", [{\"Field\":\"RepGrpID\",\"Value\":\"1\"},{\"Field\":\"MessageType\",\"Value\":\"Information\"},{\"Field\":\"Message\",\"Value\":\"Call back Acme Trading\"}], null]");
                // The LastPoll time lies before the records just created. QueryResults is asked
                // for as well, but there is no background query for it to report.
                var jobs = (Dictionary<string, object>)host.Post("jobs/poll", "[{\"JobNames\":\"Todos,Messages,QueryResults\",\"LastPoll\":\"2026-01-01T00:00:00\"}]")["jobs"];
                Assert.Equal(new[] { "Visit Acme Trading", "Call back Acme Trading" }, new[] { Value(jobs, "Todos", "todoText"), Value(jobs, "Messages", "messageText") });
                // A job with nothing to report is left out of the answer instead of appearing
                // empty.
                Assert.False(jobs.ContainsKey("QueryResults"));
            }
        }

        [Fact]
        public void PolledRemindersAndTasksAndAnUnknownUserAnswerTheSampleTexts()
        {
            using (var host = new WebHost())
            {
                host.Login();
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterChannels(typeof(update.Server.Web.Channels.JobsChannel).Assembly);
                host.Post("crud/create", "[\"ER\", [{\"Field\":\"RepGrpID\",\"Value\":\"1\"},{\"Field\":\"DueDate\",\"Value\":\"20260101\"},{\"Field\":\"Subject\",\"Value\":\"Call Nordwind back\"}], null]");
                host.Post("crud/create", "[\"A1\", [{\"Field\":\"RepID\",\"Value\":\"1\"},{\"Field\":\"Subject\",\"Value\":\"Prepare the offer\"}], null]");
                // Reminders and tasks answer a fixed message text, not the subject of the record
                // that was written.
                var jobs = host.Post("jobs/poll", "[{\"JobNames\":\"Reminders,Tasks\",\"LastPoll\":\"2026-01-01T00:00:00\"}]")["jobs"];
                Assert.Equal(new[] { "You have reminders that are due.", "You have new tasks." }, new[] { Value(jobs, "Reminders", "newRecordsMessage"), Value(jobs, "Tasks", "newRecordsMessage") });
                // An unknown user name is refused with a message quoting the name.
                Assert.Equal("'Nobody' is not a known user.", Error(host.Post("administration/get-system-info", "[{\"UserName\":\"Nobody\"}]")));
            }
        }

        [Fact]
        public void PolledJobsAnswerATaskAndAMessageMadeInTheMinuteOfTheLastPollOnce()
        {
            using (var host = new WebHost())
            {
                host.Login();
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterChannels(typeof(update.Server.Web.Channels.JobsChannel).Assembly);
                // The first poll has no LastPoll. The test relies on it setting the time that the
                // next poll, also without LastPoll, compares against.
                host.Post("jobs/poll", "[{\"JobNames\":\"Tasks,Messages\"}]");
                host.Post("crud/create", "[\"A1\", [{\"Field\":\"RepID\",\"Value\":\"1\"},{\"Field\":\"Subject\",\"Value\":\"Prepare the offer\"}], null]");
                host.Post("crud/create", "[\"MD\", [{\"Field\":\"RepGrpID\",\"Value\":\"1\"},{\"Field\":\"MessageType\",\"Value\":\"Information\"},{\"Field\":\"Message\",\"Value\":\"Call back Acme Trading\"}], null]");
                // The records created in the same minute as the first poll are still reported.
                var jobs = host.Post("jobs/poll", "[{\"JobNames\":\"Tasks,Messages\"}]")["jobs"];
                Assert.Equal(new[] { "Prepare the offer", "Call back Acme Trading" }, new[] { Value(jobs, "Tasks", "tasksSubject"), Value(jobs, "Messages", "messageText") });
                // A third poll answers an empty jobs dictionary, because each new record is
                // reported only once.
                Assert.Empty((Dictionary<string, object>)host.Post("jobs/poll", "[{\"JobNames\":\"Tasks,Messages\"}]")["jobs"]);
            }
        }

        [Fact]
        public void PolledQueryResultsAnswerTheSnapshotOfTheServersBackgroundQuery()
        {
            using (var host = new WebHost())
            {
                host.Login();
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterChannels(typeof(update.Server.Web.Channels.JobsChannel).Assembly);
                var todo = host.Post("query/execute-in-background", "[\"select (Company, City) from (FI)\", {\"ResultSetName\":\"All companies\",\"MaxRows\":10}]")["todoRecordId"];
                host.JoinServer();
                host.RunTodo(todo);
                var jobs = (Dictionary<string, object>)host.Post("jobs/poll", "[{\"JobNames\":\"QueryResults\",\"LastPoll\":\"2026-01-01T00:00:00\"}]")["jobs"];
                // The result set name given to the query becomes the tableCaption of the polled
                // item.
                Assert.Equal("All companies", Value(jobs, "QueryResults", "items", 0, "tableCaption"));
            }
        }
    }
}
