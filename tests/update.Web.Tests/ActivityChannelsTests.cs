/*
 * Covers the calendar, timeline, rep, contact time, collaboration, scheduler, phone and
 * geolocation channels, each fact on its own WebHost after a login. Arguments go out as JSON
 * arrays built from the uid constants and helpers below. Answers are walked with WebHost's Value
 * path helper. Where a channel writes JavaScript Date literals, or answers with an empty body, the
 * raw response text from Send is checked instead. Failures are checked by the error message read
 * through Error, which joins the channel's own prefix with the cause.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The activity channels on the sample configuration and data, after a login as SU/crm: the appointments (MA) of
    /// January 2026 (1-4 to 1-6 a weekly series of master 1-4, 1-1 "Project kick-off" with the to-dos of reps 1 and 2,
    /// 1-2 "Quarterly review") and 1-3 of rep 2 on 3 February; the reps 1 (Super User), 2 (Maria Huber), 3 (Peter Alt,
    /// inactive) under rep 1 and the group 10 (Sales team); the holidays of calendar 1 (Austria); the contact times of
    /// Acme Trading and Anna Berger; Acme Trading's phone number with its prefixes and its coordinates.
    /// </summary>
    public class ActivityChannelsTests
    {
        /// <summary>
        /// Uid objects of the first and second sample company and of the first sample person.
        /// </summary>
        private const string Acme = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";
        /// <summary>
        /// Option members written without braces, so a range and the MA calendar provider can be
        /// joined into one options object.
        /// </summary>
        private const string January = "\"Range\":{\"Start\":\"2026-01-01T00:00:00\",\"End\":\"2026-02-01T00:00:00\"}";
        private const string Appointments = "\"Providers\":[{\"Id\":\"CalendarProviders/InfoAreaId/MA\"}]";

        /// <summary>
        /// Appends the number's digits to the id prefix, so only 0 to 9 give a well-formed id; 10
        /// would add a digit and yield a longer id.
        /// </summary>
        private static string Appointment(int seqNo) => "{\"infoAreaId\":\"MA\",\"recordId\":\"x000000010000000" + seqNo + "\"}";

        /// <summary>
        /// Casts the value at the path to object[]; it throws if the value there is not an array.
        /// </summary>
        private static IEnumerable<object> Items(object answer, params object[] path) => (object[])Value(answer, path);

        /// <summary>
        /// Takes an array of uid objects and yields their recordId strings.
        /// </summary>
        private static IEnumerable<string> RecordIds(object items) => ((object[])items).Select(item => (string)Value(item, "recordId"));

        [Fact]
        public void CalendarItemsAreTheRecordsOfTheRangeOrDaysOfTheReps()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var january = host.Post("calendar/get-items", "[{" + January + "," + Appointments + "}]");
                Assert.Equal(new[] { "Weekly sales meeting", "Weekly sales meeting", "Project kick-off", "Quarterly review", "Weekly sales meeting" },
                    Items(january, "calendarItems").Select(item => (string)Value(item, "caption")));
                // The fourth item is record 2, which is marked private; its id is the plain record
                // id, without the info area.
                var review = Items(january, "calendarItems").ElementAt(3);
                Assert.Equal(true, Value(review, "isPrivate"));
                Assert.Equal("x0000000100000002", Value(review, "id"));

                // Rep 2 by name on the day of her appointment, with the rep among the participants of 1-3.
                var day = host.Post("calendar/get-items", "[{\"Days\":[\"2026-02-03T00:00:00\"],\"Reps\":[\"Maria Huber\"]," + Appointments + "}]");
                Assert.Equal(new[] { "Delivery planning" }, Items(day, "calendarItems").Select(item => (string)Value(item, "caption")));
                var limited = host.Post("calendar/get-items", "[{" + January + ",\"ItemLimit\":2," + Appointments + "}]");
                // ItemLimit 2 keeps the first two items of the unlimited list, the series records
                // 4 and 5.
                Assert.Equal(new[] { "x0000000100000004", "x0000000100000005" }, Items(limited, "calendarItems").Select(item => (string)Value(item, "id")));

                // get-item takes the provider id and record id; its start must equal what
                // get-start-of reports for the same uid.
                var item = host.Post("calendar/get-item", "[{\"ProviderId\":\"CalendarProviders/InfoAreaId/MA\",\"Id\":\"x0000000100000001\"},null]");
                Assert.Equal("Project kick-off", Value(item, "calendarItem", "caption"));
                Assert.Equal(host.Post("calendar/get-start-of", "[{\"Uid\":" + Appointment(1) + "}]")["start"], Value(item, "calendarItem", "start"));
            }
        }

        [Fact]
        public void BooleansAndTimesReadBackAsWritten()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A Boolean written "true" and a time written in the display form are kept in the raw form that readers use.
                host.Post("crud/create", "[\"MA\", [{\"Field\":\"Subject\",\"Value\":\"Evening call\"},{\"Field\":\"RepID\",\"Value\":\"1\"},{\"Field\":\"Private\",\"Value\":\"true\"}," +
                    "{\"Field\":\"Date\",\"Value\":\"20260120\"},{\"Field\":\"Time\",\"Value\":\"08:06 pm\"},{\"Field\":\"EndDate\",\"Value\":\"20260120\"},{\"Field\":\"EndTime\",\"Value\":\"09:00 pm\"}], null]");
                // The new appointment is found among the month's items by its subject.
                var call = Items(host.Post("calendar/get-items", "[{" + January + "," + Appointments + "}]"), "calendarItems").Single(item => (string)Value(item, "caption") == "Evening call");
                Assert.Equal(true, Value(call, "isPrivate"));
                // The start comes back as UTC text with milliseconds; 08:06 pm reads back as
                // 20:06, so the 12-hour display form was converted.
                Assert.Equal("2026-01-20T20:06:00.000Z", Value(call, "start"));

                var todo = Value(host.Post("crud/create", "[\"TD\", [{\"Field\":\"Done\",\"Value\":\"false\"},{\"Field\":\"NextDate\",\"Value\":\"20260120\"},{\"Field\":\"NextTime\",\"Value\":\"08:06 pm\"}], null]"), "businessObject", "uid", "recordId");
                var read = host.Post("crud/read", "[\"TD." + todo + "\", [\"Done\",\"NextDate\",\"NextTime\"], null]");
                // Values are keyed by field number: 3 (Done) reads N, 7 (NextDate) the yyyyMMdd
                // text, and 8 (NextTime) 2006 for 08:06 pm.
                Assert.Equal(new object[] { "N", "20260120", "2006" }, new[] { "3", "7", "8" }.Select(f => Value(read, "businessObject", "values", f)));
            }
        }

        [Fact]
        public void CalendarRefusesProvidersWithoutIntervalsAndReversedRanges()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each message starts with the channel's prefix followed by the cause; StartsWith
                // lets further detail follow.
                Assert.StartsWith("Failed to read calendar items! The records of info area 'FI' have no date and time interval.",
                    Error(host.Post("calendar/get-items", "[{" + January + ",\"Providers\":[{\"Id\":\"CalendarProviders/InfoAreaId/FI\"}]}]")));
                Assert.StartsWith("Failed to read calendar items! The range ends before it starts.",
                    Error(host.Post("calendar/get-items", "[{\"Range\":{\"Start\":\"2026-02-01T00:00:00\",\"End\":\"2026-01-01T00:00:00\"}," + Appointments + "}]")));
                Assert.StartsWith("Failed to read calendar items! There is no rep 'Nobody'.",
                    Error(host.Post("calendar/get-items", "[{" + January + ",\"Reps\":[\"Nobody\"]," + Appointments + "}]")));
                // The missing record is named in the message as info area and record id joined by
                // a semicolon.
                Assert.StartsWith("Failed to get the start! The record MA;x00000001000000ff does not exist.",
                    Error(host.Post("calendar/get-start-of", "[{\"Uid\":{\"infoAreaId\":\"MA\",\"recordId\":\"x00000001000000ff\"}}]")));
            }
        }

        [Fact]
        public void SchedulerAddressesTheToDoToTheServersRep()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The first argument is parsed as an enum name, so an unknown name fails with
                // Enum.Parse's message; the third comes back as the answer's message text.
                var scheduled = host.Post("scheduler/schedule", "[\"Calculation\",\"17;20260101;20261231\",\"Scheduled.\"]");
                Assert.Equal("Scheduled.", Value(scheduled, "messages", 0, "text"));
                var todo = host.Post("crud/read", "{\"uid\":{\"infoAreaId\":\"TD\",\"recordId\":\"" + Value(scheduled, "uid", "recordId") + "\"},\"fields\":[\"RepID\",\"StrategyParameter\"]}");
                // The created TD record holds rep 1 in value 0 and the parameter text unchanged in
                // value 34.
                Assert.Equal(new object[] { "1", "17;20260101;20261231" }, new[] { Value(todo, "businessObject", "values", "0"), Value(todo, "businessObject", "values", "34") });
                Assert.Equal("Requested value 'NoSuchType' was not found.", Error(host.Post("scheduler/schedule", "[\"NoSuchType\",\"x\",null]")));
            }
        }

        [Fact]
        public void TimelineShowsTheLinkedRecordsWithTheirCriteria()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The answer's dates are JavaScript dates, so the text is compared.
                var acme = host.Send("POST", "/api/timeline/get-items", "application/json", "[{\"TimelineName\":\"Appointments\",\"Link\":" + Acme.TrimEnd('}') + ",\"LinkId\":-1},\"IncludeBounds\":true}]");
                // Caption and image are written next to each other; the kick-off appointment uses
                // the visit image.
                Assert.Contains("\"caption\":\"Project kick-off\",\"image\":\"visit\"", acme);
                // The bounds span the days of the items found, written with JavaScript months,
                // which count from 0.
                Assert.Contains("\"bounds\":{\"start\":new Date(2026,0,12),\"end\":new Date(2026,0,12)}", acme);
                // The uid constant is opened by trimming its closing brace, so that LinkId goes
                // inside the Link object and the range member follows it.
                var nordwind = host.Send("POST", "/api/timeline/get-items", "application/json", "[{\"TimelineName\":\"Appointments\",\"Link\":" + Nordwind.TrimEnd('}') + ",\"LinkId\":-1}," + January + "}]");
                // With the range, the second company's timeline shows the quarterly review with a
                // null image, and the appointment outside the range stays out.
                Assert.Contains("\"caption\":\"Quarterly review\",\"image\":null", nordwind);
                Assert.DoesNotContain("Delivery planning", nordwind);
                Assert.Contains("\"criteriaValue\":\"1\"", host.Send("POST", "/api/timeline/get-item", "application/json", "[" + Appointment(1) + ",{\"TimelineName\":\"Appointments\"}]"));
                // An unknown timeline name is refused with the channel's failure prefix.
                Assert.Equal("Failed to build timeline view! The timeline 'Nope' does not exist.", Error(host.Post("timeline/get-items", "[{\"TimelineName\":\"Nope\"}]")));
            }
        }

        [Fact]
        public void RepsAreFoundByNameGroupAndSuperiorAndRepSetsAreKept()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Without options, active reps and groups are listed as rep 2, group 10 and rep 1;
                // inactive rep 3 is left out.
                Assert.Equal(new object[] { 2, 10, 1 }, Items(host.Post("reps/find", "[{}]"), "reps").Select(rep => Value(rep, "repId")));
                // IncludeInactive brings rep 3 back, and RepTypes Reps drops group 10.
                Assert.Equal(new object[] { 2, 3, 1 }, Items(host.Post("reps/find", "[{\"IncludeInactive\":true,\"RepTypes\":\"Reps\"}]"), "reps").Select(rep => Value(rep, "repId")));
                Assert.Equal(1, Value(host.Post("reps/find-by-name", "[\"Maria Huber\",{}]"), "reps", 0, "superiorId"));
                // IncludeReps lists group 10's member reps, 1 and 2.
                Assert.Equal(new object[] { 1, 2 }, Items(host.Post("reps/find-group-members", "[10,{\"IncludeReps\":true}]"), "reps").Select(rep => Value(rep, "repId")));
                Assert.Equal(new object[] { 1 }, Items(host.Post("reps/find-superiors", "[{}]"), "reps").Select(rep => Value(rep, "repId")));
                // With empty options, rep 1's only subordinate listed is rep 2.
                Assert.Equal(new object[] { 2 }, Items(host.Post("reps/find-subordinates-of", "[[1],{}]"), "reps").Select(rep => Value(rep, "repId")));
                // Groups are keyed by rep id as text, so rep 2's groups sit under "2".
                Assert.Equal("Sales team", Value(host.Post("reps/get-groups-of", "[[2],null]"), "groups", "2", 0, "name"));

                // Rep ids in a set are strings and are read back as strings.
                host.Post("reps/save-rep-set", "[{\"Name\":\"Team A\",\"Items\":[{\"RepId\":\"1\"},{\"RepId\":\"2\"}]}]");
                var repSet = Value(host.Post("reps/get-rep-sets", "{}"), "repSets", 0);
                Assert.Equal("Team A", Value(repSet, "name"));
                Assert.Equal(new object[] { "1", "2" }, Items(repSet, "items").Select(rep => Value(rep, "repId")));
                Assert.Equal(true, host.Post("reps/delete-rep-set", "[\"Team A\"]")["success"]);
                // Delete reports success only while the set exists, so a second delete of the same
                // name answers false.
                Assert.Equal(false, host.Post("reps/delete-rep-set", "[\"Team A\"]")["success"]);
            }
        }

        [Fact]
        public void ContactTimesAreThoseOfTheAskedTypeWithTheirHolidays()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var opening = host.Send("POST", "/api/contact-times/get", "application/json", "[{\"Uid\":" + Acme + ",\"ContactTimesType\":\"OpeningHours\",\"IncludeHolidays\":true}]");
                // Times are milliseconds from midnight: 28800000 is 8:00, 43200000 is 12:00,
                // 46800000 is 13:00 and 61200000 is 17:00; the holiday dates are JavaScript Date
                // literals with months from 0.
                Assert.Contains("\"day\":1,\"morningFrom\":28800000,\"morningTo\":43200000,\"afternoonFrom\":46800000,\"afternoonTo\":61200000,\"invalid\":false,\"holidayFrom\":new Date(2026,6,20),\"holidayTo\":new Date(2026,6,31)", opening);
                // A day without an afternoon has null afternoon fields, and a day with no times,
                // here day 2, is left out.
                Assert.Contains("\"day\":5,\"morningFrom\":28800000,\"morningTo\":46800000,\"afternoonFrom\":null", opening);
                Assert.DoesNotContain("\"day\":2", opening);
                var availability = host.Post("contact-times/get", "[{\"Uid\":" + Berger + ",\"ContactTimesType\":\"Availability\"}]");
                // Availability is a separate type, and only day 3 is set for the person.
                Assert.Equal(new object[] { 3 }, Items(availability, "items").Select(time => Value(time, "day")));
            }
        }

        [Fact]
        public void CollaborationFindsHolidaysSeriesCollisionsAndToDos()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var holidays = host.Post("collaboration/get-holidays", "[\"2026-01-01T00:00:00\",\"2026-01-10T00:00:00\"]");
                Assert.Equal(new[] { "New Year's Day", "Epiphany" }, Items(holidays, "holidays").Select(holiday => (string)Value(holiday, "name")));

                // Record 5 belongs to the series of master 4, so it is not a master, and Subject
                // and Date are recurring fields there; record 1 is not in a series, so Date is not
                // recurring.
                Assert.Equal(false, host.Post("collaboration/get-recurrence-info", "[" + Appointment(5) + "]")["isMasterContact"]);
                Assert.Equal("x0000000100000004", Value(host.Post("collaboration/get-recurring-master-contact", "[" + Appointment(5) + "]"), "masterUid", "recordId"));
                Assert.Equal("true", host.Send("POST", "/api/collaboration/is-recurring-field", "application/json", "[" + Appointment(5) + ",[\"Subject\",\"Date\"]]"));
                Assert.Equal("false", host.Send("POST", "/api/collaboration/is-recurring-field", "application/json", "[" + Appointment(1) + ",[\"Date\"]]"));

                // Rep 1's range overlaps record 1 and the series appointment 5; checking record 1
                // itself finds no collision, so an appointment doesn't collide with itself.
                var collisions = host.Post("collaboration/check-collisions", "[{\"RepId\":1,\"From\":\"2026-01-12T08:15:00\",\"To\":\"2026-01-12T09:30:00\"}]");
                Assert.Equal(new[] { "x0000000100000001", "x0000000100000005" }, RecordIds(Value(collisions, "collisions", "collisionUids")));
                Assert.Empty((object[])Value(host.Post("collaboration/check-collisions", "[{\"Uid\":" + Appointment(1) + "}]"), "collisions", "collisionUids"));

                // Rep 2 has done her to-do of 1-1 already; the user's own is open until it is set in progress.
                Assert.Equal(new[] { "x0000000100000002" }, Items(host.Post("collaboration/get-open-todos", "[" + Appointment(1) + "]"), "todos").Select(todo => (string)Value(todo, "uid", "recordId")));
                // The second argument is a rep id, and rep 2 has accepted.
                Assert.Equal("Accepted", host.Post("collaboration/get-todo-states", "[" + Appointment(1) + ",2]")["participationState"]);
                var set = host.Post("collaboration/set-todo-states", "[" + Appointment(1) + ",\"Declined\",\"Canceled\"]");
                Assert.Equal(new object[] { "Declined", "Canceled" }, new[] { set["participationState"], set["todoState"] });
                Assert.Equal(string.Empty, host.Send("POST", "/api/collaboration/get-open-todos", "application/json", "[" + Appointment(1) + "]"));

                // The reply takes over the listed fields, with the subject under value 63 of the
                // new business object.
                Assert.Equal("Project kick-off", Value(host.Post("collaboration/create-reply", "[" + Appointment(1) + ",[\"Subject\"]]"), "businessObject", "values", "63"));
            }
        }

        [Fact]
        public void CollaborationRefusesReversedRangesAndRecordsWithoutToDos()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Assert.StartsWith("Failed to check collisions! The range ends before it starts.",
                    Error(host.Post("collaboration/check-collisions", "[{\"From\":\"2026-01-12T10:00:00\",\"To\":\"2026-01-12T09:00:00\"}]")));
                // A range with From only is refused as if no range were given.
                Assert.StartsWith("Failed to check collisions! An appointment or a range (from, to) must be specified.",
                    Error(host.Post("collaboration/check-collisions", "[{\"From\":\"2026-01-12T10:00:00\"}]")));
                Assert.Equal("Failed to set the to-do states! The record MA;x0000000100000002 has no to-do of rep 1.",
                    Error(host.Post("collaboration/set-todo-states", "[" + Appointment(2) + ",\"Accepted\",null]")));
            }
        }

        [Fact]
        public void RecurrenceIsSavedAtTheMasterAndDeletedThroughAnyAppointmentOfTheSeries()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Saving through master 4 sets the interval to 2, and reading through record 6 of
                // the same series finds it under value 6.
                var saved = host.Post("collaboration/save-recurrence", "[" + Appointment(4) + ",[{\"Field\":\"Interval\",\"Value\":\"2\"}]]");
                Assert.Equal("The recurrence has been saved.", Value(saved, "messages", 0, "text"));
                Assert.Equal("2", Value(host.Post("collaboration/read-recurrence-settings", "[" + Appointment(6) + "]"), "recurrenceSettings", "values", "6"));

                // Deleting through record 6 reports master 4; afterwards the master has no
                // recurrence settings, so the read answers with an empty body.
                var deleted = host.Post("collaboration/delete-recurrence", "[" + Appointment(6) + "]");
                Assert.Equal("x0000000100000004", Value(deleted, "masterUid", "recordId"));
                Assert.Equal(string.Empty, host.Send("POST", "/api/collaboration/read-recurrence-settings", "application/json", "[" + Appointment(4) + "]"));
            }
        }

        [Fact]
        public void PhoneFindsRecordsByNumberOrAddressAndReadsTheirNumbersWithPrefixes()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A number in spaced form finds the company; an e-mail address finds at least one
                // KP record.
                Assert.Equal(new[] { "x0000000100000001" }, RecordIds(host.Post("phone/search", "[\"+43 1 2345 678\"]")["uids"]));
                Assert.Contains("KP", ((object[])host.Post("phone/search", "[\"anna.berger@example.com\"]")["uids"]).Select(u => Value(u, "infoAreaId")));
                // The filter uses brackets and a hyphen, yet still matches the spaced number
                // stored with the company.
                var list = host.Post("phone/get", "[{\"Filters\":[{\"Value\":\"+43 (1) 2345-678\"}]}]");
                // The cells of the first row are read at list.rows[0][1]; the three trailing empty
                // strings are cells without a value.
                Assert.Equal(new object[] { "Acme Trading", "Vienna", "+43 1 2345 678", "", "", "" }, Value(list, "list", "rows", 0, 1));

                var numbers = host.Post("phone/get-telephone-numbers", "[" + Acme + ",{}]");
                Assert.Equal("+43", Value(numbers, "telephoneNumbers", "FI", "items", 0, "countryCode"));
                Assert.Equal("Acme Trading, Vienna", Value(numbers, "telephoneNumbers", "FI", "tableCaption", "text"));
                // Field 6 of the person is a telephone field; its prefixes come back split into a
                // country code and an area code.
                var prefixes = host.Post("phone/get-number-prefixes", "[" + Berger + ",6,[]]");
                Assert.Equal(new object[] { "+43", "1" }, new[] { prefixes["countryCode"], prefixes["areaCode"] });

                var settings = host.Post("phone/get-phone-settings", "{}");
                // The phone profile is returned as XML text.
                Assert.Contains("<OutsideLine>0</OutsideLine>", (string)Value(settings, "phoneSettings", "profileXml"));
                Assert.Equal(true, Value(settings, "phoneSettings", "isEnabled"));
                Assert.Equal(true, host.Post("phone/set-phone-track-record", "{}")["success"]);
            }
        }

        [Fact]
        public void PhoneRefusesFieldsWithoutTelephoneDetailsAndEmptyNumbers()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Field 2 of FI is not a telephone field, and the refusal carries no channel
                // prefix.
                Assert.Equal("Field 2 in InfoArea FI is not a telephone field.", Error(host.Post("phone/get-number-prefixes", "[" + Acme + ",2,[]]")));
                Assert.StartsWith("Failed to search the phone number! No number was specified.", Error(host.Post("phone/search", "[\"\"]")));
                Assert.StartsWith("Failed to look up the phone number! The options hold no field filter with the number.", Error(host.Post("phone/get", "[{}]")));
            }
        }

        [Fact]
        public void GeolocationFindsTheAddressOfTheRecordOrOfItsCompany()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // A company with coordinates returns its location and the query text built from
                // its address.
                var acme = host.Post("geolocation/find-address-for", "[" + Acme + ",\"StopOnAddress\"]");
                Assert.Equal(48.2152m, Value(acme, "location", "lat"));
                Assert.Equal("Schottenring 1, 1010 Vienna, Austria", acme["queryString"]);
                // For the person, StopOnAddressFields answers with the linked company: uid is the
                // FI record, forUid the KP record asked for.
                var berger = host.Post("geolocation/find-address-for", "[" + Berger + ",\"StopOnAddressFields\"]");
                Assert.Equal(new object[] { "FI", "KP" }, new[] { Value(berger, "uid", "infoAreaId"), Value(berger, "forUid", "infoAreaId") });
                // A company without coordinates answers with a null location but still gives its
                // field values.
                var nordwind = host.Post("geolocation/find-address-for", "[" + Nordwind + ",\"StopOnAddress\"]");
                Assert.Null(nordwind["location"]);
                Assert.Equal("Hamburg", Value(nordwind, "fieldValues", "City"));
                // Strategy None yields no answer object, so the raw body is the JSON literal null.
                Assert.Equal("null", host.Send("POST", "/api/geolocation/find-address-for", "application/json", "[" + Acme + ",\"None\"]"));
                // The configured default strategy is StopOnAddress.
                Assert.Equal("StopOnAddress", host.Post("geolocation/get-settings", "{}")["findAddressStrategy"]);
                Assert.StartsWith("Failed to find the address! The record FI;x00000001000000ff does not exist.",
                    Error(host.Post("geolocation/find-address-for", "[{\"infoAreaId\":\"FI\",\"recordId\":\"x00000001000000ff\"},\"StopOnAddress\"]")));
            }
        }
    }
}
