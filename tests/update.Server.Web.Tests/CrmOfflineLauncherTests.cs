/*
 * Integration tests drive a running web program through curl. They cover the offline server's
 * station protocol, the launcher's version query, the performance monitor API and the launcher
 * handshake signed with a machine-store certificate. The first three tests share the fixture's
 * program, and each conversation keeps its session in its own cookie file, passed to curl both as
 * -c and -b. The handshake test starts a program of its own because it rewrites that program's
 * web.config. It also creates a certificate with openssl and certmgr, installs it in the machine
 * stores and removes it again in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Provider;
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// One web program, as web/settings.xml and web/offline.xml start it: the offline server at crm/services/offline
    /// (SU/crm is the offline user of station 2) and the performance monitor.
    /// </summary>
    public sealed class CrmOfflineProgram : IDisposable
    {
        /// <summary>
        /// Created once for the whole test class by xUnit's class fixture and disposed after the
        /// last test, so all tests of the class talk to the same running program.
        /// </summary>
        public WebProgram Program { get; } = new WebProgram();

        public void Dispose() => Program.Dispose();
    }

    public class CrmOfflineLauncherTests : IClassFixture<CrmOfflineProgram>
    {
        private const string Json = "Content-Type: application/json";
        private const string Offline = "crm/services/offline?Mode=";
        private readonly WebProgram _web;

        /// <summary>
        /// The assertion stops every test early with the program's start error when it has no
        /// address to call.
        /// </summary>
        public CrmOfflineLauncherTests(CrmOfflineProgram program)
        {
            _web = program.Program;
            Assert.True(_web.Address != null, _web.Error);
        }

        /// <summary>
        /// The answers carry headers, then an empty line, then the body; this returns what follows
        /// the first CRLF CRLF. With no empty line IndexOf gives -1, so the result starts at the
        /// fourth character.
        /// </summary>
        private static string Body(string answer) => answer.Substring(answer.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4);

        /// <summary>
        /// Lowercase hex without dashes, 32 characters for the 16-byte hash, the form the offline
        /// server lists and the upload checks.
        /// </summary>
        private static string Md5(byte[] data) => BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", string.Empty).ToLowerInvariant();

        /// <summary>
        /// Posts the JSON array or object to api/{method}, reading and writing the same cookie file
        /// so a login made here holds for later calls.
        /// </summary>
        private static string Call(WebProgram web, string method, string json, string cookies) =>
            Body(web.Curl("api/" + method, "-H", Json, "-d", json, "-c", cookies, "-b", cookies));

        private static void Login(WebProgram web, string cookies) =>
            Assert.Contains("\"userName\":\"SU\"", Call(web, "authentication/login", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", cookies));

        [WebFact]
        public void OfflineStationDownloadsItsConfigurationAndUploadsAChange()
        {
            // All offline calls of this test share this cookie file, so the session opened by the
            // Basic authentication below carries the later calls that send no credentials.
            const string station = "offline.cookies";
            Assert.Contains("<IsAuthenticated>false</IsAuthenticated>", _web.Curl(Offline + "TryAuthenticate", "-c", station, "-b", station));
            // Before authenticating, listing the station's files is refused with 401.
            Assert.Contains("401 Authentication required", _web.Curl(Offline + "BrowseFiles&ClientStationNumber=2&FileTypes=Configuration", "-c", station, "-b", station));
            // Only this call sends SU:crm; the answer names SU as the offline user of station 2.
            Assert.Contains("<UserName>SU</UserName><StationNumber>2</StationNumber><OfflineUser>true</OfflineUser>",
                _web.Curl(Offline + "TryAuthenticate", "-u", "SU:crm", "-c", station, "-b", station));

            // The station's configuration is exported, listed with its checksum, downloaded and acknowledged.
            Assert.Contains("<FileCount>1</FileCount>", _web.Curl(Offline + "ConfigurationInitializeExport&ClientStationNumber=2", "-c", station, "-b", station));
            // Group 1 captures the LastWriteTime and group 2 the MD5; both are sent back unchanged
            // in the acknowledgment below.
            var listed = Regex.Match(_web.Curl(Offline + "BrowseFiles&ClientStationNumber=2&FileTypes=Configuration", "-c", station, "-b", station),
                "<File FileName=\"Config_0.gz\" LastWriteTime=\"([^\"]+)\" MD5=\"([0-9a-f]{32})\" FileType=\"ExportedConfiguration\"");
            Assert.True(listed.Success);
            // curl writes the whole answer, headers included, to Config_0.gz in the program's
            // folder, where the next line reads it.
            _web.Curl(Offline + "DownloadFile&ClientStationNumber=2&FileType=Configuration&Filename=Config_0.gz", "-o", "Config_0.gz", "-c", station, "-b", station);
            var download = File.ReadAllBytes(Path.Combine(_web.Folder, "Config_0.gz"));
            // ASCII decoding turns each byte into one character, so the index found in the string
            // is also the byte offset where the body starts.
            var start = Encoding.ASCII.GetString(download).IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4;
            // The checksum in the listing must match the downloaded body alone, without the
            // headers.
            Assert.Equal(listed.Groups[2].Value, Md5(download.Skip(start).ToArray()));
            // A resumed download sends the rest from the position.
            _web.Curl(Offline + "DownloadFile&ClientStationNumber=2&FileType=Configuration&Filename=Config_0.gz&Position=20", "-o", "rest.gz", "-c", station, "-b", station);
            var rest = File.ReadAllBytes(Path.Combine(_web.Folder, "rest.gz"));
            // With Position=20 the second body must equal the first body minus its first 20 bytes.
            Assert.Equal(download.Skip(start + 20), rest.Skip(Encoding.ASCII.GetString(rest).IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4));
            _web.Curl(Offline + "DownloadFileAcknowledge&ClientStationNumber=2&FileType=Configuration&Filename=Config_0.gz&MD5=" + listed.Groups[2].Value +
                "&LastWriteTime=" + listed.Groups[1].Value, "-c", station, "-b", station);
            // After the acknowledgment the station has no configuration file left to list.
            Assert.Contains("<Files />", _web.Curl(Offline + "BrowseFiles&ClientStationNumber=2&FileTypes=Configuration", "-c", station, "-b", station));

            // A change goes to the station's input folder for the communication module, checked against its checksum.
            var change = Encoding.UTF8.GetBytes("FI x0000000100000001 City=Graz");
            // curl's @change.txt reads this file relative to the program's folder, which is where
            // it is written.
            File.WriteAllBytes(Path.Combine(_web.Folder, "change.txt"), change);
            Assert.Contains("200 OK", _web.Curl(Offline + "CommunicationUploadFile&ClientStationNumber=2&Filename=change.txt&MD5=" + Md5(change),
                "--data-binary", "@change.txt", "-c", station, "-b", station));
            // The uploaded bytes land unchanged under App_Data/offline/{station}/in.
            Assert.Equal(change, File.ReadAllBytes(Path.Combine(_web.Folder, "App_Data", "offline", "2", "in", "change.txt")));
            // A checksum of 00 cannot match any 32-character MD5, so the server refuses the upload
            // with 400.
            Assert.Contains("400 The checksum of the uploaded file doesn't match", _web.Curl(Offline + "UploadFile&ClientStationNumber=2&Filename=change.txt&MD5=00",
                "--data-binary", "@change.txt", "-c", station, "-b", station));
            // A file name climbing out with ../ is refused before anything is written.
            Assert.Contains("400 The request parameter 'Filename' must be a relative path", _web.Curl(Offline + "UploadFile&ClientStationNumber=2&Filename=../change.txt",
                "--data-binary", "@change.txt", "-c", station, "-b", station));
            // Only checks that the answer mentions the communication executable; the outcome of
            // the import itself isn't asserted.
            Assert.Contains("The communication executable", _web.Curl(Offline + "CommunicationExecute&ClientStationNumber=2&CommunicationDirection=Import", "-c", station, "-b", station));
            // No cookie and no Mode parameter: the missing argument is reported first, as 400.
            Assert.Contains("400 Missing required argument 'Mode'.", _web.Curl("crm/services/offline"));
        }

        [WebFact]
        public void LaunchersGetVersionAnswersTheVersionAndTheStationsFiles()
        {
            // Sends Basic credentials on the single call, without a cookie file, and only checks
            // the form of the version and file count.
            Assert.Matches("<Version>[0-9.]+</Version><FileCount>[0-9]+</FileCount>",
                _web.Curl(Offline + "GetVersion&ClientStationNumber=2&LauncherVersion=1.0&FileTypes=1", "-u", "SU:crm"));
        }

        [WebFact]
        public void PerformanceCountersAreListedStartedAndStopped()
        {
            // The monitor calls need a logged-in web session, kept in monitor.cookies.
            Login(_web, "monitor.cookies");
            Assert.Contains("\"Processor\"", Call(_web, "performance-monitor/get-categories", "{}", "monitor.cookies"));
            Assert.Contains("\"% Processor Time\"", Call(_web, "performance-monitor/get-counters", "[\"Processor\", \"_Total\"]", "monitor.cookies"));

            // A started counter is answered with the ids of all monitored counters; the pattern
            // requires exactly one id of hex digits and dashes.
            var started = Regex.Match(Call(_web, "performance-monitor/start-counter", "[\"Processor\", \"_Total\", \"% Processor Time\", \"red\"]", "monitor.cookies"),
                "^\\{\"monitoredCounters\":\\[\"([0-9a-f-]+)\"\\]\\}$");
            Assert.True(started.Success);
            // Stopping by that id leaves the list empty, so no counter is still running when the
            // test ends.
            Assert.Equal("{\"monitoredCounters\":[]}", Call(_web, "performance-monitor/stop-counter", "[\"" + started.Groups[1].Value + "\"]", "monitor.cookies"));
        }

        /// <summary>
        /// The launcher handshake with a certificate made with openssl and put where Mono's X509Store finds it (machine
        /// store TrustedPeople, its key pair imported by certmgr), named in the web program's web.config. The launcher's
        /// side is Belnevo.Lib.OAuth2.Provider's OAuth2 provider, joined as update.Lib.Web's WAMP server joins it.
        /// </summary>
        [WebFact]
        public void LauncherSessionsAndCommandsAreSignedWithTheAuthorizationCertificate()
        {
            // A fresh GUID-named temp folder holds the key, the PEM and the PFX, and is deleted in
            // the finally block.
            var folder = Path.Combine(Path.GetTempPath(), "launcher-cert." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            X509Certificate2 certificate = null;
            // Mono's store loses the private key of some keys (a private exponent shorter than the modulus), so such a key is made again.
            for (int attempt = 0; attempt < 10 && (certificate == null || !HasPrivateKey(certificate)); attempt++)
            {
                // A certificate whose stored copy has lost its private key is removed from My
                // before a new key is made, so no unusable copies pile up in the store.
                if (certificate != null) Store(StoreName.My, store => store.Remove(certificate));
                // A self-signed RSA 2048 certificate valid for one day, with an unencrypted key
                // because of -nodes.
                Run(folder, "openssl", "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 1 -subj /CN=crm-launcher-test");
                // The PKCS#12 file uses SHA1/3DES protection and the password test, which certmgr
                // is given below.
                Run(folder, "openssl", "pkcs12 -export -inkey key.pem -in cert.pem -out cert.pfx -passout pass:test -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                // -m imports into the machine store and -p supplies the PFX password, so the key
                // pair goes into My with its private key.
                Run(folder, "certmgr", "-add -c -m -p test My cert.pfx");
                // Loaded from the PEM, so this object holds only the public certificate; its
                // thumbprint is what HasPrivateKey looks up in My.
                certificate = new X509Certificate2(Path.Combine(folder, "cert.pem"));
            }
            // Only the public certificate goes to TrustedPeople; the private key stays with the
            // copy in My.
            Store(StoreName.TrustedPeople, store => store.Add(certificate));
            try
            {
                // A program of its own, since this test edits web.config and the restart must not
                // disturb the shared program of the other tests.
                using (var web = new WebProgram())
                {
                    Assert.True(web.Address != null, web.Error);
                    Login(web, "launcher.cookies");
                    // With the thumbprint setting still empty, the session isn't signed and the
                    // answer is JSON null.
                    Assert.Equal("null", Call(web, "launcher/sign-new-session", "[\"launcher-1\"]", "launcher.cookies"));

                    // The web program restarts when its web.config changes.
                    var config = Path.Combine(web.Folder, "web.config");
                    // Only the empty thumbprint entry is replaced; if web.config has no entry in
                    // exactly this form, nothing changes and the polling below runs out without a
                    // signature.
                    File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"AuthenticationCertificateThumbprint\" value=\"\"",
                        "key=\"AuthenticationCertificateThumbprint\" value=\"" + certificate.Thumbprint + "\""));
                    string signed = null;
                    // Polls up to 60 times, one second apart, so about a minute, until the
                    // restarted program answers with a signature.
                    for (int i = 0; i < 60 && (signed == null || !signed.Contains("signature")); i++)
                    {
                        Thread.Sleep(1000);
                        // Logs in again on every try, so each call runs in a signed-in session
                        // whatever the restart did to the earlier one.
                        Login(web, "launcher.cookies");
                        signed = Call(web, "launcher/sign-new-session", "[\"launcher-1\"]", "launcher.cookies");
                    }

                    // Group 1 is the expiration timestamp, group 2 the signature; the failure
                    // message shows the last answer.
                    var session = Regex.Match(signed, "\"expirationTimestamp\":\"(\\d+)\",\"signature\":\"([^\"]+)\"");
                    Assert.True(session.Success, signed);
                    var signatures = new AsymmetricSignatureService();
                    // The signed text is the launcher id, a colon and the timestamp; the same
                    // signature fails for launcher-2, so it binds the id.
                    Assert.True(signatures.VerifyMessageSignature("launcher-1:" + session.Groups[1].Value, session.Groups[2].Value, certificate));
                    Assert.False(signatures.VerifyMessageSignature("launcher-2:" + session.Groups[1].Value, session.Groups[2].Value, certificate));

                    // The launcher issues a token whose handshake secret only the web program can read, which signs the command.
                    var provider = new OAuth2Provider(new OAuth2Authorizer(new UniqueUserKeySeeder(new SecretGenerator()), new UniqueUserKeyRepository(),
                        new EncryptionServicesProvider(), new CertificateProvider(new X509StoreProvider()), new Thumbprint(certificate.Thumbprint)),
                        new RequestSignatureService(new HashProvider()));
                    // The client secret is a hash of a fixed prefix followed by
                    // CryptoProvider.GetSecretDate().
                    Token token = provider.GetAuthorizationToken(new TokenRequest
                    {
                        ClientId = "crm.web",
                        ClientSecret = CryptoProvider.CreateHash("BELNEVO-LAUNCHER-AUTHORIZATION-REQUEST-" + CryptoProvider.GetSecretDate())
                    }, true);
                    // The command's signature is lowercase hex; group 1 again captures the
                    // timestamp that is part of the signed data.
                    var command = Regex.Match(Call(web, "launcher/sign-command", "[{\"Wid\":\"w1\",\"Command\":\"app.open\",\"Arguments\":\"FI\",\"EncryptedHandshakeSecret\":\"" +
                        token.EncryptedHandshakeSecret + "\"}]", "launcher.cookies"), "\"expirationTimestamp\":\"(\\d+)\",\"signature\":\"([0-9a-f]+)\"");
                    // The request data joins Wid, command, arguments and timestamp with colons;
                    // changing only app.open to app.close must make the same signature fail.
                    Assert.True(provider.GetAccess(new AccessRequest { AccessToken = token.AccessToken, RequestData = "w1:app.open:FI:" + command.Groups[1].Value, HandshakeSignature = command.Groups[2].Value }));
                    Assert.False(provider.GetAccess(new AccessRequest { AccessToken = token.AccessToken, RequestData = "w1:app.close:FI:" + command.Groups[1].Value, HandshakeSignature = command.Groups[2].Value }));

                    // A handshake secret that isn't one the provider encrypted is answered with an
                    // error object instead of a signature.
                    var foreign = Call(web, "launcher/sign-command", "[{\"Wid\":\"w1\",\"Command\":\"app.open\",\"Arguments\":\"FI\",\"EncryptedHandshakeSecret\":\"AAAA\"}]", "launcher.cookies");
                    Assert.StartsWith("{\"error\":", foreign);
                }
            }
            finally
            {
                // Runs even when an assertion failed, so the machine stores never keep the test
                // certificate.
                Store(StoreName.TrustedPeople, store => store.Remove(certificate));
                Store(StoreName.My, store => store.Remove(certificate));
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Looks for the thumbprint in the machine store My, not in the object loaded from the PEM,
        /// and is true when any copy found there has its private key.
        /// </summary>
        private static bool HasPrivateKey(X509Certificate2 certificate)
        {
            bool found = false;
            // validOnly is false because a self-signed, untrusted certificate would otherwise
            // never be found.
            Store(StoreName.My, store => found = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Cast<X509Certificate2>().Any(c => c.HasPrivateKey));
            return found;
        }

        /// <summary>
        /// Opens the LocalMachine store for reading and writing, applies the change and closes the
        /// store even when the change throws.
        /// </summary>
        private static void Store(StoreName name, Action<X509Store> change)
        {
            var store = new X509Store(name, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                change(store);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Runs the tool in the given folder, reads both output streams to their end and fails the
        /// test on any non-zero exit, with the command line and its error output as the message.
        /// </summary>
        private static void Run(string folder, string tool, string arguments)
        {
            var info = new ProcessStartInfo(tool, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, tool + " " + arguments + ": " + error);
            }
        }

        /// <summary>
        /// Hands the provider the fixed thumbprint of the test certificate and always demands a
        /// handshake, so every token carries an encrypted handshake secret.
        /// </summary>
        private sealed class Thumbprint : IAuthorizationThumbprintProvider
        {
            private readonly string _thumbprint;

            public Thumbprint(string thumbprint)
            {
                _thumbprint = thumbprint;
            }

            public string GetAuthorizationThumbprint() => _thumbprint;

            public bool IsHandshakeRequired() => true;
        }
    }
}
