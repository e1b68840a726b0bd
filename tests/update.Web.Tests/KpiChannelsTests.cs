/*
 * Tests of the KPI channel and of the KPI calculation service. The service is called directly
 * inside the logged-in user's session through Kpi, while the lists of info areas and fields go
 * through the web channel. Some tests change the sample data before the host starts: AddDefinition
 * appends K1 definitions, and parsed XElement records append K2 conditions. Results are read back
 * from the host's data file with Record, Records and Field. Values there are text, so numbers are
 * compared as strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The KPI channel and the KPI calculation on the sample data: the definition K1 1-1 sums the revenue (FI 28) of the
    /// companies with a revenue of at least 1,000,000 (its condition K2 1-1), daily from 2026-01-01 08:00, target
    /// 2,000,000; Acme Trading has 1,500,000, Nordwind Logistics 820,000.
    /// </summary>
    public class KpiChannelsTests
    {
        /// <summary>
        /// The K1 definition of the sample data; the definitions added by the tests use StatNo 1
        /// with higher SeqNos.
        /// </summary>
        private static readonly RecordId KeyAccounts = RecordId.FromStatNoSeqNo(1, 1);

        /// <summary>Calls the KPI calculation in the user's session, as the server's KPI calculation job (to-do type 22) does.</summary>
        private static T Kpi<T>(WebHost host, Func<IKpiCalculationService, T> call)
        {
            // EnsureScope joins the session the login opened, and the operation scope inside it is
            // where services and info areas are found. Both end when call returns, so anything
            // call creates must be used inside it.
            using (Session.EnsureScope(host.SessionId))
            using (Operation.CreateScope(Session.Current))
            {
                return call(Operation.Current.Get<IKpiCalculationService>());
            }
        }

        private static IBusinessObject NewTodo(string parameter)
        {
            // This needs Operation.Current, so it runs only inside a Kpi callback. Field 34 takes
            // the parameter 22;K1;<definition id as number>.
            var todo = new BusinessObject(Operation.Current.GetInfoAreaService("TD"));
            todo.Set(34, parameter);
            // New stores the to-do as a record before it is handed to the rescheduling.
            todo.New();
            return todo;
        }

        /// <summary>
        /// Single throws when the record has no value for the field, or more than one.
        /// </summary>
        private static string Field(XElement record, int fieldId) =>
            (string)record.Elements("value").Single(v => (string)v.Attribute("field") == fieldId.ToString());

        private static void AddDefinition(XDocument data, string id, string method, string fieldId, params string[] extra)
        {
            // This runs before the host starts, on the sample data's XML, so the definition exists
            // from the first login.
            var records = data.Root.Element("records");
            // The id "StatNo-SeqNo" is split at the hyphen into fields 0 and 1. Field 3 is set to
            // 4, field 4 to FI, field 5 to the aggregated field and field 6 to the method.
            var definition = new XElement("record", new XAttribute("area", "K1"), new XAttribute("id", id),
                new XElement("value", new XAttribute("field", 0), id.Split('-')[0]), new XElement("value", new XAttribute("field", 1), id.Split('-')[1]),
                new XElement("value", new XAttribute("field", 3), "4"), new XElement("value", new XAttribute("field", 4), "FI"),
                new XElement("value", new XAttribute("field", 5), fieldId), new XElement("value", new XAttribute("field", 6), method));
            // extra holds pairs of field and value. For example "15", "0" adds field 15 with the
            // value 0; an odd count throws at extra[i + 1].
            for (var i = 0; i < extra.Length; i += 2)
            {
                definition.Add(new XElement("value", new XAttribute("field", extra[i]), extra[i + 1]));
            }
            records.Add(definition);
        }

        [Fact]
        public void KpiChannelListsTheEnabledInfoAreasAndTheirNumericFields()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var infoAreaIds = (object[])host.Post("kpi/get-info-areas-allowed-for-kpi-definition", "[]")["infoAreaIds"];
                Assert.Contains("FI", infoAreaIds);
                // K1, the area of the definitions themselves, is not offered as a KPI info area.
                Assert.DoesNotContain("K1", infoAreaIds);

                // Revenue and employees are numbers; the key (CoGrp, CoNo), the name and the catalogs are not.
                var fieldIds = (object[])host.Post("kpi/get-field-ids-allowed-for-kpi-definition", "[\"FI\"]")["fieldIds"];
                Assert.Contains(28, fieldIds);
                Assert.Contains(29, fieldIds);
                Assert.DoesNotContain(0, fieldIds);
                Assert.DoesNotContain(2, fieldIds);
                // K3 is a known area that has no numeric field, so the answer is an empty list
                // rather than an error.
                Assert.Empty((object[])host.Post("kpi/get-field-ids-allowed-for-kpi-definition", "[\"K3\"]")["fieldIds"]);
                Assert.Equal("UnknownInfoAreaException", Value(host.Post("kpi/get-field-ids-allowed-for-kpi-definition", "[\"ZZ\"]"), "error", "type"));
            }
        }

        [Fact]
        public void KpiCalculationJobWritesTheResultAndMovesTheTodoToTheNextRun()
        {
            using (var host = new WebHost())
            {
                host.Login();
                IBusinessObject todo = null;
                var success = Kpi(host, kpi => kpi.ScheduledExecution(KeyAccounts));
                var rescheduled = Kpi(host, kpi =>
                {
                    todo = NewTodo("22;K1;" + KeyAccounts.ToInt64());
                    return kpi.RescheduleExecution(KeyAccounts, todo);
                });

                Assert.True(success);
                var result = Record(host, "K3", "1-1");
                // Worked example: only 1,500,000 reaches the condition of at least 1,000,000, so
                // the sum is 1500000. Against the target of 2,000,000 that is 75 percent, and
                // 500,000 short.
                Assert.Equal("1500000", Field(result, 3));
                Assert.Equal("75", Field(result, 4));
                Assert.Equal("-500000", Field(result, 5));
                // After the run, field 21 of the definition reads 1.
                Assert.Equal("1", Field(Record(host, "K1", "1-1"), 21));

                // Daily at 08:00: the next run is the first 08:00 after now, and the to-do is due then.
                Assert.True(rescheduled);
                // Fields 7 and 8 give the due date and time, and fields 11 and 12 give the same
                // moment.
                DateTime next = todo.GetDateTime(7, 8);
                Assert.Equal(TimeSpan.FromHours(8), next.TimeOfDay);
                Assert.InRange(next, DateTime.Now, DateTime.Now.AddDays(1));
                Assert.Equal(next, todo.GetDateTime(11, 12));
            }
        }

        [Fact]
        public void MethodsAggregateTheRecordsThatPassTheConditions()
        {
            using (var host = new WebHost(data =>
            {
                // 1-2 counts the companies with a revenue between 800,000 and 900,000; 1-3 takes the highest revenue of all.
                AddDefinition(data, "1-2", "0", "");
                // Fields 7 and 8 of the condition name the definition by StatNo 1 and SeqNo 2.
                // Operator 10 takes the bounds in fields 5 and 6.
                data.Root.Element("records").Add(XElement.Parse("<record area='K2' id='1-2'><value field='0'>1</value><value field='1'>2</value>" +
                    "<value field='3'>28</value><value field='4'>10</value><value field='5'>800000</value><value field='6'>900000</value>" +
                    "<value field='7'>1</value><value field='8'>2</value></record>"));
                // Method 4 over field 28, with no condition.
                AddDefinition(data, "1-3", "4", "28");
            }))
            {
                host.Login();
                Assert.True(Kpi(host, kpi => kpi.ScheduledExecution(RecordId.FromStatNoSeqNo(1, 2))));
                Assert.True(Kpi(host, kpi => kpi.ScheduledExecution(RecordId.FromStatNoSeqNo(1, 3))));
                // 820,000 alone lies between the bounds, so the count is 1. No K3 record existed
                // before, so this result is numbered 1-1.
                Assert.Equal("1", Field(Record(host, "K3", "1-1"), 3));
                Assert.Equal("25", Field(Record(host, "K3", "1-1"), 4));
                // The highest revenue of both companies is 1,500,000, stored in the next K3
                // record.
                Assert.Equal("1500000", Field(Record(host, "K3", "1-2"), 3));
            }
        }

        [Fact]
        public void ARunOnceDefinitionIsNotRescheduledAndNeedsNoFurtherRun()
        {
            // Method 1 over field 28, with field 15 set to 0, and with no condition.
            using (var host = new WebHost(data => AddDefinition(data, "1-2", "1", "28", "15", "0")))
            {
                host.Login();
                var once = RecordId.FromStatNoSeqNo(1, 2);
                Assert.True(Kpi(host, kpi => kpi.ScheduledExecution(once)));
                Assert.False(Kpi(host, kpi => kpi.RescheduleExecution(once, NewTodo("22;K1;" + once.ToInt64()))));
                // After its single run the definition is not run again. The missing definition 1-9
                // also answers false instead of throwing.
                Assert.False(Kpi(host, kpi => kpi.ScheduledExecution(once)));
                Assert.False(Kpi(host, kpi => kpi.ScheduledExecution(RecordId.FromStatNoSeqNo(1, 9))));
                // Worked example: with no condition both revenues count, 1,500,000 + 820,000 =
                // 2,320,000, and the single run writes the only K3 record, 1-1.
                Assert.Equal("2320000", Field(Record(host, "K3", "1-1"), 3));
                Assert.Null(Record(host, "K3", "1-2"));
            }
        }

        [Fact]
        public void DefinitionsNeedANumericFieldAndConditionsAKnownOperator()
        {
            using (var host = new WebHost(data => AddDefinition(data, "1-2", "1", "2")))
            {
                host.Login();
                // Field 2 of FI, the name, is not numeric, so the run throws.
                Assert.Throws<ArgumentException>(() => Kpi(host, kpi => kpi.ScheduledExecution(RecordId.FromStatNoSeqNo(1, 2))));
                Assert.Throws<ArgumentException>(() => Kpi(host, kpi =>
                {
                    var condition = new BusinessObject(Operation.Current.GetInfoAreaService("K2"));
                    condition.Set(3, "28");
                    condition.Set(4, "10");
                    condition.Set(5, "1");
                    condition.Set(7, "1");
                    condition.Set(8, "1");
                    // Unlike condition 1-2 of the previous test, this one has operator 10 but sets
                    // only field 5, and the check before saving throws.
                    kpi.KpiDefinitionConditionBeforeSave(condition);
                    return true;
                }));
            }
        }

        [Fact]
        public void ANewDefinitionGetsTheTodoThatRunsItAndLosesItWhenDeleted()
        {
            using (var host = new WebHost())
            {
                host.Login();
                Kpi(host, kpi =>
                {
                    var definition = new BusinessObject(Operation.Current.GetInfoAreaService("K1"));
                    definition.Set(2, "Employees");
                    definition.Set(4, "FI");
                    definition.Set(5, "29");
                    definition.Set(6, "1");
                    // NewDefinitionBeforeSave must come before New, and NewDefinitionAfterSave
                    // after it. The after step adds the to-do whose parameter is checked below.
                    kpi.NewDefinitionBeforeSave(definition);
                    definition.New();
                    kpi.NewDefinitionAfterSave(definition);
                    var condition = new BusinessObject(Operation.Current.GetInfoAreaService("K2"));
                    condition.Set(3, "29");
                    condition.Set(4, "4");
                    condition.Set(5, "100");
                    // The condition names the new definition 1-2 through fields 7 and 8, so it
                    // goes when the definition is deleted.
                    condition.Set(7, "1");
                    condition.Set(8, "2");
                    condition.New();
                    return true;
                });
                string parameter = "22;K1;" + RecordId.FromStatNoSeqNo(1, 2).ToInt64();
                // The data file is searched as text for the to-do's parameter.
                Assert.Contains(parameter, File.ReadAllText(host.DataFile));
                Assert.Equal(2, Records(host, "K2").Length);

                // As the delete command (enterprise edition) hands it on: after the definition is deleted.
                Kpi(host, kpi =>
                {
                    // The record is deleted first and the service is told afterwards. The service
                    // then removes the to-do and the condition, which leaves only condition 1-1.
                    new BusinessObject(Operation.Current.GetInfoAreaService("K1"), RecordId.FromStatNoSeqNo(1, 2)).Delete();
                    kpi.KpiDefinitionDeleted(RecordUid.From("K1", RecordId.FromStatNoSeqNo(1, 2)));
                    return true;
                });
                Assert.DoesNotContain(parameter, File.ReadAllText(host.DataFile));
                Assert.Equal(new[] { "1-1" }, Records(host, "K2").Select(r => (string)r.Attribute("id")));
            }
        }
    }
}
