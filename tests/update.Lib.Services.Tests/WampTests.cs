/*
 * Checks the WAMP server's token-and-signature authorization and its message serializer, using
 * in-memory connections. The test class itself serves as thumbprint provider, store provider and
 * store, so every certificate lookup yields the self-signed certificate the constructor creates
 * with OpenSSL in the host folder. The call test issues an OAuth2 token with a handshake secret
 * from the same key repository the server uses. It then connects two clients with signed hello
 * messages and sends each a call whose signature covers the call's arguments. Replies collect in
 * each client's Sent list in order: the welcome first, then the call's result or error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Interface;
using Belnevo.Lib.OAuth2.Provider;
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Web.Wamp;
using update.Lib.Web.Wamp.Dealer;
using update.Lib.Web.Wamp.Messages;
using Xunit;

namespace update.Lib.Services.Tests
{
    [Collection("host")]
    public class WampTests : IAuthorizationThumbprintProvider, IX509StoreProvider, IX509StoreProxy
    {
        /// <summary>
        /// PKCS#12 bytes of the test certificate, created anew for each instance; xUnit makes one
        /// instance per test.
        /// </summary>
        private readonly byte[] _pfx;

        public WampTests(TestHost host)
        {
            _pfx = CreatePfx(host.Folder);
        }

        // Like a store, each lookup gives a new instance: the services dispose the keys they use.
        private X509Certificate2 Certificate => new X509Certificate2(_pfx, "test");

        [Fact]
        public void ClientWithTokenCallsProcedureAndUnsignedCallIsRefused()
        {
            // A fresh container from the current application; the services added below are what
            // the server resolves for its checks.
            var services = ServiceContainerFactory.CreateContainer(Application.Current);
            // The same repository goes to the server and to the token's authorizer. This way,
            // unique user keys seeded when the token is issued are there when clients connect and
            // call.
            var repository = new UniqueUserKeyRepository();
            services.Add<IAuthorizationThumbprintProvider>(this);
            services.Add<ICertificateProvider>(new CertificateProvider(this));
            services.Add<IAsymmetricSignatureService>(new AsymmetricSignatureService());
            services.Add<IUniqueUserKeyRepository>(repository);
            var server = new WampServer(services);
            // Registers a procedure adding two integers, so a valid call with [2,3] gets 5 back.
            server.Dealer.RegisterFunc<int, int, int>("app.add", (a, b) => a + b);

            // The launcher's token, with its handshake secret, as Belnevo.Lib.OAuth2.* and Belnevo.Lib.Security.Handshake.* issue it.
            var provider = new OAuth2Provider(new OAuth2Authorizer(new UniqueUserKeySeeder(new SecretGenerator()), repository, new EncryptionServicesProvider(),
                new CertificateProvider(this), this), new RequestSignatureService(new HashProvider()));
            var secretText = CryptoProvider.CreateHash("BELNEVO-LAUNCHER-AUTHORIZATION-REQUEST-" + CryptoProvider.GetSecretDate());
            var token = provider.GetAuthorizationToken(new TokenRequest { ClientId = "crm.web", ClientSecret = secretText }, true);
            // The handshake secret arrives encrypted to the test certificate, so only the private
            // key from the PFX decrypts it; the secret then keys the per-call signatures.
            var secret = new EncryptionServicesProvider().Decrypt(token.EncryptedHandshakeSecret, Certificate);
            // Seconds since the Unix epoch plus 60, as text. A clock 1,000 seconds past the epoch
            // gives "1060", an expiry one minute ahead.
            var expires = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds + 60).ToString();
            var signer = new RequestSignatureService(new HashProvider());

            var caller = Connect(server, token, expires);
            var other = Connect(server, token, expires);
            // The signed text joins the client id, procedure, arguments and expiry with colons;
            // the caller's text matches the [2,3] its call message carries.
            caller.Receive(Call(token, expires, signer.SignRequest("w1:app.add:[2,3]:" + expires, secret)));
            // This signature covers [2,4] while the message Call builds carries [2,3], so the
            // signature does not match the call and the test expects an error reply.
            other.Receive(Call(token, expires, signer.SignRequest("w1:app.add:[2,4]:" + expires, secret)));

            var serializer = server.Serializer;
            Assert.Equal(MessageType.Welcome, serializer.DeserializeType(caller.Sent[0]));
            Assert.Equal(MessageType.Welcome, serializer.DeserializeType(other.Sent[0]));
            // The endpoint info makes the deserializer read the result argument as int, so it
            // compares equal to the boxed 5.
            Assert.Equal(5, serializer.DeserializeResult(caller.Sent[1], m => new WampEndpointInfo(null, typeof(int))).Arguments[0]);
            Assert.Equal(MessageType.Error, serializer.DeserializeType(other.Sent[1]));
            // The error URI is expected to be the text of ErrorUids.Wamp.ErrorMessage.
            Assert.Equal(ErrorUids.Wamp.ErrorMessage.ToString(), serializer.DeserializeError(other.Sent[1], null).Error);
        }

        [Fact]
        public void CallWithKeywordArgumentsOnlyKeepsThem()
        {
            var serializer = new JsonMessageSerializer();
            var message = serializer.Serialize(new CallMessage { Request = new WampId(1), Procedure = "app.add", ArgumentsKw = new Dictionary<string, object> { { "a", 2 } } });

            // The endpoint declares no positional parameter types, yet the keyword dictionary must
            // still come through.
            var call = serializer.DeserializeCall(message, m => new WampEndpointInfo(Type.EmptyTypes, null));

            // Convert.ToInt64 accepts whatever numeric type the JSON number was read back as.
            Assert.Equal(2L, Convert.ToInt64(call.ArgumentsKw["a"]));
        }

        /// <summary>
        /// Receive invokes OnMessage, and invoking a null delegate throws, so server.Connect has to
        /// run before the hello is received.
        /// </summary>
        private Client Connect(WampServer server, Token token, string expires)
        {
            var client = new Client();
            server.Connect(client);
            // A WAMP hello (message type 1) for the realm. It carries the token fields, the
            // expiry, and a signature of "w1:" plus the expiry made with the certificate's private
            // key.
            client.Receive("[1,\"realm\",{\"wid\":\"w1\",\"OAuth2AccessToken\":\"" + token.AccessToken + "\",\"OAuth2ExpiresIn\":\"" + token.ExpiresIn +
                "\",\"OAuth2RefreshToken\":\"" + token.RefreshToken + "\",\"ExpirationTimestamp\":\"" + expires + "\",\"Signature\":\"" +
                new AsymmetricSignatureService().SignMessage("w1:" + expires, Certificate) + "\"}]");
            return client;
        }

        private static string Call(Token token, string expires, string signature)
        {
            // A WAMP call (message type 48) with request id 1; the options carry identity, token,
            // expiry and signature, and the arguments are always [2,3].
            return "[48,1,{\"WebUniqueIdentifier\":\"w1\",\"OAuth2AccessToken\":\"" + token.AccessToken + "\",\"ExpirationTimestamp\":\"" + expires +
                "\",\"Signature\":\"" + signature + "\"},\"app.add\",[2,3]]";
        }

        /// <summary>An in-memory WebSocket: what the server sends is kept, what the client says is handed to the server.</summary>
        private sealed class Client : IWampWebSocketConnection, IWampWebSocketConnectionInfo
        {
            /// <summary>
            /// Every message the server sends, in order; the tests read it by position.
            /// </summary>
            public readonly List<string> Sent = new List<string>();
            public IWampWebSocketConnectionInfo ConnectionInfo => this;
            public string SubProtocol => WampServer.WampSubProtocol;
            public Action OnOpen { get; set; }
            public Action OnClose { get; set; }
            public Action<string> OnMessage { get; set; }
            public void Send(string message) => Sent.Add(message);
            /// <summary>
            /// Close hands over to the OnClose the server installed; invoking it while unset
            /// throws.
            /// </summary>
            public void Close() => OnClose();
            public void Receive(string message) => OnMessage(message);
        }

        /// <summary>
        /// Each access builds a new certificate from the same PFX, so this thumbprint matches the
        /// certificate in the store collection below.
        /// </summary>
        public string GetAuthorizationThumbprint() => Certificate.Thumbprint;
        public bool IsHandshakeRequired() => true;
        /// <summary>
        /// Whichever store is asked for, this class is returned as the store; its Open and Close do
        /// nothing.
        /// </summary>
        public IX509StoreProxy Create(StoreName storeName, StoreLocation storeLocation) => this;
        public X509Certificate2Collection Certificates => new X509Certificate2Collection(Certificate);
        public void Open(OpenFlags openFlags) { }
        public void Close() { }

        /// <summary>A throw-away self-signed certificate made with openssl (3DES-protected, as Mono reads it).</summary>
        private static byte[] CreatePfx(string folder)
        {
            // First a self-signed RSA certificate valid for one day with an unencrypted key, then
            // its export to a password-protected PKCS#12 file using SHA-1 and 3DES. Both commands
            // run inside the given folder.
            foreach (var arguments in new[] { "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 1 -subj /CN=wamp-test",
                "pkcs12 -export -inkey key.pem -in cert.pem -out cert.pfx -passout pass:test -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1" })
            {
                using (var process = Process.Start(new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true }))
                {
                    // Reading standard error to the end before waiting keeps a full pipe from
                    // blocking the child process.
                    process.StandardError.ReadToEnd();
                    process.WaitForExit();
                }
            }
            // The file is read only after both commands have exited.
            return File.ReadAllBytes(Path.Combine(folder, "cert.pfx"));
        }
    }
}
