using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The reps and application channels on the sample data after a login as SU/crm: rep 2's own working times (Monday
    /// to Friday 08-12 and 13-17, Saturday from 09:00) and the startup data with the rep's company and person.
    /// </summary>
    public class RepsAndApplicationChannelsTests
    {
        [Fact]
        public void WorkingTimesAreTheRepsOwnAndValidatedAgainstTheDefaults()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var times = (object[])Value(host.Post("reps/get-working-times", "[[1,2]]"), "workingTimes");
                // Rep 1 keeps no working times of its own: no days.
                Assert.False(((Dictionary<string, object>)times[0]).ContainsKey("weekDays"));
                var monday = Value(times[1], "weekDays", 1);
                Assert.Equal(new[] { "08:00 am", "12:00 pm", "01:00 pm", "05:00 pm" }, new[] { "fromAm", "toAm", "fromPm", "toPm" }.Select(k => Value(monday, k)));

                // Saturday starts at 09:00 with no end: the default end closes it, and the period moves behind the empty one.
                var valid = (object[])Value(host.Post("reps/get-valid-working-times", "[[2],\"08:00:00\",\"18:00:00\"]"), "workingTimes");
                var saturday = (Dictionary<string, object>)Value(valid[0], "weekDays", 6);
                Assert.Equal("09:00 am", saturday["fromPm"]);
                Assert.Equal("06:00 pm", saturday["toPm"]);
                Assert.False(saturday.ContainsKey("fromAm"));
            }
        }

        [Fact]
        public void StartupDataNamesTheRepsCompanyAndPerson()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The answer is script (its start time is a Date): the identity part is plain JSON.
                var answer = host.Send("POST", "/api/application/get-startup-data", "application/json", "[]");
                var start = answer.IndexOf("\"identity\":", StringComparison.Ordinal) + "\"identity\":".Length;
                var identity = WebHost.Parse(answer.Substring(start, answer.IndexOf("},\"webConfigValues\"", StringComparison.Ordinal) + 1 - start));
                Assert.Equal("Super User", Value(identity, "repName"));
                Assert.Equal("x0000000100000001", Value(identity, "companyUid", "recordId"));
                Assert.Equal("x0000000100000001", Value(identity, "personUid", "recordId"));
                Assert.Equal("crm.web", Value(identity, "oAuthClientId"));
            }
        }
    }
}
