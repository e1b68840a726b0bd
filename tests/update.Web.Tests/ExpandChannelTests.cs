/*
 * Builds expand views and their side answers (bread-crumb trail, parent links and business object
 * links) through a logged-in WebHost and checks the view's items by alias. A view holds a Root
 * item for the record itself and one item per linked info area, such as FI for a person's company.
 * One test also exports the view as a report through the rpc route, after it registers the
 * reporting services with the running application.
 */
using System.Collections.Generic;
using System.Linq;
using update.Lib.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The expand (detail) view of a record through update.Crm.Application's BuildExpandViewCommand, after a login as SU/crm, on the sample
    /// configuration (Expand FI and KP; the KP details show first and last name and the company's name and city) and data
    /// (Anna Berger, KP 1-1, works at Acme Trading, FI 1-1; Nordwind Logistics, FI 1-2, is in Hamburg, whose revenue is
    /// confidential).
    /// </summary>
    public class ExpandChannelTests
    {
        private const string AcmeTrading = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";

        /// <summary>
        /// Single throws unless exactly one item carries the alias, so a view with a missing or
        /// repeated item fails the test.
        /// </summary>
        private static Dictionary<string, object> Item(Dictionary<string, object> view, string alias) =>
            ((object[])view["items"]).Cast<Dictionary<string, object>>().Single(item => (string)item["alias"] == alias);

        [Fact]
        public void GetBuildsThePersonsViewWithItsCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // IncludeParentLinks adds the root's links, and IncludeFieldControl adds the field
                // control properties to the view.
                var view = host.Post("expand/get", "[{\"Uid\":" + Berger + ",\"IncludeParentLinks\":true,\"IncludeFieldControl\":true}]");
                Assert.Equal("KP", Value(view, "properties", "expandName"));
                Assert.Equal("Anna Berger", Value(view, "properties", "tableCaption", "text"));
                Assert.Equal("Details", Value(view, "properties", "fieldControl", "fieldControlType"));

                var root = Item(view, "Root");
                // The fieldIds and values of Root line up position by position: 4 is the last name
                // and 5 the first name.
                Assert.Equal(new object[] { 4, 5 }, (object[])root["fieldIds"]);
                Assert.Equal(new object[] { "Berger", "Anna" }, (object[])root["values"]);
                // The root's first link is the company, whose caption is built from its name and
                // city.
                Assert.Equal("Acme Trading, Vienna", Value(root, "links", 0, "tableCaption", "text"));

                var company = Item(view, "FI");
                Assert.Equal("x0000000100000001", Value(company, "uid", "recordId"));
                Assert.Equal(new object[] { "Acme Trading", "Vienna" }, (object[])company["values"]);
            }
        }

        [Fact]
        public void TheViewIsExportedAsReportXml()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Registers the services of the assembly that holds ReportingService with the
                // current application's service factory before the export is called.
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().Register(typeof(update.Lib.Services.Reporting.ReportingService).Assembly, true);
                // The rpc body names the channel method in n and passes the options as a named
                // parameter in ps. The report asks for one data source of type Expand.
                var report = host.Send("POST", "/api/rpc", "application/json", "{\"n\":\"ExpandChannel.Export\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"options\",\"v\":{" +
                    "\"uid\":{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"},\"report\":{\"dataSources\":[{\"type\":\"Expand\"}]}}}]}");
                // The answer is checked only as text: it must contain the person's last name and
                // no error member.
                Assert.Contains("Berger", report);
                Assert.DoesNotContain("\"error\"", report);
            }
        }

        [Fact]
        public void BreadCrumbTrailLeadsToThePersonsCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A person's trail leads to its company; a company's trail is empty.
                var trail = host.Post("expand/get-bread-crumb-trail", "[" + Berger + ",null]");
                Assert.Equal("Acme Trading, Vienna", Value(trail, "breadCrumbs", 0, "text"));
                Assert.Empty((object[])host.Post("expand/get-bread-crumb-trail", "[" + AcmeTrading + ",null]")["breadCrumbs"]);
            }
        }

        [Fact]
        public void ParentLinksNameTheLinkedCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The second argument names the info area whose parent links are asked for. The
                // company link comes back with isConfigured false.
                var links = host.Post("expand/get-parent-links", "[" + Berger + ",\"KP\"]");
                Assert.Equal("x0000000100000001", Value(links, "links", 0, "recordId"));
                Assert.Equal(false, Value(links, "links", 0, "isConfigured"));
            }
        }

        [Fact]
        public void GetLinksWithoutLinkNamesAnswersTheParentRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // get-links answers a bare JSON array, so the test uses Send and Parse instead of
                // Post, which returns a dictionary.
                var links = (object[])WebHost.Parse(host.Send("POST", "/api/business-objects/get-links", "application/json", "[" + Berger + ",null]"));
                Assert.Equal("FI", Value(links, 0, "infoAreaId"));
                Assert.Equal("x0000000100000001", Value(links, 0, "recordId"));
                Assert.Empty((object[])WebHost.Parse(host.Send("POST", "/api/business-objects/get-links", "application/json", "[" + AcmeTrading + ",null]")));
            }
        }

        [Fact]
        public void ExpandNameAloneBuildsANewRecordWithDefaultsAndLink()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // With no Uid, the ExpandName alone builds the view of a new KP record. Links
                // presets its company and Defaults presets its last name.
                var view = host.Post("expand/get", "[{\"ExpandName\":\"KP\",\"Links\":[{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\",\"linkId\":-1}]," +
                    "\"Defaults\":[{\"Field\":\"LastName\",\"Value\":\"Neu\"}]}]");
                var root = Item(view, "Root");
                Assert.Equal("KP", Value(root, "uid", "infoAreaId"));
                // The new record has an empty record id, and the field left unset is null.
                Assert.Equal("", Value(root, "uid", "recordId"));
                Assert.Equal(new object[] { "Neu", null }, (object[])root["values"]);
                // The company item is filled from the record the link names.
                Assert.Equal(new object[] { "Nordwind Logistics", "Hamburg" }, (object[])Item(view, "FI")["values"]);
            }
        }

        [Fact]
        public void ConditionalRightsAreReadForTheRecord()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // IncludeConditionalRights adds the rights conditions that apply to the record.
                // The company in Hamburg has one on field 28, and the other company has none.
                var hamburg = Item(host.Post("expand/get", "[{\"Uid\":" + Nordwind + ",\"IncludeConditionalRights\":true}]"), "Root");
                Assert.Equal(28, Value(hamburg, "conditionalRights", 0, "fieldId"));
                var vienna = Item(host.Post("expand/get", "[{\"Uid\":" + AcmeTrading + ",\"IncludeConditionalRights\":true}]"), "Root");
                Assert.Empty((object[])vienna["conditionalRights"]);
            }
        }

        [Fact]
        public void MissingOptionsUidExpandOrRecordAreRefused()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each failure has its own message: no uid and no expand name, an unknown expand
                // name, or a missing record. For a null options argument, the message only has to
                // mention options.
                Assert.Equal("Failed to build expand view! Neither a record uid nor an expand name has been set.", Error(host.Post("expand/get", "[{}]")));
                Assert.Equal("Failed to get expand configuration! Tried the following names 'NoSuchExpand'.", Error(host.Post("expand/get", "[{\"ExpandName\":\"NoSuchExpand\"}]")));
                Assert.Equal("Failed to build expand view! The record 'FI;x0000000100000009' does not exist.",
                    Error(host.Post("expand/get", "[{\"Uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000009\"}}]")));
                Assert.Contains("options", Error(host.Post("expand/get", "[null]")));
            }
        }
    }
}
