/*
 * Runs the authentication, crud and relation routes of a WebHost end to end. It checks answers by
 * their JSON paths and checks writes against the data file on disk. Each test opens its own host
 * and logs in first, except the tests of the login itself. Uid rebuilds the uid JSON of a record
 * from an answer so later bodies can name it. ReadWithCompany reads a person together with its
 * linked FI record under the alias C. Values are keyed by field id as a string, so these tests
 * depend on the sample configuration's field numbers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The web application's record jobs (update.Web's authentication and crud channels on update.Crm.Application's crud service), after a login
    /// as SU/crm on the core stand-in's sample data: FI x0000000100000001 is "Acme Trading" (Vienna) with its person
    /// KP x0000000100000001 "Berger"; FI x0000000100000002 is "Nordwind Logistics" (Hamburg).
    /// </summary>
    public class CrudJobsTests
    {
        private const string AcmeTrading = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";
        /// <summary>
        /// A uid of an FI record that does not exist, used on every not-found path.
        /// </summary>
        private const string Missing = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000900000009\"}";

        /// <summary>
        /// Builds the uid object from businessObject.uid of a create, read or batch result so it
        /// can be spliced into later request bodies.
        /// </summary>
        private static string Uid(object answer) =>
            "{\"infoAreaId\":\"" + Value(answer, "businessObject", "uid", "infoAreaId") + "\",\"recordId\":\"" + Value(answer, "businessObject", "uid", "recordId") + "\"}";

        /// <summary>
        /// Asks for LastName and for the Company field of the record linked under alias C, which
        /// options.linked declares as a link to FI. The linked record comes back under
        /// businessObject.linked.C.
        /// </summary>
        private static string ReadWithCompanyBody(string person) =>
            "{\"uid\":" + person + ",\"fields\":[\"LastName\",\"C.Company\"],\"options\":{\"linked\":[{\"alias\":\"C\",\"infoAreaId\":\"FI\"}]}}";

        private static Dictionary<string, object> ReadWithCompany(WebHost host, string person) => host.Post("crud/read", ReadWithCompanyBody(person));

        [Fact]
        public void LoginAndLogout()
        {
            using (var host = new WebHost())
            {
                // Login with no arguments signs in as SU; the answer carries the user name and the
                // super user flag.
                var login = host.Login();
                Assert.Equal("SU", login["userName"]);
                Assert.Equal(true, login["isSuperUser"]);
                // Values are keyed by field id: the company's name is field 2.
                Assert.Equal("Acme Trading", Value(host.Post("crud/read", "{\"uid\":" + AcmeTrading + ",\"fields\":[\"Company\"]}"), "businessObject", "values", "2"));

                // After logout the same read is refused with AccessDeniedException, so the session
                // no longer grants access.
                host.Post("authentication/logout", "{}");
                Assert.Equal("AccessDeniedException", Value(host.Post("crud/read", "{\"uid\":" + AcmeTrading + ",\"fields\":[\"Company\"]}"), "error", "type"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (var host = new WebHost())
            {
                // A wrong password is answered with an error whose inner error carries the
                // message. No session is opened, so the read that follows is refused as well.
                var error = host.Login("SU", "wrong")["error"];
                Assert.Equal("InvalidLoginException", Value(error, "type"));
                Assert.Equal("Invalid user name or password for 'SU'.", Value(error, "innerError", "message"));
                Assert.Equal("AccessDeniedException", Value(host.Post("crud/read", "{\"uid\":" + AcmeTrading + ",\"fields\":[\"Company\"]}"), "error", "type"));
            }
        }

        [Fact]
        public void RecordIsReadWithTheRecordItIsLinkedTo()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var person = ReadWithCompany(host, Berger);
                // values are keyed by field id, and namedValues maps a field name to that id:
                // LastName is 4, the key that holds the last name.
                Assert.Equal("Berger", Value(person, "businessObject", "values", "4"));
                Assert.Equal(4, Value(person, "businessObject", "namedValues", "LastName"));
                // The linked record is reached through the link name $Link[FI].
                Assert.Equal("$Link[FI]", Value(person, "businessObject", "linked", "C", "linkName"));
                Assert.Equal("Acme Trading", Value(person, "businessObject", "linked", "C", "businessObject", "values", "2"));

                // ReadFields answers the values in the order of the fields asked for; "$All" stands for all of them.
                var fields = host.Post("crud/read-fields", "{\"uid\":" + AcmeTrading + ",\"fields\":[\"City\",\"Company\",\"$All\"]}");
                // The first two values follow the order of the fields asked for. The $All request
                // comes back as one nested array of every value, so the third item is an array
                // that contains the phone number.
                var values = (object[])fields["values"];
                Assert.Equal(new object[] { "Vienna", "Acme Trading" }, new[] { values[0], values[1] });
                Assert.Contains("+43 1 2345 678", (object[])values[2]);
            }
        }

        [Fact]
        public void RecordIsCreatedLinkedUpdatedAndDeleted()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Creates a person linked to the second FI record; the link gives that record's
                // uid together with linkId -1.
                var created = host.Post("crud/create", "{\"infoAreaId\":\"KP\",\"fields\":[{\"field\":\"LastName\",\"value\":\"Weber\"},{\"field\":\"FirstName\",\"value\":\"Eva\"}]," +
                    "\"options\":{\"links\":[{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\",\"linkId\":-1}]}}");
                var uid = Uid(created);
                // The new person is read with its company, which confirms that the link was
                // written.
                Assert.Equal("Nordwind Logistics", Value(ReadWithCompany(host, uid), "businessObject", "linked", "C", "businessObject", "values", "2"));

                // The update writes the fields it is given and links the person to another company.
                host.Post("crud/update", "{\"uid\":" + uid + ",\"fields\":[{\"field\":\"LastName\",\"value\":\"Weiss\"}],\"options\":{\"links\":[" + AcmeTrading.Replace("}", ",\"linkId\":-1}") + "]}}");
                var updated = ReadWithCompany(host, uid);
                Assert.Equal("Weiss", Value(updated, "businessObject", "values", "4"));
                Assert.Equal("Acme Trading", Value(updated, "businessObject", "linked", "C", "businessObject", "values", "2"));
                // The change reaches the data file on disk and not only the running host.
                Assert.Contains("Weiss", File.ReadAllText(host.DataFile));

                // delete answers found true for a record that existed. The read that follows goes
                // through Send, which returns the raw body, and for the deleted record that body
                // is empty instead of JSON.
                Assert.Equal(true, host.Post("crud/delete", "{\"uid\":" + uid + "}")["found"]);
                // A record that is not found is answered with nothing.
                Assert.Equal("", host.Send("POST", "/api/crud/read", "application/json", ReadWithCompanyBody(uid)));
                // After the delete the record is also gone from the data file.
                Assert.DoesNotContain("Weiss", File.ReadAllText(host.DataFile));
            }
        }

        [Fact]
        public void MissingRecordIsNotReadNorDeletedAndItsUpdateFails()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // read and read-fields both answer an empty body for a missing record.
                Assert.Equal("", host.Send("POST", "/api/crud/read", "application/json", "{\"uid\":" + Missing + ",\"fields\":[\"Company\"]}"));
                Assert.Equal("", host.Send("POST", "/api/crud/read-fields", "application/json", "{\"uid\":" + Missing + ",\"fields\":[\"Company\"]}"));
                // delete answers found false instead of failing, while update fails with a message
                // that names the record in a form other than its uid.
                Assert.Equal(false, host.Post("crud/delete", "{\"uid\":" + Missing + "}")["found"]);
                Assert.Equal("Record 9-9 of info area FI does not exist.", Value(host.Post("crud/update", "{\"uid\":" + Missing + ",\"fields\":[{\"field\":\"City\",\"value\":\"Graz\"}]}"), "error", "message"));
                // A person whose company is missing is read without it.
                var created = host.Post("crud/create", "{\"infoAreaId\":\"KP\",\"fields\":[{\"field\":\"LastName\",\"value\":\"Alone\"}]}");
                // A person created without links still gets linked.C in the answer, but with no
                // businessObject in it.
                Assert.False(((Dictionary<string, object>)Value(ReadWithCompany(host, Uid(created)), "businessObject", "linked", "C")).ContainsKey("businessObject"));
            }
        }

        [Fact]
        public void RecordThatFailsValidationOrNamesAnUnknownFieldIsNotWritten()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Without a company name the create fails validation: no businessObject is
                // answered, and messages carries the reason.
                var refused = host.Post("crud/create", "{\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"City\",\"value\":\"Graz\"}]}");
                Assert.False(refused.ContainsKey("businessObject"));
                Assert.Equal("The field 'Company' must not be empty.", Value(((object[])refused["messages"])[0], "text"));
                // An unknown field name is answered as an error, not as a validation message.
                Assert.Equal("UnknownFieldException", Value(host.Post("crud/create", "{\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"Nope\",\"value\":\"Graz\"}]}"), "error", "type"));
                // Neither refused create wrote anything to the data file.
                Assert.DoesNotContain("Graz", File.ReadAllText(host.DataFile));

                // Without validation the record is written as it is.
                var written = host.Post("crud/create", "{\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"City\",\"value\":\"Graz\"}],\"options\":{\"enableValidation\":false}}");
                // With enableValidation set to false the same nameless company is written, and its
                // city is field 8.
                Assert.Equal("Graz", Value(written, "businessObject", "values", "8"));
            }
        }

        [Fact]
        public void BatchLinksToRecordsItWroteAndRollsBackWhenARequestFails()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each batch request chooses its kind with __type. The person's backReferenceLinks
                // points to the alias co, which is given to the first request, so the person is
                // linked to the company created in the same batch.
                var batch = host.Post("crud/execute-batch", "{\"requests\":[" +
                    "{\"__type\":\"Create\",\"alias\":\"co\",\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"Company\",\"value\":\"Delta Works\"}]}," +
                    "{\"__type\":\"Create\",\"infoAreaId\":\"KP\",\"fields\":[{\"field\":\"LastName\",\"value\":\"Kim\"}],\"backReferenceLinks\":[{\"alias\":\"co\",\"linkId\":-1}]}," +
                    "{\"__type\":\"Read\",\"uid\":" + AcmeTrading + ",\"fields\":[\"City\"]}]}");
                var results = (object[])batch["results"];
                // The results keep the request order, and each one states its kind as a lowercase
                // type.
                Assert.Equal(new object[] { "create", "create", "read" }, new[] { Value(results[0], "type"), Value(results[1], "type"), Value(results[2], "type") });
                Assert.Equal("Vienna", Value(results[2], "businessObject", "values", "8"));
                // The person created second is linked to the company created first.
                Assert.Equal("Delta Works", Value(ReadWithCompany(host, Uid(results[1])), "businessObject", "linked", "C", "businessObject", "values", "2"));

                // The second request updates a record that does not exist.
                var failed = host.Post("crud/execute-batch", "{\"requests\":[" +
                    "{\"__type\":\"Create\",\"infoAreaId\":\"FI\",\"fields\":[{\"field\":\"Company\",\"value\":\"Echo Ltd\"}]}," +
                    "{\"__type\":\"Update\",\"uid\":" + Missing + ",\"fields\":[{\"field\":\"City\",\"value\":\"Graz\"}]}]}");
                // The failing update makes the whole batch fail with CoreException. Since the
                // company from the first request is not in the data file, its create was rolled
                // back too.
                Assert.Equal("CoreException", Value(failed, "error", "type"));
                Assert.DoesNotContain("Echo Ltd", File.ReadAllText(host.DataFile));
            }
        }

        [Fact]
        public void RelationsOfACompanyAreReadWithTheirRelatedRecords()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // parentUid chooses the company whose relations are read. The read options ask for
                // the captions of both the relation and the related record.
                var relations = (object[])host.Post("relation/get-children", "{\"infoAreaId\":\"FI\",\"options\":{\"parentUid\":" + AcmeTrading + "}," +
                    "\"readOptions\":{\"readNodeTableCaption\":true,\"readRelationTableCaption\":true}}")["relations"];
                // Each relation is compared as "relation caption: related record caption", in
                // answer order.
                Assert.Equal(new[] { "Supplier: Nordwind Logistics Hamburg", "Contact: Lars Hansen" },
                    relations.Select(r => Value(r, "relationTableCaption", "text") + ": " + Value(r, "nodeTableCaption", "text")));
                // The second relation leads to a person record.
                Assert.Equal("KP", Value(relations[1], "nodeTableCaption", "uid", "infoAreaId"));

                // A relation is read by its uid; a uid that names none is answered with nothing.
                var relationUid = Value(relations[0], "relationTableCaption", "uid");
                // The relation is read back by the record id from its caption's uid, sent under
                // info area PB.
                var relation = host.Post("relation/get-child", "{\"infoAreaId\":\"FI\",\"options\":{\"relationUid\":{\"infoAreaId\":\"PB\",\"recordId\":\"" + Value(relationUid, "recordId") + "\"}},\"readOptions\":{\"readNodeTableCaption\":true}}");
                Assert.Equal("Nordwind Logistics Hamburg", Value(relation, "relation", "nodeTableCaption", "text"));
                // A PB record id that names no relation is answered with an empty body, seen
                // through Send.
                Assert.Equal("", host.Send("POST", "/api/relation/get-child", "application/json", "{\"infoAreaId\":\"FI\",\"options\":{\"relationUid\":{\"infoAreaId\":\"PB\",\"recordId\":\"x0000000900000009\"}}}"));
            }
        }
    }
}
