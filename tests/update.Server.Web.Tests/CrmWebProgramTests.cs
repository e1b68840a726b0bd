using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// The web program as web/settings.xml starts it, with the CRM on the core stand-in's sample data (user SU/crm).
    /// </summary>
    public class CrmWebProgramTests
    {
        [WebFact]
        public void LoginThroughTheAuthenticationChannelHoldsForTheSessionOfItsCookie()
        {
            using (var web = new WebProgram())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";

                var wrong = web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"wrong\"}]", "-c", "su.cookies", "-b", "su.cookies");
                Assert.Contains("200 OK", wrong);
                Assert.Contains("\"type\":\"InvalidLoginException\"", wrong);

                var login = web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies", "-b", "su.cookies");
                Assert.Contains("\"userName\":\"SU\",\"repId\":1,\"isSuperUser\":true", login);
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("\"code\":\"English\",\"no\":2,\"isValid\":true},\"name\":\"English\"", web.Curl("api/administration/get-system-info", "-H", json, "-d", "[{}]", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.EndsWith("\r\n\r\nnull", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "other.cookies", "-b", "other.cookies"));
            }
        }

        [WebFact]
        public void ThePolledJobsAnswerForTheSignedInUser()
        {
            using (var web = new WebProgram())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                foreach (var job in new[] { "Reminders", "Tasks" })
                {
                    Assert.EndsWith("\r\n\r\n{\"jobs\":{}}", web.Curl("api/jobs/poll", "-H", json, "-d", "[{\"JobNames\":\"" + job + "\",\"LastPoll\":\"2026-01-01T00:00:00\"}]", "-b", "su.cookies"));
                }
            }
        }
    }
}
