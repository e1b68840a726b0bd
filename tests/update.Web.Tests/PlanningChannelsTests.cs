/*
 * Drives the serial entry, resource planning and visit planning channels through an in-process
 * WebHost, one fresh host per test, each started with host.Login() before any request. Requests go
 * either through host.Post, whose JSON answer comes back parsed into dictionaries and object
 * arrays, or through host.Send, whose raw text is searched with string asserts. The visit planning
 * answers write dates as new Date(...) calls, which is not JSON, so those tests check substrings
 * and positions instead of parsed values. Each test only reads or changes the sample data of its
 * own host.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using update.Lib.Extensions;
using Xunit;

namespace update.Web.Tests
{
    /// <summary>
    /// The serial entry, resource planning and visit planning channels of update.Web on update.Crm.Application's services, after a login as SU/crm
    /// on the core stand-in's sample data: service contract WR x0000000100000002 holds the positions (WP) of the
    /// installed base (IB) "Forklift T-200" and "Conveyor C-40"; rep 1 has the appointments "Weekly sales meeting" (MA
    /// x0000000100000005, 8:00) and "Project kick-off" (MA x0000000100000001, 9:00, company FI x0000000100000001) on
    /// 12 January 2026.
    /// </summary>
    public class PlanningChannelsTests
    {
        /// <summary>
        /// Builds the single-argument JSON array for serial-entry/get-list: Default entries over
        /// info area WP, at most 10 rows, linked to the WR record with linkId -1. For example,
        /// ("WP", "x0000000100000002") yields the same request as the list test, with field group
        /// WP in place of WP.SerialEntry.
        /// </summary>
        private static string SerialEntryList(string fieldGroupName, string contract) =>
            "[{\"serialEntryType\":\"Default\",\"infoAreaId\":\"WP\",\"fieldGroupName\":\"" + fieldGroupName + "\",\"maxRows\":10," +
            "\"link\":{\"infoAreaId\":\"WR\",\"recordId\":\"" + contract + "\",\"linkId\":-1}}]";

        [Fact]
        public void SerialEntryListsEachSourceWithTheContractsPosition()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // The answer's list entry holds the columns and rows; only rows is read here.
                var list = (Dictionary<string, object>)host.Post("serial-entry/get-list", SerialEntryList("WP.SerialEntry", "x0000000100000002"))["list"];

                // Each row is an object array whose element 1 holds the row's field values, so
                // rows[i][1] below is read as an array.
                var rows = ((IEnumerable)list["rows"]).Cast<object[]>().ToList();
                // Three rows: the two installed base items on the contract plus one more source.
                Assert.Equal(3, rows.Count);
                Assert.Equal(new object[] { "Forklift T-200", "Forklift T-200" }, ((object[])rows[0][1]).Take(2));
                Assert.Equal(new object[] { "Conveyor C-40", "Conveyor C-40" }, ((object[])rows[1][1]).Take(2));
                // The third source has no position on the contract, so its first value is null
                // while the second still names it.
                Assert.Equal(new object[] { null, "Pallet scale P-5" }, ((object[])rows[2][1]).Take(2));
            }
        }

        [Fact]
        public void SerialEntryExportWritesTheListAsAReport()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Registers the reporting service's assembly with the service factory, so that
                // ExportList can reach a reporting service in this host.
                update.Lib.ComponentModel.Application.Current.Get<update.Lib.Contracts.Services.IServiceFactory>().Register(typeof(update.Lib.Services.Reporting.ReportingService).Assembly, true);

                // Calls the channel method by name through the raw RPC envelope (method under n,
                // parameters under ps), because the export answer is checked as text; the options
                // add a report with one List data source.
                var report = host.Send("POST", "/api/rpc", "application/json", "{\"n\":\"SerialEntryChannel.ExportList\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"options\",\"v\":" +
                    "{\"serialEntryType\":\"Default\",\"infoAreaId\":\"WP\",\"fieldGroupName\":\"WP.SerialEntry\",\"maxRows\":10," +
                    "\"link\":{\"infoAreaId\":\"WR\",\"recordId\":\"x0000000100000002\",\"linkId\":-1},\"report\":{\"dataSources\":[{\"type\":\"List\"}]}}}]}");

                // Any error answer carries an "error" key, so its absence in the raw text shows
                // the export ran.
                Assert.DoesNotContain("\"error\"", report);
                Assert.Contains("Conveyor C-40", report);
            }
        }

        [Fact]
        public void SerialEntryRefusesAListWithoutASource()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // Same request as the list test but with field group WP, which the channel turns
                // into an error answer instead of a list.
                var error = (Dictionary<string, object>)host.Post("serial-entry/get-list", SerialEntryList("WP", "x0000000100000002"))["error"];

                Assert.Equal("BusinessLogicException", error["type"]);
                Assert.Contains("must contain at least 2 nodes", (string)error["message"]);
            }
        }

        [Fact]
        public void ResourcePlanningReadsTheRepsAppointmentsOfTheRange()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // The range covers one full day for rep 1; the body is the array of the method's
                // arguments.
                var answer = host.Post("resource-planning/get-utilization",
                    "[{\"Range\":{\"Start\":\"2026-01-12T00:00:00\",\"End\":\"2026-01-13T00:00:00\"},\"RepIds\":[1]}]");

                var captions = ((IEnumerable)answer["resourceUtilizationItems"]).Cast<Dictionary<string, object>>().Select(item => item["caption"]).ToList();
                Assert.Contains("Project kick-off", captions);
                Assert.Contains("Weekly sales meeting", captions);
                // A caption outside the rep's appointments of that day must not appear.
                Assert.DoesNotContain("Quarterly review", captions);
            }
        }

        [Fact]
        public void ResourcePlanningGroupsRepsByTheirRecordsValues()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // Asks for reps 2 and 10 grouped by fields 3 and 2 of their ID records.
                var answer = host.Post("resource-planning/get-reps-group-by-values",
                    "[{\"RepIds\":[2,10],\"GroupBy\":{\"InfoAreaId\":\"ID\",\"FieldIds\":[3,2]}}]");

                var reps = ((IEnumerable)answer["reps"]).Cast<Dictionary<string, object>>().ToList();
                // The first rep yields two group values, the second only one, so the number of
                // values per rep can differ.
                Assert.Equal(new object[] { "Maria Huber", "10" }, (object[])reps[0]["repGroups"]);
                Assert.Equal(new object[] { "Sales team" }, (object[])reps[1]["repGroups"]);
            }
        }

        [Fact]
        public void VisitPlanningPlansTheRepsAppointmentsOfTheDay()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // Send returns the raw body and leaves the HTTP status in host.StatusCode.
                string plan = host.Send("POST", "/api/visit-planning/get-plan", "application/json", "[{\"RepId\":1,\"Date\":\"2026-01-12T00:00:00\"}]");

                Assert.Equal(200, host.StatusCode);
                int meeting = plan.IndexOf("\"recordId\":\"x0000000100000005\"");
                int kickOff = plan.IndexOf("\"recordId\":\"x0000000100000001\"");
                // IndexOf gives -1 when an id is missing, so this checks both are present and that
                // the meeting (8:00) comes before the kick-off (9:00); the plan text is the
                // failure message.
                Assert.True(meeting > 0 && kickOff > meeting, plan);
                Assert.Contains("\"location\":{\"lat\":48.2152,\"lng\":16.3685}", plan);
                // No visit of company x0000000100000002 may be in the plan before one is added.
                Assert.DoesNotContain("x0000000100000002\"},\"contactUid", plan);
            }
        }

        [Fact]
        public void VisitPlanningOptimizesAnAddedVisitIntoTheRoute()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // Adds a 45-minute visit at 11:00 linked to company x0000000100000002; the answer
                // echoes it with that companyUid.
                string added = host.Send("POST", "/api/visit-planning/add-to-route", "application/json",
                    "[{\"RepId\":1,\"StartDate\":\"2026-01-12T11:00:00\",\"EndDate\":\"2026-01-12T11:45:00\",\"Links\":[{\"InfoAreaId\":\"FI\",\"RecordId\":\"x0000000100000002\",\"LinkId\":-1}]}]");
                string optimized = host.Send("POST", "/api/visit-planning/optimize-plan-async", "application/json", "[{\"RepId\":1,\"Date\":\"2026-01-12T00:00:00\"}]");

                Assert.Contains("\"companyUid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}", added);
                // The optimizer reports that it changed the plan and now counts three visits: the
                // two appointments and the added one.
                Assert.Contains("\"success\":true,\"modified\":true,\"message\":\"3 visits", optimized);
                // The visits follow each other from the meeting's start (8:00-8:30) on: the kick-off at 8:30, the added one
                // at 9:30, with its 45 minutes.
                Assert.Contains("\"startDate\":new Date(2026,0,12,9,30,0,0),\"endDate\":new Date(2026,0,12,10,15,0,0)", optimized);
            }
        }

        [Fact]
        public void VisitPlanningSuggestsTheUnvisitedCompanyAndMakesItAnAppointment()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // Asks for visit suggestions in the afternoon window of 13:00 to 17:00.
                string suggested = host.Send("POST", "/api/visit-planning/create-suggestions-async", "application/json",
                    "[{\"RepId\":1,\"StartTime\":\"2026-01-12T13:00:00\",\"EndTime\":\"2026-01-12T17:00:00\"}]");
                // Turns the suggestions into appointments; start and end are both midnight of the
                // day.
                host.Send("POST", "/api/visit-planning/create-contact-from-suggestions", "application/json",
                    "[{\"RepId\":1,\"StartDate\":\"2026-01-12T00:00:00\",\"EndDate\":\"2026-01-12T00:00:00\"}]");
                string plan = host.Send("POST", "/api/visit-planning/get-plan", "application/json", "[{\"RepId\":1,\"Date\":\"2026-01-12T00:00:00\"}]");

                // The kick-off's company FI x0000000100000001 is visited that day; only Nordwind is suggested.
                Assert.Single(((IEnumerable)WebHost.Parse(suggested)).Cast<object>());
                // The created appointment belongs to the suggested company and starts at the
                // window's start, 13:00.
                Assert.Contains("\"companyUid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"},\"startDate\":new Date(2026,0,12,13,0,0,0)", plan);
                // The saved appointment carries no generated flag.
                Assert.DoesNotContain("\"generated\":true", plan);
            }
        }

        [Fact]
        public void VisitPlanningRefusesARouteVisitWithoutAccount()
        {
            using (var host = new WebHost())
            {
                host.Login();

                // A route visit with an empty Links list has no company, so the channel answers
                // with an ArgumentException.
                var error = (Dictionary<string, object>)host.Post("visit-planning/add-to-route", "[{\"RepId\":1,\"StartDate\":\"2026-01-12T11:00:00\",\"Links\":[]}]")["error"];

                Assert.Equal("ArgumentException", error["type"]);
            }
        }
    }
}
