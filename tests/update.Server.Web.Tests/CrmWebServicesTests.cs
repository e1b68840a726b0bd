/*
 * Integration tests call the CRM's SOAP services of a running web program with curl and check the
 * XML, status and headers of the answers. Soap wraps a body in a SOAP 1.1 envelope and posts it
 * with the SOAPAction built from the operations namespace and the action. Login signs SU in for a
 * session id given in the call. Each test uses its own session id, so one shared program serves
 * them all. Two tests take the session id from a web cookie, showing that a SOAP login and logout
 * act on that same web session.
 */
using System;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// The CRM's SOAP web services (update.Crm.WebServices) in the web program as web/settings.xml starts it: the services with
    /// a WCF contract at crm/services/*.svc, the download services at crm/services/{service}; each call names its session id.
    /// </summary>
    public class CrmWebServicesTests : IClassFixture<CrmWebServicesTests.Program>
    {
        /// <summary>
        /// The class fixture: one program for all tests of the class, disposed after the last one.
        /// </summary>
        public sealed class Program : IDisposable
        {
            public readonly WebProgram Web = new WebProgram();

            public void Dispose()
            {
                Web.Dispose();
            }
        }

        /// <summary>
        /// The namespace of the operation elements and the prefix of every SOAPAction; the server
        /// matches both against its contracts.
        /// </summary>
        private const string Operations = "http://schema.vendor.example/crm/services/operations";
        private readonly WebProgram _web;

        public CrmWebServicesTests(Program program)
        {
            _web = program.Web;
            Assert.True(_web.Address != null, _web.Error);
        }

        /// <summary>Posts a SOAP envelope with the body to the service's address; returns headers and body of the answer.</summary>
        private string Soap(string service, string action, string body)
        {
            // The SOAPAction value is quoted, as SOAP 1.1 writes it; for the download services the
            // action is just the operation name.
            return _web.Curl("crm/services/" + service, "-H", "Content-Type: text/xml; charset=utf-8", "-H", "SOAPAction: \"" + Operations + "/" + action + "\"",
                "--data-binary", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + body + "</s:Body></s:Envelope>");
        }

        /// <summary>
        /// The id is any text the caller picks; the services tie the login to that id, so later
        /// calls that name it run as SU.
        /// </summary>
        private string Login(string sessionId, string password)
        {
            return Soap("Authentication.svc", "IAuthenticationWebService/Login", "<Login xmlns=\"" + Operations + "\"><sessionId>" + sessionId + "</sessionId>" +
                "<request xmlns:d=\"http://schema.vendor.example/suite.eight/data\"><d:Password>" + password + "</d:Password><d:UserName>SU</d:UserName></request></Login>");
        }

        [WebFact]
        public void LoginAndLogoutHoldForTheWebSessionOfTheSessionId()
        {
            // who-am-i without a cookie opens a web session and curl saves its cookie; with -c the
            // answer headers carry Set-Cookie.
            var cookie = _web.Curl("api/authentication/who-am-i", "-d", "", "-c", "web.cookies");
            // The session id is the 24 characters after the 11 characters of u8.session= in the
            // Set-Cookie header.
            var sessionId = cookie.Substring(cookie.IndexOf("u8.session=", StringComparison.Ordinal) + 11, 24);

            var login = Login(sessionId, "crm");
            Assert.Contains("<d4p1:IsSuperUser>true</d4p1:IsSuperUser>", login);
            Assert.Contains("<d4p1:UserName>SU</d4p1:UserName>", login);
            // After the SOAP login, the web session behind that cookie reports SU as well.
            Assert.Contains("\"userName\":\"SU\"", _web.Curl("api/authentication/who-am-i", "-d", "", "-b", "web.cookies"));

            Assert.Contains("<LogoutResponse", Soap("Authentication.svc", "IAuthenticationWebService/Logout", "<Logout xmlns=\"" + Operations + "\"><sessionId>" + sessionId + "</sessionId></Logout>"));
            // After logout, who-am-i on the same cookie answers with the body null.
            Assert.EndsWith("\r\n\r\nnull", _web.Curl("api/authentication/who-am-i", "-d", "", "-b", "web.cookies"));
        }

        [WebFact]
        public void AWrongPasswordIsRefusedWithASoapFault()
        {
            // The session id wrong-password is only a label; the refusal comes from the password.
            var login = Login("wrong-password", "wrong");

            Assert.Contains("500 Internal Server Error", login);
            Assert.Contains("<s:Fault>", login);
            Assert.DoesNotContain("<LoginResult", login);
        }

        [WebFact]
        public void TheQueryServiceExecutesAStatementOnTheSampleData()
        {
            Login("query", "crm");

            // MaxRows caps the result at 10 rows; the statement selects companies whose city is
            // Vienna.
            var result = Soap("Query.svc", "IQueryWebService/Execute", "<Execute xmlns=\"" + Operations + "\"><sessionId>query</sessionId>" +
                "<request xmlns:d=\"http://schema.vendor.example/eight/data\"><d:ExecutionParameters><MaxRows xmlns=\"http://schema.update.com/update.eight/data\">10</MaxRows></d:ExecutionParameters><d:Statement>select (Company, City) from (FI) where (City=&apos;Vienna&apos;)</d:Statement></request></Execute>");

            Assert.Contains("<d4p1:Value>Acme Trading</d4p1:Value>", result);
            Assert.Contains("<RecordId>x0000000100000001</RecordId>", result);
            // Nordwind, another company of the sample data, must be filtered out by the city
            // condition.
            Assert.DoesNotContain("Nordwind", result);
        }

        [WebFact]
        public void TheApplicationServiceGivesTheVersionOfTheCrm()
        {
            Login("application", "crm");

            var version = Soap("Application.svc", "IApplicationWebService/GetVersion", "<GetVersion xmlns=\"" + Operations + "\"><sessionId>application</sessionId></GetVersion>");

            Assert.Contains("<d4p1:ApplicationType>CrmSpa</d4p1:ApplicationType>", version);
            Assert.Contains("<d5p1:Code>English</d5p1:Code>", version);
        }

        [WebFact]
        public void TheReportingServiceRunsAReportOfTheReportsFolderAsADownload()
        {
            Login("reporting", "crm");

            // Reporting has no .svc address and its body carries no namespace; the report named is
            // read from the reports folder.
            var report = Soap("Reporting", "ExecuteReport", "<ExecuteReport><sessionId>reporting</sessionId><reportName>Companies.xml</reportName></ExecuteReport>");

            Assert.Contains("200 OK", report);
            Assert.Contains("Content-Disposition: attachment", report);
            Assert.Contains("<FI><Company>Acme Trading</Company><City>Vienna</City>", report);
            // A report name that climbs out of the reports folder is answered with a fault instead
            // of a file.
            Assert.Contains("<s:Fault>", Soap("Reporting", "ExecuteReport", "<ExecuteReport><sessionId>reporting</sessionId><reportName>../../settings.xml</reportName></ExecuteReport>"));
        }

        [WebFact]
        public void TheODataServiceListsTheInfoAreasToTheSignedInWebSession()
        {
            // Without a login the OData service fails with 500, but the call leaves a session
            // cookie in odata.cookies.
            Assert.Contains("500 Internal Server Error", _web.Curl("crm/services/odata/", "-c", "odata.cookies"));
            var cookies = System.IO.File.ReadAllText(System.IO.Path.Combine(_web.Folder, "odata.cookies"));
            // In curl's cookie file the name is followed by a tab, so skipping 11 characters past
            // the start of u8.session reaches the 24-character id.
            Login(cookies.Substring(cookies.IndexOf("u8.session", StringComparison.Ordinal) + 11, 24), "crm");

            var service = _web.Curl("crm/services/odata/", "-b", "odata.cookies");

            // Once signed in, the same cookie gets the Atom service document, with one collection
            // per info area.
            Assert.Contains("Content-Type: application/atomsvc+xml", service);
            Assert.Contains("<collection href=\"Company\"><atom:title>Company</atom:title></collection>", service);
        }
    }
}
