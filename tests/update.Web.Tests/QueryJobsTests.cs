/*
 * Tests the list, search and query channels end to end on the sample data. Each test starts its
 * own WebHost, logs in, posts JSON to a channel route and reads the deserialized answer as nested
 * dictionaries and arrays. Result takes a named section out of an answer and fails the test if it
 * is missing. Error reads that section's message. Column turns a field id into a column position
 * and reads that position from every row, so assertions hold however the columns are ordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace update.Web.Tests
{
    /// <summary>
    /// The List, Search and Query channels on the sample configuration and data: companies (FI) Acme Trading (Vienna,
    /// Austria) and Nordwind Logistics (Hamburg, Germany), and the saved query "Companies" (their company, city and
    /// country).
    /// </summary>
    public class QueryJobsTests
    {
        /// <summary>
        /// Field id of the company name in FI; Column looks columns up by this id, never by
        /// position.
        /// </summary>
        private const int Company = 2;

        [Fact]
        public void ListOfCompanies()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A limit of 10 rows is above the two sample companies, so both come back,
                // unsorted, in stored order.
                var list = Result(host.Post("list/get", "{\"infoAreaId\":\"FI\",\"maxRows\":10}"), "list");
                Assert.Equal(new[] { "Acme Trading", "Nordwind Logistics" }, Column(list, Company));
            }
        }

        [Fact]
        public void ASortFieldNamedByTheListsInfoAreaSortsTheRoot()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The sort field's alias is the list's own info area, so sorting field 2
                // descending reverses the default order.
                var list = Result(host.Post("list/get", "{\"infoAreaId\":\"FI\",\"maxRows\":10,\"sortFields\":[{\"alias\":\"FI\",\"fieldId\":2,\"sortOrder\":\"Descending\"}]}"), "list");
                Assert.Equal(new[] { "Nordwind Logistics", "Acme Trading" }, Column(list, Company));
            }
        }

        [Fact]
        public void SearchOfCompanies()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var view = Result(host.Post("search/get-search-and-list", "{\"infoAreaId\":\"FI\"}"), "searchAndList");
                Assert.Equal("FI", view["infoAreaId"]);

                // The Append wildcard lets "Nord" match as a prefix, so only Nordwind Logistics is
                // left.
                var byField = Result(host.Post("list/get", "{\"infoAreaId\":\"FI\",\"maxRows\":10,\"filters\":[{\"fieldId\":2,\"value\":\"Nord\",\"wildcard\":\"Append\"}]}"), "list");
                Assert.Equal(new[] { "Nordwind Logistics" }, Column(byField, Company));
                // The filter is given as a whole query statement rather than field filters, and
                // its City='Vienna' condition leaves only Acme Trading.
                var byStatement = Result(host.Post("list/get", "{\"infoAreaId\":\"FI\",\"maxRows\":10,\"filterStatement\":\"select (Company) from (FI) where (City='Vienna')\"}"), "list");
                Assert.Equal(new[] { "Acme Trading" }, Column(byStatement, Company));
            }
        }

        [Fact]
        public void SearchDefaultIsTakenFromTheLinkedRecord()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each pair of defaultFieldValues takes a KP field's default from a field of the
                // linked company 1-2 (Nordwind Logistics, Hamburg). The defaults come back in the
                // order of the pairs.
                var view = Result(host.Post("search/get-search-and-list", "{\"infoAreaId\":\"KP\",\"defaultFieldValues\":\"22=FI.8;23=fi.7\"," +
                    "\"link\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\",\"linkId\":-1}}"), "searchAndList");
                Assert.Equal("Hamburg", WebHost.Value(view, "defaults", 0, "value"));
                // The info area of a source is read in any case, as the link's is compared.
                Assert.Equal("20095", WebHost.Value(view, "defaults", 1, "value"));
            }
        }

        [Fact]
        public void SavedQueryRuns()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var result = Result(host.Post("query/execute-by-name", "{\"queryName\":\"Companies\",\"options\":{\"maxRows\":10}}"), "queryResult");
                Assert.Equal(new[] { "Acme Trading", "Nordwind Logistics" }, Column(result, Company));
                // Field 5 of the saved query is the country, in the same row order as the
                // companies.
                Assert.Equal(new[] { "Austria", "Germany" }, Column(result, 5));
            }
        }

        [Fact]
        public void ACatalogTextMissingFromTheSessionLanguageIsNotTransformed()
        {
            // To-do 1-2 holds type code 3, which catalog 52 lacks, so its text is "3".
            using (var host = new WebHost(data => data.Descendants("record").Single(r => (string)r.Attribute("area") == "TD" && (string)r.Attribute("id") == "1-2")
                .Elements("value").Single(v => (string)v.Attribute("field") == "4").Value = "3"))
            {
                host.Login();
                // With a specific language, catalog texts come back in customData as a JSON text
                // keyed by record id, then field id.
                var result = Result(host.Post("query/execute", "[\"select (Type) from (TD)\",{\"maxRows\":5,\"LanguageTransformation\":{\"UseSpecificLanguage\":true,\"Language\":\"English\"}}]"), "queryResult");
                var transformed = (string)((Dictionary<string, object>)result["customData"])["languageTransformation"];
                // To-do 1-1 keeps a code that catalog 52 has in English, so its field 4 is
                // transformed.
                Assert.Contains("\"x0000000100000001\":{\"4\":\"Calculation\"}", transformed);
                // Record 1-2 has no entry at all, not even one holding the raw code.
                Assert.DoesNotContain("x0000000100000002", transformed);
            }
        }

        [Fact]
        public void AQueryWithAFilterRunsWithoutOptions()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The options element is null, and the answer still holds a queryResult section
                // whose rows array is empty.
                var result = Result(host.Post("query/execute-with-filter", "[\"select (Company, City) from (FI)\",\"City='Vienna'\",null]"), "queryResult");
                Assert.Empty((object[])result["rows"]);
            }
        }

        [Fact]
        public void SavedQueriesAreListed()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var queries = Result(host.Post("query/get-query-list", "{\"includePrivate\":true,\"includePublic\":true}"), "queries");
                // Each row is an array whose first element is the query's name.
                Assert.Contains(((object[])queries["rows"]).Cast<object[]>(), row => (string)row[0] == "Companies");
                // Without options, private and public queries are listed.
                var byDefault = Result(host.Post("query/get-query-list", "[null]"), "queries");
                Assert.Contains(((object[])byDefault["rows"]).Cast<object[]>(), row => (string)row[0] == "Companies");
            }
        }

        [Fact]
        public void APrivateQueryIsReadBackPrivateWithItsDescriptionAndCreationTime()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The uri that save returns is compared below with the one the saved query is read
                // back with.
                var uri = (string)host.Post("query/save", "[\"select (Company) from (FI) where (City='Vienna')\",{\"Name\":\"ViennaCompanies\",\"IsPrivate\":true,\"Description\":\"Companies in Vienna\"}]")["uri"];
                var query = Result(host.Post("query/get-query", "[\"ViennaCompanies\",null]"), "query");
                // An empty options object lists private and public queries, so the new private one
                // is found. Its second column is its creation time.
                var listed = ((object[])Result(host.Post("query/get-query-list", "[{}]"), "queries")["rows"]).Cast<object[]>().Single(row => (string)row[0] == "ViennaCompanies");
                // Only the yyyy-MM-dd prefix of both times is compared, in UTC, so the time of day
                // does not matter.
                var today = DateTime.UtcNow.ToString("yyyy-MM-dd");
                Assert.Equal(new object[] { true, "Companies in Vienna", uri, today, today },
                    new[] { query["isPrivate"], query["description"], query["uri"], ((string)query["creationTime"]).Substring(0, 10), ((string)listed[1]).Substring(0, 10) });
            }
        }

        [Fact]
        public void AnUnknownQueryIsNotFound()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Running it answers with no result, and no error.
                Assert.DoesNotContain("queryResult", host.Send("POST", "/api/query/execute-by-name", "application/json", "{\"queryName\":\"No such query\",\"options\":{\"maxRows\":10}}"));
                // StatusCode belongs to the last request, the execute-by-name call above.
                Assert.Equal(200, host.StatusCode);
                Assert.Contains("'No such query' was not found", Error(host.Post("query/delete", "{\"queryName\":\"No such query\"}")));
            }
        }

        [Fact]
        public void ViewsNeedAnInfoAreaOrAUnit()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Without an info area id the list has nothing to read from, and the answer
                // carries an error instead of a list.
                Assert.Contains("No info area id", Error(host.Post("list/get", "{\"maxRows\":10}")));
                // A named view is looked up by its name, and an unknown name gives a not-found
                // error.
                Assert.Contains("'NoSuchList' was not found", Error(host.Post("search/get-search-and-list", "{\"name\":\"NoSuchList\"}")));
            }
        }

        /// <summary>
        /// Building the query of a list stops before its rows are read.
        /// </summary>
        [Fact]
        public void ListQueryIsBuiltWithoutRows()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The filter on field 8 (city) goes into the root's filter, and the company field
                // is among the output fields.
                var query = Result(host.Post("list/build-query", "{\"infoAreaId\":\"FI\",\"maxRows\":10,\"filters\":[{\"fieldId\":8,\"value\":\"Hamburg\"}]}"), "query");
                var statement = (Dictionary<string, object>)query["statement"];
                Assert.Contains(((object[])statement["outputFields"]).Cast<Dictionary<string, object>>(), field => (int)field["fieldId"] == Company);
                Assert.True(((Dictionary<string, object>)statement["root"]).ContainsKey("filter"));
            }
        }

        private static Dictionary<string, object> Result(Dictionary<string, object> answer, string name)
        {
            object result;
            // The whole answer is serialized into the failure message, so a failing test shows
            // what the channel sent back.
            Assert.True(answer.TryGetValue(name, out result), "No '" + name + "' in the answer: " + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(answer));
            // The cast fails if the section is not a JSON object.
            return (Dictionary<string, object>)result;
        }

        private static string Error(Dictionary<string, object> answer)
        {
            return (string)Result(answer, "error")["message"];
        }

        /// <summary>The values of a field's column, a row after the other.</summary>
        private static IEnumerable<string> Column(Dictionary<string, object> result, int fieldId)
        {
            // Each column is a dictionary that carries the fieldId of its output field.
            var columns = ((object[])result["columns"]).Cast<Dictionary<string, object>>().ToList();
            int index = columns.FindIndex(column => (int)column["fieldId"] == fieldId);
            // A missing field fails the test here, before FindIndex's -1 could be used as an
            // index.
            Assert.True(index >= 0, "No column of field " + fieldId);
            // Each row is an array whose element 1 holds its values in column order. For field 2
            // in a row of company and city, index 0 gives the company name.
            return ((object[])result["rows"]).Cast<object[]>().Select(row => (string)((object[])row[1])[index]).ToList();
        }
    }
}
