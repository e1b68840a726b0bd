/*
 * Checks end to end that contact update messages put on the program's queue over STOMP reach its
 * consumer, which writes field 200 of matching records into the data file. Send opens a new TCP
 * connection for each message and performs CONNECT, SEND with a receipt, and DISCONNECT. Because
 * the consumer works asynchronously, WaitForOptIn polls the data file through WebRun. The class
 * shares the "web" collection fixture, so it uses the same running program and data as the other
 * classes in that collection.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// update.PlugIns.Lyris.SyncMiddleware.Consumer in the web program: contact updates of the Lyris sync middleware, put on the program's queue of the local
    /// ActiveMQ broker (STOMP on 127.0.0.1:61613, which must run before the program starts), reach its consumer, which
    /// sets the double opt-in field (200, the configuration's Lyris.DoubleOptinMapping FI:1=200|KP:1=200|PE:1=200) of the company that
    /// has the contact's e-mail address. The sample configuration's Lyris site is "site1".
    /// </summary>
    [Collection("web")]
    public class LyrisConsumerTests
    {
        /// <summary>
        /// {0} is the site id, {1} the contact's e-mail and {2} the value of demographic 1, which
        /// the tests read back as field 200.
        /// </summary>
        private const string Update =
            "<ContactDataUpdateMessage xmlns=\"http://www.example.org/JMSMessageFormat\" SiteID=\"{0}\" MailingListID=\"ml1\">" +
            "<ContactUpdateDetail Email=\"{1}\" Status=\"ACTIVE\" DoubleOptin=\"true\" TimeStamp=\"2026-12-14T04:00:00\">" +
            "<Demographics><Demographic ID=\"1\" Value=\"{2}\"/></Demographics></ContactUpdateDetail></ContactDataUpdateMessage>";

        private readonly WebRun _web;

        public LyrisConsumerTests(WebRun web)
        {
            _web = web;
        }

        [BrokerFact]
        public void ADoubleOptInOnTheQueueSetsTheOptInOfTheCompanyWithThatAddressButNotForAnotherSite()
        {
            Send(string.Format(Update, "another-site", "info@acme.example", "from another site"));
            Send(string.Format(Update, "site1", "info@nordwind.example", "confirmed"));

            Assert.Equal("confirmed", WaitForOptIn("FI", "1-2"));
            // Record 1-1 has the other-site message's address, yet it gets no value in field 200.
            Assert.Null(WebRun.Value(_web.Records("FI")["1-1"], 200));
        }

        [BrokerFact]
        public void ADoubleOptInOfAPersonsAddressSetsItsOptInAndAnUnknownAddressBecomesAPerson()
        {
            Send(string.Format(Update, "site1", "nobody@unknown.example", "new"));
            Send(string.Format(Update, "site1", "anna.berger@example.com", "confirmed"));

            Assert.Equal("confirmed", WaitForOptIn("PE", "1-1"));
            // The unknown address has no record, so a new PE record appears with the address in
            // field 5 and the sent value in field 200.
            Assert.Contains(_web.Records("PE").Values, r => WebRun.Value(r, 5) == "nobody@unknown.example" && WebRun.Value(r, 200) == "new");
        }

        private string WaitForOptIn(string area, string record)
        {
            // 100 tries at 200 ms each wait up to about 20 seconds; on timeout it returns null,
            // and the caller's assert then fails.
            for (var i = 0; i < 100; i++)
            {
                var value = WebRun.Value(_web.Records(area)[record], 200);
                if (value != null)
                {
                    return value;
                }
                Thread.Sleep(200);
            }
            return null;
        }

        private void Send(string body)
        {
            // Each message gets its own connection, so no session state carries over between
            // sends.
            using (var client = new TcpClient("127.0.0.1", 61613))
            {
                var stream = client.GetStream();
                // Every STOMP frame ends with a NUL byte, and an empty line separates the headers
                // from the body.
                Write(stream, "CONNECT\naccept-version:1.2\nhost:127.0.0.1\n\n\0");
                if (!Read(stream).StartsWith("CONNECTED"))
                {
                    throw new IOException("the broker refused the connection");
                }
                // "receipt:1" asks the broker for a RECEIPT frame; reading that frame before
                // DISCONNECT ensures the broker has taken the message.
                Write(stream, "SEND\ndestination:/queue/" + _web.LyrisQueue + "\nreceipt:1\n\n" + body + "\0");
                Read(stream);
                Write(stream, "DISCONNECT\n\n\0");
            }
        }

        private static void Write(Stream stream, string frame)
        {
            var bytes = Encoding.UTF8.GetBytes(frame);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Read(Stream stream)
        {
            var text = new StringBuilder();
            int b;
            // Reads one frame byte by byte until its NUL terminator; the loop also stops at the
            // end of the stream (-1). Each byte is cast straight to a char.
            while ((b = stream.ReadByte()) > 0)
            {
                text.Append((char)b);
            }
            // STOMP allows line breaks between frames, so they are trimmed for the caller's
            // StartsWith("CONNECTED") check.
            return text.ToString().TrimStart('\n', '\r');
        }
    }

    /// <summary>A test that needs Debian's ActiveMQ broker; it skips itself only when activemq is not installed.</summary>
    public sealed class BrokerFactAttribute : FactAttribute
    {
        public BrokerFactAttribute()
        {
            // The check runs when the attribute is constructed during test discovery and looks
            // only for the jar file. If the jar is present but no broker listens, the test fails
            // instead of skipping.
            if (!File.Exists("/usr/share/activemq/bin/activemq.jar"))
            {
                Skip = "ActiveMQ broker is not installed (apt-get install -y activemq, STOMP connector on 127.0.0.1:61613).";
            }
        }
    }
}
