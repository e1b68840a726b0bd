using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Linq;
using update.Server.Web.Tests;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// A copy of web/ on a fresh copy of the core stand-in's sample data, started with its run script as a user starts
    /// the web program, and logged in as SU/crm. Calls go through the JSON-RPC form of the channel handler.
    /// </summary>
    public sealed class WebRun : IDisposable
    {
        private readonly WebProgram _program;
        private readonly CookieContainer _cookies = new CookieContainer();

        public WebRun()
        {
            // A queue of its own on the Lyris sync middleware's broker, which other copies of the program may share.
            _program = new WebProgram(editSettings: settings => settings.SelectSingleNode("//consume[.='lyris.crm.contacts']").InnerText = LyrisQueue);
            if (_program.Address == null)
            {
                throw new InvalidOperationException("web/run did not start: " + _program.Error);
            }
            Post("authentication/login", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]");
        }

        public string Folder => _program.Folder;

        /// <summary>The queue that this copy's Lyris sync middleware consumer listens to.</summary>
        public string LyrisQueue { get; } = "lyris.crm.contacts." + Guid.NewGuid().ToString("N");

        public string Address => _program.Address;

        /// <summary>The core stand-in's data file, which it rewrites when data changes.</summary>
        public string DataFile => Path.Combine(Folder, "bin", "data", "crm-data.xml");

        /// <summary>The records of an info area in the data file, by record id ("StatNo-SeqNo").</summary>
        public Dictionary<string, XElement> Records(string infoAreaId)
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return XDocument.Load(DataFile).Root.Element("records").Elements("record")
                        .Where(r => (string)r.Attribute("area") == infoAreaId)
                        .ToDictionary(r => (string)r.Attribute("id"));
                }
                catch (XmlException) when (attempt < 50)
                {
                    // A consumer of the program may be rewriting the file right now: read it again once it is written.
                    Thread.Sleep(100);
                }
            }
        }

        public static string Value(XElement record, int fieldId) =>
            record.Elements("value").Where(v => (int)v.Attribute("field") == fieldId).Select(v => v.Value).FirstOrDefault();

        public static byte[] Blob(XElement record) =>
            record.Element("blob") == null ? null : Convert.FromBase64String(record.Element("blob").Value);

        /// <summary>Calls a channel method, e.g. Call("OBRAVO_D2Channel.MoveD1toD2", "d1Uid", "D1.x01", ...), and returns the answer parsed.</summary>
        public object Call(string method, params object[] parameters)
        {
            var serializer = new JavaScriptSerializer();
            var ps = new List<object>();
            for (var i = 0; i < parameters.Length; i += 2)
            {
                ps.Add(new Dictionary<string, object> { { "n", parameters[i] }, { "v", parameters[i + 1] } });
            }
            var answer = Post("rpc", serializer.Serialize(new Dictionary<string, object> { { "n", method }, { "ps", ps }, { "id", 1 } }));
            // Mono's serializer reads no bare null.
            return answer == "null" ? null : serializer.DeserializeObject(answer);
        }

        /// <summary>Posts a JSON body to api/&lt;path&gt; and returns the response body, also for an error status.</summary>
        public string Post(string path, string json)
        {
            var request = (HttpWebRequest)WebRequest.Create(Address + "api/" + path);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.CookieContainer = _cookies;
            var body = Encoding.UTF8.GetBytes(json);
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            _program.Dispose();
        }
    }

    [CollectionDefinition("web")]
    public sealed class WebCollection : ICollectionFixture<WebRun>
    {
    }
}
