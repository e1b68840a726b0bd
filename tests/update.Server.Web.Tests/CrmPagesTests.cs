/*
 * Drives one running web program, shared by the whole class through IClassFixture, with curl
 * requests sent through WebProgram.Curl. The tests assert on the raw answer text (status lines,
 * headers, embedded script variables) or on body bytes. Each test uses its own cookie jar file
 * name, so sessions never mix. Login opens crm/start with a jar and then posts JSON credentials to
 * the login API with the same jar. Download and Location cut headers, bodies and redirect targets
 * out of raw answers. One test starts a second WebProgram whose settings callback adds a user
 * without super-user rights to the sample data before startup.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// One web program, as web/settings.xml starts it, for the CRM pages and handlers of web/crm, web/server and the
    /// e-mail tracker (user SU/crm on the core stand-in's sample data).
    /// </summary>
    public sealed class CrmPagesProgram : IDisposable
    {
        /// <summary>
        /// This is created once with the fixture and disposed with it, so every test of the class
        /// shares one server, its folder and its session files.
        /// </summary>
        public WebProgram Program { get; } = new WebProgram();

        public void Dispose() => Program.Dispose();
    }

    public class CrmPagesTests : IClassFixture<CrmPagesProgram>
    {
        /// <summary>
        /// (byte)(i * 7) wraps modulo 256, so for example i = 37 gives 259, stored as 3. The data
        /// holds every byte value, including zero and CR/LF, so a byte-for-byte comparison catches
        /// any text conversion on the way.
        /// </summary>
        private static readonly byte[] Content = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();

        private readonly WebProgram _web;

        public CrmPagesTests(CrmPagesProgram program)
        {
            _web = program.Program;
            // A null Address means the program did not start, and its Error text becomes the
            // failure message.
            Assert.True(_web.Address != null, _web.Error);
        }

        [WebFact]
        public void TheStartPagesRenderTheApplicationForANewUser()
        {
            // No login has happened yet, so the start page must render for an anonymous session
            // with only the page route value.
            var start = Get("crm/start", "start.cookies");
            Assert.Contains("200 OK", start);
            Assert.Contains("var route = {\"routeData\":{\"tokens\":{},\"values\":{\"page\":\"start\"}}}", start);
            // The login reuses start.cookies, so the pages below open in the session that
            // crm/start began.
            Login("start.cookies");

            var main = Get("crm/Main.aspx", "start.cookies");
            Assert.Contains("200 OK", main);
            Assert.Contains("<h1>CRM web</h1>", main);
            Assert.Contains("var headerHotKeys=", main);
            Assert.Contains("SDK - HelloWorld</title>", Get("sdk/hello_world", "start.cookies"));
            Assert.Contains("200 OK", Get("unsupported", "start.cookies"));
            Assert.Contains("var baseUrl=", Get("server/start", "start.cookies"));
        }

        [WebFact]
        public void TheStartOpenedAfterALoginKeepsTheLogin()
        {
            // Here the login API is called first, before crm/start. The later who-am-i call shows
            // that opening the start page afterwards did not drop the login. An empty -d still
            // makes curl send a POST.
            Assert.Contains("\"userName\":\"SU\"", Curl("api/authentication/login", "spa.cookies", "-H", "Content-Type: application/json", "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]"));
            Assert.Contains("200 OK", Get("crm/start", "spa.cookies"));
            Assert.Contains("\"userName\":\"SU\"", Curl("api/authentication/who-am-i", "spa.cookies", "-d", ""));
        }

        [WebFact]
        public void WithoutALoginAPageGoesToTheLoginAndUnknownOrFailingPagesToTheErrorPage()
        {
            var main = Get("crm/Main.aspx", "anonymous.cookies");
            // Without a login, a page answers 302 with an absolute login URL built from the
            // program's address.
            Assert.Contains("302 Found", main);
            Assert.Contains("Location: " + _web.Address + "crm/login", main);

            var unknown = Get("crm/NoSuchPage.aspx", "anonymous.cookies");
            // An unknown page redirects to a site-relative error URL with a query.
            Assert.Contains("Location: /crm/error?", unknown);

            Login("error.cookies");
            var failing = Get("crm/ProcessContinue.aspx?Name=NoSuchContinue", "error.cookies");
            // The failing page answers with a redirect, and Location turns its target into a path
            // that Get can follow.
            var error = Get(Location(failing), "error.cookies");
            Assert.Contains("200 OK", error);
            Assert.Contains("<span id=\"_errorMessage\">The 'ProcessContinue' configuration 'NoSuchContinue' was not found.</span>", error);
        }

        [WebFact]
        public void AnAdministrationPageOpensForTheSuperUserAndGoesToTheLoginForAnotherUser()
        {
            Login("admin.cookies");
            Assert.Contains("<title>Administration</title>", Get("crm/BaseAdminPage.aspx", "admin.cookies"));

            // Maria Huber (rep 2, given the person of SU) logs in as MH with the password crm; MH is no super user.
            using (var web = new WebProgram(editSettings: settings =>
            {
                // The settings document's BaseURI locates the web folder, and the sample data lies
                // in bin/data/crm-data.xml below it.
                var file = Path.Combine(Path.GetDirectoryName(new Uri(settings.BaseURI).LocalPath), "bin", "data", "crm-data.xml");
                var data = XDocument.Load(file);
                var users = data.Root.Element("users");
                // Adding an attribute that already has a parent copies it. The new user therefore
                // gets the first user's password, which the login below gives as crm.
                users.Add(new XElement("user", new XAttribute("name", "MH"), users.Element("user").Attribute("password"), new XAttribute("repId", 2), new XAttribute("repName", "Maria Huber")));
                // Single throws unless exactly one ID record with id 0-2 exists. Fields 62 and 63
                // are set to 1 on that record.
                data.Root.Descendants("record").Single(r => (string)r.Attribute("area") == "ID" && (string)r.Attribute("id") == "0-2")
                    .Add(new XElement("value", new XAttribute("field", 62), 1), new XElement("value", new XAttribute("field", 63), 1));
                data.Save(file);
            }))
            {
                // This calls web.Curl directly with its own -b/-c jar, because the class helpers
                // are bound to the shared _web.
                web.Curl("crm/start", "-b", "mh.cookies", "-c", "mh.cookies");
                Assert.Contains("\"isSuperUser\":false", web.Curl("api/authentication/login", "-b", "mh.cookies", "-c", "mh.cookies", "-H", "Content-Type: application/json", "-d", "[{\"UserName\":\"MH\",\"Password\":\"crm\"}]"));
                var admin = web.Curl("crm/BaseAdminPage.aspx", "-b", "mh.cookies", "-c", "mh.cookies");
                // A logged-in user without super-user rights is sent to the login rather than
                // shown the administration page.
                Assert.Contains("302 Found", admin);
                Assert.Contains("Location: " + web.Address + "crm/login", admin);
                Assert.DoesNotContain("<title>Administration</title>", admin);
            }
        }

        [WebFact]
        public void QueryShowsTheQueryAndRedirectRedirectsOrWarns()
        {
            Login("query.cookies");
            Assert.Contains("var query={\"name\":\"Companies\"", Get("crm/Query.aspx?Query=Companies", "query.cookies"));

            // A relative URL is resolved under /crm and answered with a 302.
            var inside = Get("crm/Redirect.aspx?URL=Main.aspx", "query.cookies");
            Assert.Contains("302 Found", inside);
            Assert.Contains("Location: /crm/Main.aspx", inside);

            // An absolute URL to another site is not redirected. A warning page with a plain link
            // comes back instead.
            var outside = Get("crm/Redirect.aspx?URL=http://example.org/x", "query.cookies");
            Assert.Contains("<p class=\"warning\">This link leads to another site: http://example.org/x.", outside);
            Assert.Contains("<a href=\"http://example.org/x\">", outside);
        }

        [WebFact]
        public void RecordPagesLinkAPersonAndReadItsCompany()
        {
            Login("records.cookies");
            // uid separates area and id with a dot, and linkUid with a slash. The page reports the
            // person's uid back.
            Assert.Contains("var uid={\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}", Get("crm/WizardLinkRecord.aspx?uid=KP.x0000000100000001&linkUid=FI/x0000000100000002", "records.cookies"));

            // The company found for the person comes back with area and id joined by a semicolon.
            Assert.Contains("id=\"ParentRecordUid\" value=\"FI;x0000000100000002\"", Get("crm/WizardGetParentRecord.aspx?ParentInfoArea=FI&uid=KP.x0000000100000001", "records.cookies"));
            // The tree is rooted at the person's company (FI), not at the person, and
            // ExpandLevel=2 arrives as expandLevel.
            Assert.Contains("var relationTreeViewParams={\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"},\"expandLevel\":2,", Get("crm/RelationTree.aspx?uid=KP.x0000000100000001&RelationTreeType=RelationshipOnly&ExpandLevel=2", "records.cookies"));
        }

        [WebFact]
        public void ProcessPagesFeedTheirUnitsAndMessageListsItsTexts()
        {
            Login("process.cookies");
            Assert.Contains("var model={\"processAsk\":{\"name\":\"SampleAsk\",\"description\":\"Sample question\"}}", Get("crm/ProcessAsk.aspx?Name=SampleAsk", "process.cookies"));
            Assert.Contains("var processContinue={\"processContinue\":{\"unitId\":1,\"name\":\"SampleContinue\"}}", Get("crm/ProcessContinue.aspx?Name=SampleContinue", "process.cookies"));

            // Message lists the keys failed and done, with error: marking the first. Each text
            // comes from the query parameter of that name, and {failed} inside done is replaced by
            // failed's text. NumberedList gives an ol whose first item has class Error and second
            // class Normal.
            var message = Get("crm/Message.aspx?Message=error:failed,done&failed=Not+saved&done=Saved+after+{failed}&Style=NumberedList", "process.cookies");
            Assert.Contains("alt=\"Error\"", message);
            Assert.Contains("<ol><li class=\"Error\">Not saved</li><li class=\"Normal\">Saved after Not saved</li></ol>", message);
        }

        [WebFact]
        public void AFileUploadLandsInTheSessionAndAnUploadedFileDownloads()
        {
            Login("files.cookies");
            // The file goes into _web.Folder, where curl resolves relative names such as
            // @upload.bin and the cookie jars.
            File.WriteAllBytes(Path.Combine(_web.Folder, "upload.bin"), Content);
            Assert.Contains("{\"response\":{\"fileName\":\"upload.bin\"}}", Curl("crm/FileUpload.aspx", "files.cookies", "-H", "Accept: application/json", "-F", "file=@upload.bin"));
            // The session folder's name is not known here, so the whole sessions tree is searched.
            // Assert.Single requires exactly one stored upload.
            var uploaded = Directory.GetFiles(Path.Combine(_web.Folder, "App_Data", "temp", "sessions"), "upload.bin", SearchOption.AllDirectories);
            Assert.Equal(Content, File.ReadAllBytes(Assert.Single(uploaded)));
            // A GET on the upload handler is refused with 405.
            Assert.Contains("405", Get("crm/FileUpload.aspx", "files.cookies"));

            Directory.CreateDirectory(Path.Combine(_web.Folder, "App_Data", "upload"));
            // The uploaded copy is placed in App_Data/upload, the folder FileDownload serves its
            // Filename from.
            File.Copy(uploaded[0], Path.Combine(_web.Folder, "App_Data", "upload", "report.bin"));
            var download = Download("crm/FileDownload.aspx?Filename=report.bin", "files.cookies", out var headers);
            // The file name is sent in the UTF-8 filename* form of Content-Disposition.
            Assert.Contains("Content-Disposition: attachment; filename*=UTF-8''report.bin", headers);
            Assert.Equal(Content, download);
        }

        [WebFact]
        public void MailMergeDocumentsUploadAndDownload()
        {
            Login("mailmerge.cookies");
            File.WriteAllBytes(Path.Combine(_web.Folder, "letter.docx"), Content);
            // --data-binary sends the file's bytes unchanged as the raw body. -d would drop CR and
            // LF bytes from the data.
            Assert.Contains("200 OK", Curl("crm/MailMergeUpload.aspx?file=letter.docx", "mailmerge.cookies", "-H", "Content-Type: application/octet-stream", "--data-binary", "@letter.docx"));
            Assert.Equal(Content, File.ReadAllBytes(Path.Combine(_web.Folder, "App_Data", "upload", "mailmerge", "letter.docx")));

            Directory.CreateDirectory(Path.Combine(_web.Folder, "App_Data", "download", "mailmerge"));
            File.WriteAllBytes(Path.Combine(_web.Folder, "App_Data", "download", "mailmerge", "template.docx"), Content);
            Assert.Equal(Content, Download("crm/MailMergeDownload.aspx?file=template.docx", "mailmerge.cookies", out _));
            // With an unknown jar there is no session, and the download answers 403 instead of
            // redirecting to the login.
            Assert.Contains("403 Forbidden", Get("crm/MailMergeDownload.aspx?file=template.docx", "none.cookies"));
        }

        [WebFact]
        public void TheFormatEditFormSavesAFormatThatTheFormatsChannelReturns()
        {
            Login("formats.cookies");
            var page = Get("crm/FormatEdit.aspx?FormatAlias=Mailing", "formats.cookies");
            Assert.Contains("<form method=\"post\" action=\"../api/formats/write-xml\">", page);
            Assert.Contains("name=\"options.FormatOwnerAlias\" value=\"Mailing\"", page);

            // --data-urlencode encodes the XML's markup and quotes. FormatOwnerUid is sent empty,
            // so only the alias names the owner.
            var saved = Curl("api/formats/write-xml", "formats.cookies",
                "--data-urlencode", "formatXml=<FormatDefinition type=\"1\" name=\"Query\"><FormatHeader><Name>Sample format</Name></FormatHeader><Query /></FormatDefinition>",
                "--data-urlencode", "options.FormatOwnerUid=", "--data-urlencode", "options.FormatOwnerAlias=Mailing");
            // The prefix {"recordId":" is 13 characters long, so +13 lands on the first character
            // of the id. The id is 17 characters, like x0000000100000001 (x plus 16 digits).
            var recordId = saved.Substring(saved.IndexOf("{\"recordId\":\"", StringComparison.Ordinal) + 13, 17);
            Assert.Contains("{\"format\":{\"name\":\"Sample format\"", Curl("api/formats/read", "formats.cookies", "-d", "recordId=" + recordId));
        }

        [WebFact]
        public void TheEmailTrackerAnswersItsImage()
        {
            // No login is done here, so the tracker image has to answer a session that was never
            // logged in.
            var image = Download("EmailTracker.ashx?emailMessageHash=0123abcd", "tracker.cookies", out var headers);
            Assert.Contains("Content-Type: image/png", headers);
            // The body must equal images/transparent.png in the program's folder byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_web.Folder, "images", "transparent.png")), image);
        }

        /// <summary>A new user: opens the application's start (its session becomes the application's), then logs in.</summary>
        private void Login(string cookies)
        {
            // Opening the start page first makes the jar's session the application's before the
            // credentials are posted.
            Get("crm/start", cookies);
            Assert.Contains("\"userName\":\"SU\"", Curl("api/authentication/login", cookies, "-H", "Content-Type: application/json", "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]"));
        }

        private string Get(string url, string cookies) => Curl(url, cookies);

        /// <summary>
        /// -g stops curl from globbing, so braces and brackets in URLs (such as {failed}) go
        /// through literally. -b and -c name the same jar, so each call reads and updates its
        /// cookies.
        /// </summary>
        private string Curl(string url, string cookies, params string[] arguments)
            => _web.Curl(url, new[] { "-g", "-b", cookies, "-c", cookies }.Concat(arguments).ToArray());

        /// <summary>The body of the answer as bytes; its headers go to <paramref name="headers"/>.</summary>
        private byte[] Download(string url, string cookies, out string headers)
        {
            // The whole answer, headers first, is written to download.bin in _web.Folder.
            Curl(url, cookies, "-o", "download.bin");
            var answer = File.ReadAllBytes(Path.Combine(_web.Folder, "download.bin"));
            // ASCII decoding maps each byte to one character, so a character index is also a byte
            // index. If the blank line starts at 116, end is 120, the first body byte.
            var end = Encoding.ASCII.GetString(answer).IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4;
            headers = Encoding.ASCII.GetString(answer, 0, end);
            Assert.Contains("200 OK", headers);
            return answer.Skip(end).ToArray();
        }

        private string Location(string answer)
        {
            // Single requires exactly one Location header in the answer.
            var location = answer.Split(new[] { "\r\n" }, StringSplitOptions.None).Single(l => l.StartsWith("Location: ", StringComparison.Ordinal));
            // Removing "Location: /" leaves a site-relative path such as crm/error?…, which Get
            // and Curl accept.
            return location.Substring("Location: /".Length);
        }
    }
}
