/*
 * Exercises the service-management channel routes end to end. Each test logs into its own WebHost
 * and posts positional JSON arguments. Some tests check the answer itself. For created records,
 * the tests read the stored fields straight from the host's XML data file through Record and check
 * them by numeric field id. A failure comes back as an answer whose error.type names the
 * exception, so refusals are asserted on that string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The service management channel of update.Web on update.Crm.Application's ServiceManagementService, after a login as SU/crm on the core
    /// stand-in's sample data: ticket KM x0000000100000001 (rep 1, processed by rep 2) is Anna Berger's (KP 1-1) and
    /// ticket KM x0000000100000002 (rep 2) Nordwind Logistics' (FI 1-2); rep 1 has the skills "Hydraulics, Forklifts" and
    /// "Electrics, Conveyors"; WR x0000000100000001 is the service contract SC-1001.
    /// </summary>
    public class ServiceManagementChannelsTests
    {
        /// <summary>
        /// Uid JSON of the two tickets and the service contract, spliced as raw text into the
        /// argument arrays.
        /// </summary>
        private const string Ticket1 = "{\"infoAreaId\":\"KM\",\"recordId\":\"x0000000100000001\"}";
        private const string Ticket2 = "{\"infoAreaId\":\"KM\",\"recordId\":\"x0000000100000002\"}";
        private const string Contract = "{\"infoAreaId\":\"WR\",\"recordId\":\"x0000000100000001\"}";

        /// <summary>The record's field values in the data file, by field id; the record of uid x0000000S0000000N is "S-N".</summary>
        private static Dictionary<int, string> Record(WebHost host, string infoAreaId, object recordId)
        {
            // The record id arrives as an object from the parsed answer and must be a string.
            string hex = (string)recordId;
            // Characters 1 to 8 and 9 to the end are read as hexadecimal numbers. For example,
            // x0000000100000002 gives 1 and 2, so the id is "1-2". A shorter id makes Substring
            // throw.
            string id = System.Convert.ToInt32(hex.Substring(1, 8), 16) + "-" + System.Convert.ToInt32(hex.Substring(9), 16);
            // The data file is loaded on every call, so it shows records the server has just
            // written. Single throws if no record, or more than one, matches the area and id.
            return XDocument.Load(host.DataFile).Root.Element("records").Elements("record")
                .Single(r => (string)r.Attribute("area") == infoAreaId && (string)r.Attribute("id") == id)
                .Elements("value").ToDictionary(v => (int)v.Attribute("field"), v => v.Value);
        }

        [Fact]
        public void GetTicketsRepIdsNamesEachRepOfTheTicketsOnce()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var answer = host.Post("service-management/get-tickets-rep-ids", "[{\"TicketRecordUids\":[" + Ticket1 + "," + Ticket2 + "]}]");

                // Rep 2 is on both tickets, as ticket 1's processor and ticket 2's rep, yet it is
                // answered once, after rep 1.
                Assert.Equal(new object[] { 1, 2 }, (object[])answer["repIds"]);
            }
        }

        [Fact]
        public void GetTicketsRepIdsKeepsOnlyTheGivenRepsAndRefusesNoTickets()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // RepIds filters the reps found on the tickets. Rep 2 is kept, and rep 3 is on
                // neither ticket.
                var limited = host.Post("service-management/get-tickets-rep-ids", "[{\"TicketRecordUids\":[" + Ticket1 + "," + Ticket2 + "],\"RepIds\":[2,3]}]");
                var none = host.Post("service-management/get-tickets-rep-ids", "[{\"RepIds\":[1]}]");

                Assert.Equal(new object[] { 2 }, (object[])limited["repIds"]);
                // Without TicketRecordUids the route answers an ArgumentNullException error.
                Assert.Equal("ArgumentNullException", Value(none, "error", "type"));
            }
        }

        [Fact]
        public void GetRepSkillsCaptionsTheRepsSkills()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var skills = (object[])host.Post("service-management/get-rep-skills", "[1]")["skills"];
                var noSkills = (object[])host.Post("service-management/get-rep-skills", "[3]")["skills"];

                Assert.Equal(new[] { "Hydraulics, Forklifts", "Electrics, Conveyors" }, skills.Select(s => Value(s, "name")));
                // A rep without skills gets an empty array, not an error.
                Assert.Empty(noSkills);
            }
        }

        [Fact]
        public void DispatchTicketsCreatesAContactOfEachTicketAndItsPersonOrCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var contacts = (object[])host.Post("service-management/dispatch-tickets",
                    "[{\"TicketUids\":[" + Ticket1 + "," + Ticket2 + "],\"ContactFields\":[{\"Field\":\"Contact\",\"Value\":\"Visit\"}]}]")["contacts"];

                // One contact is created per ticket, in ticket order.
                var first = Record(host, "MA", Value(contacts[0], "uid", "recordId"));
                var second = Record(host, "MA", Value(contacts[1], "uid", "recordId"));
                // Field 0 holds the Contact value, and fields 101 and 102 hold the ticket's "S-N"
                // parts. For ticket 1, fields 61 and 62 hold person KP 1-1. For ticket 2, fields
                // 59 and 60 hold company FI 1-2.
                Assert.Equal(new[] { "Visit", "1", "1", "1", "1" }, new[] { first[0], first[101], first[102], first[61], first[62] });
                Assert.Equal(new[] { "Visit", "1", "2", "1", "2" }, new[] { second[0], second[101], second[102], second[59], second[60] });
            }
        }

        [Fact]
        public void CreateOfferFromServiceContractLinksTheOfferToTheTicketAndItsCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The arguments are [contract, ticket]. The ticket supplies the links checked
                // below.
                var answer = host.Post("service-management/create-offer-from-service-contract", "[" + Contract + "," + Ticket2 + "]");

                Assert.Equal("PR", Value(answer, "offerUid", "infoAreaId"));
                var offer = Record(host, "PR", Value(answer, "offerUid", "recordId"));
                // Fields 4006 to 4008 hold the ticket's info area and its "S-N" parts. Fields 9
                // and 10 hold ticket 2's company, FI 1-2.
                Assert.Equal(new[] { "KM", "1", "2", "1", "2" }, new[] { offer[4006], offer[4007], offer[4008], offer[9], offer[10] });
            }
        }

        [Fact]
        public void CreateOrderFromOfferCopiesTheOfferIntoANewOrder()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A null ticket builds the offer from the contract alone.
                var offer = host.Post("service-management/create-offer-from-service-contract", "[" + Contract + ",null]");
                // The returned uid dictionary is serialized back to JSON so it can be passed on.
                var order = host.Post("service-management/create-order-from-offer", "[" + ((Dictionary<string, object>)offer["offerUid"]).ToJson() + "]");
                var missing = host.Post("service-management/create-order-from-offer", "[{\"infoAreaId\":\"PR\",\"recordId\":\"x0000000900000009\"}]");

                Assert.Equal("AU", Value(order, "orderUid", "infoAreaId"));
                Assert.NotEmpty(Record(host, "AU", Value(order, "orderUid", "recordId")));
                // An offer id that is not in the data gives a CoreException error answer.
                Assert.Equal("CoreException", Value(missing, "error", "type"));
            }
        }
    }
}
