/*
 * Tests HttpFileTransmitter and HttpResilientDownload over real loopback HTTP. The TestHost from
 * the "host" collection supplies a working folder. Each test starts an HttpListener on a free port
 * and serves each request with HttpFileTransmitter, through the Request and Response adapters that
 * map ASP.NET's base types onto the listener's. The client side is HttpResilientDownload, or
 * HttpClient for a raw range request. Each test waits for its server task before the listener is
 * disposed.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using update.Lib.Web.Http;
using Xunit;

namespace update.Lib.Services.Tests
{
    [Collection("host")]
    public class HttpTests
    {
        private readonly TestHost _host;

        public HttpTests(TestHost host)
        {
            _host = host;
        }

        [Fact]
        public void InterruptedDownloadResumesWithRangeFromLocalServer()
        {
            // Seed 1 makes the bytes the same on every run.
            var content = new byte[100000];
            new Random(1).NextBytes(content);
            var source = Path.Combine(_host.Folder, "source.bin");
            File.WriteAllBytes(source, content);
            var target = Path.Combine(_host.Folder, "download", "target.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // A .part file holding the first 40000 bytes stands for an interrupted download. The
            // download should resume with "bytes=40000-".
            using (var part = File.Create(target + ".part"))
            {
                part.Write(content, 0, 40000);
            }

            var port = FreePort();
            string range = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // The server task answers exactly two requests in order. The first is served by
                // the transmitter, which honors Range. The second gets a plain 200 with the whole
                // content, ignoring any Range.
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    // The header is captured here and asserted only after the server task has been
                    // waited for.
                    range = context.Request.Headers["Range"];
                    new HttpFileTransmitter { FileName = source, Request = new Request(context.Request), Response = new Response(context.Response) }.Execute();
                    context.Response.Close();
                    // Then as a server that ignores Range: 200 with all the content.
                    context = listener.GetContext();
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                });

                var download = new HttpResilientDownload { Url = "http://127.0.0.1:" + port + "/source.bin", FileName = target, SuppressForceRestart = true, MaxRetries = 1 };
                download.Execute();
                Assert.Equal(content, File.ReadAllBytes(target));

                // Resumed again, the whole content of the 200 replaces the partial data instead of following it.
                File.WriteAllBytes(target + ".part", new byte[40000]);
                download.Execute();
                // Waiting ensures both requests were served and range was set before the listener
                // is disposed.
                server.Wait(TimeSpan.FromSeconds(10));
            }

            Assert.Equal("bytes=40000-", range);
            Assert.Equal(content, File.ReadAllBytes(target));
            // A finished download leaves no .part file behind.
            Assert.False(File.Exists(target + ".part"));
        }

        [Fact]
        public void SuffixRangeGivesTheLastBytes()
        {
            var source = _host.Write("suffix.txt", "0123456789");
            var port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    new HttpFileTransmitter { FileName = source, Request = new Request(context.Request), Response = new Response(context.Response) }.Execute();
                    context.Response.Close();
                });

                using (var client = new HttpClient())
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:" + port + "/suffix.txt");
                    // RangeHeaderValue(null, 4) is the suffix range "bytes=-4". Of the 10 bytes
                    // "0123456789", it asks for the last four, "6789".
                    request.Headers.Range = new RangeHeaderValue(null, 4);
                    Assert.Equal("6789", client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
                }
                server.Wait(TimeSpan.FromSeconds(10));
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port. The probe reads it and stops, freeing the
            // port for the HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>ASP.NET's request and response over an HttpListener's, for the members HttpFileTransmitter uses.</summary>
        private sealed class Request : HttpRequestBase
        {
            private readonly HttpListenerRequest _request;
            public Request(HttpListenerRequest request) { _request = request; }
            public override NameValueCollection Headers => _request.Headers;
        }

        private sealed class Response : HttpResponseBase
        {
            private readonly HttpListenerResponse _response;
            public Response(HttpListenerResponse response) { _response = response; }
            public override Stream OutputStream => _response.OutputStream;
            public override int StatusCode { get => _response.StatusCode; set => _response.StatusCode = value; }
            public override string StatusDescription { get => _response.StatusDescription; set => _response.StatusDescription = value; }
            public override string ContentType { get => _response.ContentType; set => _response.ContentType = value; }
            /// <summary>
            /// Always true, so the transmitter never stops early for a lost client.
            /// </summary>
            public override bool IsClientConnected => true;
            public override void Flush() => _response.OutputStream.Flush();

            public override void AddHeader(string name, string value)
            {
                // Content-Length is routed to ContentLength64, the property HttpListenerResponse
                // uses for the body length. Every other header is added as given.
                if (name == "Content-Length") _response.ContentLength64 = long.Parse(value);
                else _response.AddHeader(name, value);
            }
        }
    }
}
