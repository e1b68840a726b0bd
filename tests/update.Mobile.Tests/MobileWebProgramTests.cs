/*
 * Drives the mobile screens and the device service over HTTP against a freshly started web
 * program, through curl calls made by WebProgram.Curl. Screen and Service prepend the right path
 * and pass one cookie file for both reading and writing. A login made with one file name therefore
 * carries over to later requests using that name, and each test uses its own file. Service posts
 * its form fields URL-encoded, while the Ajax header asks screens for their partial result.
 * Assertions look for fragments of the raw responses, status lines included, that the sample data
 * is expected to produce.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using update.Server.Web.Tests;
using Xunit;

namespace update.Mobile.Tests
{
    /// <summary>
    /// The mobile screens (update.Mobile.Web at mobile/{controller}/{action}) and the iPad client's services (update.Mobile.Services at
    /// mobile.axd) as web/run starts them, on the sample configuration and the core stand-in's sample data (SU/crm).
    /// Each test starts its own web program.
    /// </summary>
    public sealed class MobileWebProgramTests : IDisposable
    {
        /// <summary>
        /// A header sent with screen requests that should be answered as an AJAX request.
        /// </summary>
        private const string Ajax = "X-Requested-With: XMLHttpRequest";
        /// <summary>
        /// Created with each test instance, so every test gets its own program; Dispose shuts it
        /// down.
        /// </summary>
        private readonly WebProgram _web = new WebProgram();

        public MobileWebProgramTests()
        {
            // A null Address means the program did not start, and Error then carries the reason
            // into the failure message.
            Assert.True(_web.Address != null, _web.Error);
        }

        public void Dispose()
        {
            _web.Dispose();
        }

        private string Screen(string cookies, string url, params string[] arguments)
        {
            // -c writes received cookies to the file and -b sends them back, so a session persists
            // across calls using the same file; any extra arguments come before the cookie
            // options.
            return _web.Curl("mobile/" + url, arguments.Length == 0 ? new[] { "-c", cookies, "-b", cookies } : Join(arguments, "-c", cookies, "-b", cookies));
        }

        private string Service(string cookies, string service, params string[] form)
        {
            // Each field becomes a --data-urlencode pair. {"A=1", "B=2"} gives --data-urlencode
            // A=1 --data-urlencode B=2, followed by the cookie options.
            var arguments = new string[form.Length * 2];
            for (var i = 0; i < form.Length; i++)
            {
                arguments[i * 2] = "--data-urlencode";
                arguments[i * 2 + 1] = form[i];
            }
            return _web.Curl("mobile.axd?Service=" + service, Join(arguments, "-c", cookies, "-b", cookies));
        }

        private static string[] Join(string[] first, params string[] second)
        {
            // Copies the first array, then the second after it; neither input is changed.
            var result = new string[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }

        [WebFact]
        public void StartScreenOpensForSuAndAWrongPasswordIsRefused()
        {
            Assert.Contains("name=\"Password\"", Screen("start.cookies", "home/login"));

            // A wrong password re-renders the login page with 200 and a validation summary, while
            // the right one redirects with 302.
            var wrong = Screen("start.cookies", "home/login", "-d", "UserName=SU&Password=wrong&Language=1");
            Assert.Contains("200 OK", wrong);
            Assert.Contains("validation-summary-errors", wrong);
            Assert.Contains("302 Found", Screen("start.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1"));

            // The cookie file now holds the login, so the start page opens with its dashboard tile
            // widget.
            var start = Screen("start.cookies", "home/index");
            Assert.Contains("200 OK", start);
            Assert.Contains("data-widget=\"View:/mobile/tiles?name=M_DASHBOARD\"", start);
        }

        [WebFact]
        public void SearchAndRecordSelectorRowsShowTheCompanysNameAndCity()
        {
            Screen("rows.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            // Result rows are expected to show the company name, a line break, then the city, both
            // in search and in the record selector.
            var search = Screen("rows.cookies", "search/result?infoAreaId=FI&term=Hamburg&fields=City", "-H", Ajax);
            Assert.Contains("<span class=\"content\">Nordwind Logistics</span>  <br />  <span class=\"content\">Hamburg</span>", search);
            var selector = Screen("rows.cookies", "recordselector/result?infoAreaId=FI&term=Acme&fields=Company", "-H", Ajax);
            Assert.Contains("<span class=\"content\">Acme Trading</span>  <br />  <span class=\"content\">Vienna</span>", selector);
        }

        [WebFact]
        public void TilesSearchRecordSelectorRecentlyUsedAndCalendarOpenOnTheSampleData()
        {
            Screen("screens.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            Assert.Contains("tileName=M_TILE_RECENT", Screen("screens.cookies", "tiles/index?name=M_DASHBOARD"));
            Assert.Contains("<h3>Recently used</h3>", Screen("screens.cookies", "tiles/tile?tileName=M_TILE_RECENT"));

            var search = Screen("screens.cookies", "search/result?infoAreaId=FI&term=Acme&fields=Company", "-H", Ajax);
            // Only the matching company's uid appears; record uids are written as info area and
            // record id separated by a semicolon.
            Assert.Contains("data-uid=\"FI;x0000000100000001\"", search);
            Assert.DoesNotContain("x0000000100000002", search);

            var selector = Screen("screens.cookies", "recordselector/result?infoAreaId=FI&term=Nord&fields=Company", "-H", Ajax);
            Assert.Contains("data-uid=\"FI;x0000000100000002\"", selector);
            Assert.Contains("/mobile/recordselector/select", selector);

            Assert.Contains("u8-record-list", Screen("screens.cookies", "recentlyused"));

            // The calendar page embeds the month view for the requested date; inside HTML the
            // ampersand is escaped as &amp;.
            Assert.Contains("View:/mobile/calendar/monthView?infoAreaId=MA&amp;date=2026-12-14", Screen("screens.cookies", "calendar?date=2026-12-14"));
            var month = Screen("screens.cookies", "calendar/monthView?infoAreaId=MA&date=2026-12-14", "-H", Ajax);
            Assert.Contains("December 2026", month);
            Assert.Contains("<th>Mon</th>", month);
            // The month view links each day back to itself with date and info area; this checks
            // the link for the month's last day.
            Assert.Contains("monthView?date=2026-12-31&amp;infoAreaId=MA\">31</a>", month);
        }

        [WebFact]
        public void CountingTileCountsTheCompaniesOfTheSampleData()
        {
            Screen("count.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            var tile = Screen("count.cookies", "tiles/tile?name=M_ALL_COMPANIES&tileName=M_TILE_COMPANIES", "-H", Ajax);
            // The counting tile shows the number of company records in the sample data, with its
            // footer label.
            Assert.Contains("<span class=\"value\">2</span>", tile);
            Assert.Contains("<span class=\"footer\">Companies</span>", tile);
        }

        [WebFact]
        public void AFavoriteAddedIsListedOnTheFavoritesScreen()
        {
            Screen("favorites.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");
            // Before adding, the contact record is not on the favorites screen.
            Assert.DoesNotContain("KP;x0000000100000001", Screen("favorites.cookies", "favorites"));

            // Favorites are added through a JSON API outside mobile/, using the same cookie file
            // to stay logged in.
            _web.Curl("api/favorites/add", "-H", "Content-Type: application/json", "-d", "[{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}]", "-c", "favorites.cookies", "-b", "favorites.cookies");

            var favorites = Screen("favorites.cookies", "favorites");
            Assert.Contains("data-uid=\"KP;x0000000100000001\"", favorites);
            Assert.Contains("Anna Berger", favorites);
            // A company record is expected on the list as well.
            Assert.Contains("data-uid=\"FI;x0000000100000002\"", favorites);
        }

        [WebFact]
        public void CalendarDayShowsTheRepsAppointmentsAndFreeTime()
        {
            Screen("appointments.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            // The view for this date is expected to list the appointments with their uids and the
            // day's free time, and to leave out the appointment named last.
            var day = Screen("appointments.cookies", "calendar/monthView?infoAreaId=MA&date=2026-01-12", "-H", Ajax);
            Assert.Contains("data-uid=\"MA;x0000000100000001\"", day);
            Assert.Contains("Project kick-off", day);
            Assert.Contains("Weekly sales meeting", day);
            Assert.Contains("Free 10:00 am - 06:00 pm", day);
            Assert.DoesNotContain("Delivery planning", day);
        }

        [WebFact]
        public void RepsSelectorListsTheActiveRepsAndSearchesThem()
        {
            Screen("reps.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            // Without a term the selector lists reps; the entries checked as absent are expected
            // not to be offered here.
            var selector = Screen("reps.cookies", "reps/search");
            Assert.Contains("data-rep-id=\"1\"", selector);
            Assert.Contains("Maria Huber", selector);
            Assert.DoesNotContain("Peter Alt", selector);
            Assert.DoesNotContain("Sales team", selector);

            // Posting a term narrows the list: the matching rep with id 2 is present and a
            // non-matching rep is not.
            var search = Screen("reps.cookies", "reps/search", "-H", Ajax, "-d", "term=Mar");
            Assert.Contains("data-rep-id=\"2\"", search);
            Assert.DoesNotContain("Super User", search);
        }

        [WebFact]
        public void MeetingParticipantShowsTheRepsAcceptanceOfTheAppointment()
        {
            Screen("meetings.cookies", "home/login", "-d", "UserName=SU&Password=crm&Language=1");

            // parentUid names the appointment as info area and record id separated by a semicolon.
            var participant = Screen("meetings.cookies", "meetings/participant?repId=2&parentUid=MA;x0000000100000001", "-H", Ajax);
            Assert.Contains("200 OK", participant);
            Assert.Contains("<span class=\"text\">Maria Huber</span>", participant);
            // The acceptance field carries its value as a catalog code written with a leading "#".
            Assert.Contains("name=\"participants.Acceptance\" value=\"#1\"", participant);
            Assert.Contains("Accepted", participant);
        }

        [WebFact]
        public void ClientDownloadsItsDataAndItsUploadedChangeShowsInTheCrudChannel()
        {
            // The device service logs in with form fields instead of the login screen; the cookie
            // file keeps that session for the following calls.
            Assert.Contains("\"authenticated\":true", Service("client.cookies", "Authenticate", "Username=SU", "Password=crm", "ClientVersion=1.0"));

            // Asks for the data model and record data in one response, which is expected to
            // include the company dataset and its records.
            var sync = Service("client.cookies", "Synchronization", "SyncDataModel=true", "SyncRecordData=true");
            Assert.Contains("\"datasetName\":\"Companies\"", sync);
            Assert.Contains("\"Acme Trading\"", sync);

            // A record is sent as the action, info area and record id joined by a dot, a list of
            // field-number and value pairs, and a list left empty here. The answer keys the saved
            // record under the same name, Record0.
            var save = Service("client.cookies", "SaveRecords", "RecordCount=1", "Record0=[\"Update\",\"FI.x0000000100000002\",[[8,\"Kiel\"]],[]]");
            Assert.Contains("{\"Record0\":[\"FI\",\"x0000000100000002\"", save);
            // A client from version 1.10 on (later than 1.4) sends zero-padded record keys.
            var padded = Service("client.cookies", "SaveRecords", "Version=1.10", "RecordCount=1", "Record0000=[\"Update\",\"FI.x0000000100000002\",[[8,\"Kiel\"]],[]]");
            Assert.Contains("{\"Record0000\":[\"FI\",\"x0000000100000002\"", padded);

            // The CRUD API reads field 8 of the updated record, which is expected to hold the
            // value the client saved.
            var read = _web.Curl("api/crud/read", "-H", "Content-Type: application/json", "-d", "[\"FI;x0000000100000002\",[\"8\"],null]", "-c", "client.cookies", "-b", "client.cookies");
            Assert.Contains("\"values\":{\"8\":\"Kiel\"}", read);
        }

        [WebFact]
        public void QlikViewTicketIsRequestedFromTheConfiguredServer()
        {
            // Binding to port 0 lets the system pick a free port, and stopping the listener frees
            // it for the HTTP listener below.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var qlikView = new HttpListener())
            {
                qlikView.Prefixes.Add("http://127.0.0.1:" + port + "/");
                qlikView.Start();
                // Answers only the first request, with an XML body carrying the ticket T1.
                qlikView.BeginGetContext(result =>
                {
                    var context = qlikView.EndGetContext(result);
                    var ticket = Encoding.UTF8.GetBytes("<Global><_retval_>T1</_retval_></Global>");
                    context.Response.OutputStream.Write(ticket, 0, ticket.Length);
                    context.Response.Close();
                }, null);
                // The configuration names the QlikView server; the client's request names none.
                using (var web = new WebProgram(editSettings: settings =>
                {
                    // The system configuration file sits in a system folder beside the base URI's
                    // directory. editSettings adds a server parameter to it that points at the
                    // local listener.
                    var file = Path.Combine(Path.GetDirectoryName(new Uri(settings.BaseURI).LocalPath), "system", "Config_0.xml");
                    var config = XDocument.Load(file);
                    config.Descendants("WebConfigParameterValue").First().AddAfterSelf(XElement.Parse(
                        "<WebConfigParameterValue Id='9901' ConfigId='0' VerticalId='0' Name='QlikView.Server'><Value>127.0.0.1:" + port + "</Value></WebConfigParameterValue>"));
                    config.Save(file);
                }))
                {
                    // Like Service, but against this second program and with its own cookie file.
                    Func<string[], string> service = form => web.Curl("mobile.axd?Service=Authenticate", form.SelectMany(f => new[] { "--data-urlencode", f }).Concat(new[] { "-c", "qlik.cookies", "-b", "qlik.cookies" }).ToArray());
                    Assert.Contains("\"authenticated\":true", service(new[] { "Username=SU", "Password=crm", "ClientVersion=1.0" }));

                    var answer = service(new[] { "Method=QlikViewAuthenticate", "documentname=Sales.qvw", "userlogin=su@crm.example" });
                    // The answer is expected to hold an address on the configured server carrying
                    // the ticket the listener returned.
                    Assert.Contains("127.0.0.1:" + port + "/QvAJAXZfc/Authenticate.aspx?type=html&webticket=T1", answer);
                }
            }
        }

        [WebFact]
        public void ClientFetchesADocument()
        {
            Service("document.cookies", "Authenticate", "Username=SU", "Password=crm", "ClientVersion=1.0");

            // Asks for a document record; the response should carry the file, its name in the
            // filename* form of RFC 5987 with the space encoded as %20.
            var document = Service("document.cookies", "Documents", "InfoAreaId=D1", "RecordId=x0000000100000003");
            Assert.Contains("200 OK", document);
            Assert.Contains("filename*=UTF-8''Letter%20template.txt", document);
            Assert.Contains("Dear customer of <<Company>>", document);
        }

        [WebFact]
        public void SyncLoggerReportsAFullSyncWhenTheClientMovesOn()
        {
            Service("logger.cookies", "Authenticate", "Username=SU", "Password=crm", "ClientVersion=1.0");
            // A full synchronization asks for every part; right after it, its report is not yet in
            // the log.
            Service("logger.cookies", "Synchronization", "SyncDataModel=true", "SyncCatalogs=true", "SyncConfiguration=true", "InvalidateCache=true", "SyncRecordData=true");
            Assert.DoesNotContain("Sync Type:  FullSync", _web.Log);

            // The next request, a save of zero records, is expected to make the logger write the
            // full sync report under the Performance category.
            Service("logger.cookies", "SaveRecords", "RecordCount=0");
            Assert.Contains("update.Mobile.Services.Performance", _web.Log);
            Assert.Contains("Sync Type:  FullSync", _web.Log);
        }
    }
}
