/*
 * Sends end-to-end requests with curl to one web program shared by all tests through the class
 * fixture. Each test logs in with its own cookie file in the program's folder. Every request goes
 * through Curl, which always adds that cookie jar. Download splits the headers off a saved answer,
 * and PageText pulls the text operators out of a PDF. The e-mail test answers the program's
 * Exchange calls with an in-process HTTP listener and checks the requests it recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// Documents, mail merge, reports and e-mail in the web program as web/settings.xml starts it (user SU/crm on the core
    /// stand-in's sample data): a document uploaded to a record comes back byte for byte through the SOAP and mobile document
    /// services; a mail merge hands out its template and stores the merged document; the XSLT and PDF (update.PlugIns.Reporting.Pdf) reports;
    /// an e-mail goes out through the Exchange web services at the settings' MailServer, which a small EWS endpoint of this
    /// test answers.
    /// </summary>
    public class CrmDocumentsTests : IClassFixture<CrmDocumentsTests.Program>
    {
        /// <summary>
        /// The fixture holding the one WebProgram of the class; it is disposed after the last test.
        /// </summary>
        public sealed class Program : IDisposable
        {
            public readonly WebProgram Web = new WebProgram();

            public void Dispose()
            {
                Web.Dispose();
            }
        }

        private const string Json = "Content-Type: application/json";
        /// <summary>
        /// 3000 bytes, each i*13 modulo 256 (byte 20 is 260-256 = 4). The pattern repeats every 256
        /// bytes and is not text, so any lost or converted byte breaks equality on the way back.
        /// </summary>
        private static readonly byte[] Content = Enumerable.Range(0, 3000).Select(i => (byte)(i * 13)).ToArray();
        private readonly WebProgram _web;

        public CrmDocumentsTests(Program program)
        {
            _web = program.Web;
            // Address is null when the program did not start; its Error then becomes the failure
            // message of every test.
            Assert.True(_web.Address != null, _web.Error);
        }

        [WebFact]
        public void ADocumentUploadedToACompanyIsListedAndReadBackByteForByte()
        {
            Login("upload.cookies");
            // curl resolves @offer.pdf relative to the program's folder, so the file is written
            // there.
            File.WriteAllBytes(Path.Combine(_web.Folder, "offer.pdf"), Content);
            // The company link is JSON escaped into the query string; the -g that Curl adds keeps
            // curl from reading the braces as URL globs.
            var link = Uri.EscapeDataString("{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\",\"linkId\":-1}");
            var upload = Curl("crm/DocumentUpload.ashx?DocumentInfoAreaId=D1&linkUid=" + link, "upload.cookies", "-H", "Accept: application/json", "-F", "file=@offer.pdf;type=application/pdf");
            Assert.Contains("\"documentName\":\"offer.pdf\",\"contentType\":\"application/pdf\"", upload);
            Assert.Contains("\"sizeInBytes\":3000", upload);
            // The document key is an A followed by digits and dashes, taken from the upload
            // answer.
            var key = Regex.Match(upload, "\"documentKey\":\"(A[0-9-]+)\"").Groups[1].Value;

            var list = Curl("api/list/get", "upload.cookies", "-H", Json, "-d", "[{\"infoAreaId\":\"D1\",\"link\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\",\"linkId\":-1},\"maxRows\":10}]");
            Assert.Contains("\"numberOfRows\":1", list);
            Assert.Contains("\"offer.pdf\"", list);

            // The SOAP service takes the session id as an element of the body, read from the
            // cookie file.
            var soap = Download("crm/services/Documents", "upload.cookies", out var headers, "-H", "Content-Type: text/xml; charset=utf-8", "--data-binary",
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><LoadDocumentByKey><sessionId>" + SessionId("upload.cookies") +
                "</sessionId><documentKey>" + key + "</documentKey></LoadDocumentByKey></s:Body></s:Envelope>");
            Assert.Contains("Content-Type: application/pdf", headers);
            Assert.Equal(Content, soap);
            // The mobile service returns the same bytes for the same key.
            Assert.Equal(Content, Download("mobile.axd?Service=Documents&DocumentKey=" + key, "upload.cookies", out _));

            // An info area that holds no documents is refused with a 500 whose text names the
            // area.
            var refused = Curl("crm/DocumentUpload.ashx?DocumentInfoAreaId=FI", "upload.cookies", "-H", "Accept: application/json", "-F", "file=@offer.pdf");
            Assert.Contains("500 Internal Server Error", refused);
            Assert.Contains("DocumentInfoAreaId: 'FI' is not a document info area.", refused);
        }

        [WebFact]
        public void AMailMergeHandsOutItsTemplateAndStoresTheMergedDocument()
        {
            Login("merge.cookies");
            // The arguments are the record to merge and the document group and number of the
            // template.
            var merge = Curl("api/mail-merge/execute", "merge.cookies", "-H", Json, "-d", "[{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"},{\"documentGroupName\":\"Letters\",\"documentNo\":\"1\"}]");
            Assert.Contains("\"mailingFormatName\":\"Letter\"", merge);
            Assert.Contains("\"values\":[\"Nordwind Logistics\",\"Hamburg\"],\"tableCaption\":\"Nordwind Logistics, Hamburg\"", merge);
            Assert.Contains("<Column>Company</Column>", merge);
            Assert.Contains(">Nordwind Logistics</Cell>", merge);
            // The template is downloaded unmerged, with its placeholder still in it.
            Assert.Equal("Dear customer of <<Company>>,\nthank you for your order.\n", Encoding.UTF8.GetString(Download("crm/MailMergeDownload.aspx?file=A1-3.txt", "merge.cookies", out _)));

            // The hex .txt name handed out by execute; both the upload page and complete must use
            // it.
            var upload = Regex.Match(merge, "\"uploadFileName\":\"([0-9a-f]+\\.txt)\"").Groups[1].Value;
            File.WriteAllBytes(Path.Combine(_web.Folder, "merged.txt"), Content);
            // --data-binary @merged.txt sends the file's bytes unchanged.
            Assert.Contains("200 OK", Curl("crm/MailMergeUpload.aspx?file=" + upload, "merge.cookies", "-H", "Content-Type: application/octet-stream", "--data-binary", "@merged.txt"));
            var complete = Curl("api/mail-merge/complete", "merge.cookies", "-H", Json, "-d", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"},\"uploadFileName\":\"" + upload +
                "\",\"documentName\":\"Letter Nordwind.txt\",\"mailingFormatRecordId\":\"x0000000100000001\"}]");
            // The keyword matches the mailing format named by execute, and the size shows that all
            // 3000 bytes were stored.
            Assert.Contains("\"documentName\":\"Letter Nordwind.txt\",\"contentType\":\"text/plain\",\"keyword\":\"Letter\",\"sizeInBytes\":3000", complete);
            var key = Regex.Match(complete, "\"documentKey\":\"(A[0-9-]+)\"").Groups[1].Value;
            Assert.Equal(Content, Download("mobile.axd?Service=Documents&DocumentKey=" + key, "merge.cookies", out _));

            // The uploaded file is taken; it cannot complete a second document.
            Assert.Contains("has not been uploaded.", Curl("api/mail-merge/complete", "merge.cookies", "-H", Json, "-d", "[{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"},\"uploadFileName\":\"" + upload + "\"}]"));
        }

        [WebFact]
        public void ReportsAreTransformedToHtmlAndToPdf()
        {
            Login("report.cookies");
            // argumentValues filters by country, so only companies of that country appear.
            var austria = Report("report.cookies", "ReportingChannel.Report", "request", "{\"fileName\":\"CompaniesList.xml\",\"argumentValues\":{\"Country\":\"Austria\"}}");
            Assert.Contains("<td>Acme Trading</td>", austria);
            Assert.DoesNotContain("Nordwind", austria);
            // Without arguments the report counts all companies.
            Assert.Contains("<p>2 companies</p>", Report("report.cookies", "ReportingChannel.Report", "request", "{\"fileName\":\"CompaniesList.xml\"}"));
            // -i includes the headers, which show the content type of the RPC answer for an XSLT
            // report.
            Assert.Contains("Content-Type: text/html", Curl("api/rpc", "report.cookies", "-i", "-H", Json, "-d",
                "{\"n\":\"ReportingChannel.Report\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"request\",\"v\":{\"fileName\":\"CompaniesList.xml\"}}]}"));

            // -o saves the answer with its headers to companies.pdf. PageText ignores the headers
            // because it starts at each compressed stream.
            Curl("api/rpc", "report.cookies", "-H", Json, "-o", "companies.pdf", "-d",
                "{\"n\":\"ReportingChannel.Report\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"request\",\"v\":{\"fileName\":\"CompaniesPdf.xml\",\"argumentValues\":{\"Country\":\"Germany\"}}}]}");
            var pdf = File.ReadAllBytes(Path.Combine(_web.Folder, "companies.pdf"));
            var body = Encoding.ASCII.GetString(pdf);
            Assert.Contains("Content-Type: application/pdf", body);
            // PDF string syntax escapes parentheses with a backslash, so the country in
            // parentheses shows up escaped inside the text operator.
            Assert.Contains("(Nordwind Logistics, Hamburg \\(Germany\\))", PageText(pdf));

            // Saving a query returns its format URI; the query report below then runs the saved
            // query by name.
            Assert.Contains("update://crm/formats/query/", Curl("api/query/save", "report.cookies", "-H", Json, "-d", "[\"select (FirstName, LastName) from (KP)\",{\"name\":\"Persons\"}]"));
            var queries = Report("report.cookies", "ReportingChannel.ReportQueries", "queryNames", "[\"Persons\"]");
            Assert.Contains("<h2>Persons</h2>", queries);
            Assert.Contains("<td>Anna</td>", queries);
            // A missing report file shows up as the file-not-found message in the answer.
            Assert.Contains("Could not find file", Report("report.cookies", "ReportingChannel.Report", "request", "{\"fileName\":\"NoSuchReport.xml\"}"));
        }

        [WebFact]
        public void AnEmailWithItsDocumentsGoesOutThroughExchange()
        {
            // The prefix must be the settings' MailServer, and only this mailbox is accepted.
            using (var exchange = new ExchangeEndpoint("http://127.0.0.1:14590/EWS/", "anna.berger@example.com"))
            {
                Login("mail.cookies");
                // Links a document to the person; the message below must then list it as an
                // attachment.
                Curl("api/documents/create-document-link", "mail.cookies", "-H", Json, "-d", "[{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"},\"x0000000100000001\"]");
                var message = Curl("api/email/get-message", "mail.cookies", "-H", Json, "-d", "[{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"},{}]");
                // The emailMessage object is cut out of the answer as text so that it can be sent
                // back unchanged: 16 is the length of {"emailMessage":, and the object ends before
                // ,"urls":.
                var emailMessage = message.Substring(message.IndexOf("{\"emailMessage\":", StringComparison.Ordinal) + 16);
                emailMessage = emailMessage.Substring(0, emailMessage.IndexOf(",\"urls\":", StringComparison.Ordinal));
                Assert.Contains("\"name\":\"austria.png\"", emailMessage);

                // A successful send answers with an empty body, so the output ends at the header
                // terminator.
                Assert.EndsWith("\r\n\r\n", Curl("api/email/send", "mail.cookies", "-H", Json, "-d", "[" + emailMessage + ",{\"validate\":true}]"));
                // Single also proves that only one CreateItem went out for this send.
                var sent = exchange.Requests.Single(r => r.Contains("<CreateItem"));
                Assert.Contains("<PrimarySmtpAddress>anna.berger@example.com</PrimarySmtpAddress>", sent);
                Assert.Contains("<Subject>Anna Berger</Subject>", sent);
                Assert.Contains("<Name>austria.png</Name><Content>iVBORw0KGgo", sent);

                // Exchange refuses to act for a mailbox it does not know.
                Assert.Contains("Failed to send email.", Curl("api/email/send", "mail.cookies", "-H", Json, "-d",
                    "[{\"subject\":\"Hi\",\"body\":\"x\",\"from\":{\"__type\":\"EmailUserParticipant\",\"emailAddress\":\"nobody@crm.example\"}," +
                    "\"recipients\":[{\"__type\":\"EmailParticipantBase\",\"emailAddress\":\"info@acme.example\"}]},{\"validate\":true}]"));
                // The refused mailbox added no CreateItem, so there is still exactly one.
                Assert.Single(exchange.Requests, r => r.Contains("<CreateItem"));
            }
        }

        /// <summary>An EWS endpoint for one mailbox: the folder of that mailbox is found, messages are taken; other mailboxes are refused.</summary>
        private sealed class ExchangeEndpoint : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly string _mailbox;

            public ExchangeEndpoint(string prefix, string mailbox)
            {
                _mailbox = mailbox;
                _listener.Prefixes.Add(prefix);
                _listener.Start();
                // Serves on a background thread while the test blocks on curl; IsBackground keeps
                // the thread from holding the process open.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Added to under a lock by the serving thread, in the order the requests arrived.
            /// </summary>
            public List<string> Requests { get; } = new List<string>();

            private void Serve()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // GetContext blocks until a request arrives; after Close in Dispose it
                        // throws HttpListenerException, which ends the loop.
                        context = _listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }

                    string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                    lock (Requests)
                    {
                        Requests.Add(request);
                    }

                    // A request without PrimarySmtpAddress counts as known, so only a request
                    // naming another mailbox is refused.
                    var mailbox = Regex.Match(request, "<PrimarySmtpAddress>([^<]*)</PrimarySmtpAddress>");
                    // Any request that is not a GetFolder is answered as a CreateItem.
                    string operation = request.Contains("<GetFolder") ? "GetFolder" : "CreateItem";
                    bool known = !mailbox.Success || mailbox.Groups[1].Value == _mailbox;
                    // Only a known GetFolder gets a folder list with a fixed folder id; an unknown
                    // mailbox gets ResponseClass Error and a message text.
                    string answer = "<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/' xmlns:m='http://schemas.microsoft.com/exchange/services/2006/messages' " +
                        "xmlns:t='http://schemas.microsoft.com/exchange/services/2006/types'><s:Body><m:" + operation + "Response><m:ResponseMessages><m:" + operation +
                        "ResponseMessage ResponseClass='" + (known ? "Success" : "Error") + "'><m:MessageText>" + (known ? "" : "No such mailbox") + "</m:MessageText>" +
                        (operation == "GetFolder" && known ? "<m:Folders><t:Folder><t:FolderId Id='inbox-1'/></t:Folder></m:Folders>" : "") +
                        "</m:" + operation + "ResponseMessage></m:ResponseMessages></m:" + operation + "Response></s:Body></s:Envelope>";
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }

        /// <summary>A new user: opens the application's start (its session becomes the application's), then logs in.</summary>
        private void Login(string cookies)
        {
            Curl("crm/start", cookies);
            Assert.Contains("\"userName\":\"SU\"", Curl("api/authentication/login", cookies, "-H", Json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]"));
        }

        /// <summary>The web session's id, which the SOAP services take.</summary>
        private string SessionId(string cookies)
        {
            // Cookie-file lines are tab-separated with the value last; the single line naming
            // u8.session holds the id.
            return File.ReadAllLines(Path.Combine(_web.Folder, cookies)).Single(l => l.Contains("u8.session")).Split('\t').Last();
        }

        /// <summary>A channel method that writes to its output, called through the JSON-RPC envelope that names what it accepts.</summary>
        private string Report(string cookies, string method, string parameter, string value)
        {
            // The value is inserted without quotes, so callers pass JSON objects or arrays.
            return Curl("api/rpc", cookies, "-H", Json, "-d", "{\"n\":\"" + method + "\",\"ac\":\"*/*\",\"ps\":[{\"n\":\"" + parameter + "\",\"v\":" + value + "}]}");
        }

        /// <summary>The text operators of the PDF's content streams (inflated).</summary>
        private static string PageText(byte[] pdf)
        {
            var text = new StringBuilder();
            // ISO-8859-1 maps each byte to one char, so string indexes are also byte offsets into
            // pdf.
            var raw = Encoding.GetEncoding("ISO-8859-1").GetString(pdf);
            // Only streams whose dictionary ends right at FlateDecode are found.
            foreach (Match stream in Regex.Matches(raw, "FlateDecode>>stream\r?\n"))
            {
                // The +2 skips the two zlib header bytes, because DeflateStream reads raw deflate
                // data; end is at the endstream keyword, so any newline before it is fed in too.
                int start = stream.Index + stream.Length + 2, end = raw.IndexOf("endstream", start, StringComparison.Ordinal);
                using (var inflated = new DeflateStream(new MemoryStream(pdf, start, end - start), CompressionMode.Decompress))
                using (var reader = new StreamReader(inflated, Encoding.GetEncoding("ISO-8859-1")))
                {
                    try
                    {
                        text.Append(reader.ReadToEnd());
                    }
                    catch (InvalidDataException)
                    {
                        // not a page's content (e.g. an image)
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// -g stops curl's URL globbing so that braces and brackets pass; -b and -c read and write
        /// the same cookie file, which keeps the session between calls.
        /// </summary>
        private string Curl(string url, string cookies, params string[] arguments)
            => _web.Curl(url, new[] { "-g", "-b", cookies, "-c", cookies }.Concat(arguments).ToArray());

        /// <summary>The body of the answer as bytes; its headers go to <paramref name="headers"/>.</summary>
        private byte[] Download(string url, string cookies, out string headers, params string[] arguments)
        {
            // The answer is saved with its headers to download.bin, which the split below relies
            // on.
            Curl(url, cookies, new[] { "-o", "download.bin" }.Concat(arguments).ToArray());
            var answer = File.ReadAllBytes(Path.Combine(_web.Folder, "download.bin"));
            // Headers end at the first blank line, and +4 skips CRLF CRLF: a match at 120 puts the
            // body at 124. With no blank line IndexOf gives -1, end becomes 3 and the 200 OK check
            // fails.
            var end = Encoding.ASCII.GetString(answer).IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4;
            // ASCII decoding gives one char per byte, so the header length is also the byte offset
            // of the body.
            headers = Encoding.ASCII.GetString(answer, 0, end);
            Assert.Contains("200 OK", headers);
            return answer.Skip(end).ToArray();
        }
    }
}
