// Stands in for the social community service and its outbound social dispatcher, which the CRM's social parts
// (update.Crm.Social, update.LoopClient) call over REST and which cannot be had here. Runs on 127.0.0.1:
//   mono SocialCommunity.exe [settings.xml=web/settings.xml] [community.xml=data/community.xml beside the exe]
// It listens at the URLs that the settings section Social names (SOCIAL_CL_APIURL for the community,
// SOCIAL_SD_APIURL for the dispatcher), checks the keys it names, keeps sites, stages, members, posts and sent
// messages in memory (seeded from community.xml), prints each change, and runs until it is killed.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SocialCommunity
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var settingsFile = args.Length > 0 ? args[0] : Path.Combine("web", "settings.xml");
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "community.xml");
            var social = XDocument.Load(settingsFile).Root.Element("Social");
            if (social == null) throw new InvalidOperationException("The settings file " + settingsFile + " has no section Social.");
            Func<string, string, string> setting = (name, defaultValue) => (string)social.Element(name) ?? defaultValue;

            var communityUrl = Prefix(setting("SOCIAL_CL_APIURL", null), "SOCIAL_CL_APIURL");
            var dispatcherUrl = Prefix(setting("SOCIAL_SD_APIURL", null), "SOCIAL_SD_APIURL");
            var community = new Community(XDocument.Load(dataFile).Root, setting("SOCIAL_CL_APIKEY", "not-configured"), setting("SOCIAL_CL_TENANTID", null), communityUrl);
            var dispatcher = new Dispatcher(setting("SOCIAL_SD_AuthToken", "not-configured"), setting("SOCIAL_SD_APIKEY", "not-configured"));

            var listener = new HttpListener();
            listener.Prefixes.Add(communityUrl);
            if (dispatcherUrl != communityUrl) listener.Prefixes.Add(dispatcherUrl);
            listener.Start();
            Console.WriteLine("Community at " + communityUrl + ", dispatcher at " + dispatcherUrl + "; stop it with Ctrl+C.");
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context, communityUrl, community, dispatcherUrl, dispatcher));
            }
        }

        /// <summary>The listener prefix of a configured URL; only 127.0.0.1 is served.</summary>
        private static string Prefix(string url, string name)
        {
            if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("The settings section Social has no " + name + ".");
            var uri = new Uri(url.EndsWith("/") ? url : url + "/");
            if (uri.Host != "127.0.0.1") throw new InvalidOperationException(name + " must point at 127.0.0.1, not " + uri.Host + ".");
            return uri.ToString();
        }

        private static void Serve(HttpListenerContext context, string communityUrl, Community community, string dispatcherUrl, Dispatcher dispatcher)
        {
            Reply reply;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var request = context.Request;
                var url = request.Url.GetLeftPart(UriPartial.Path);
                var data = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                if (url.StartsWith(communityUrl, StringComparison.Ordinal))
                    reply = community.Handle(request.HttpMethod, url.Substring(communityUrl.Length), request.Headers, data);
                else if (url.StartsWith(dispatcherUrl, StringComparison.Ordinal))
                    reply = dispatcher.Handle(request.HttpMethod, url.Substring(dispatcherUrl.Length), request.Headers, data);
                else
                    reply = Reply.Error(404, "No service at " + url + ".");
            }
            catch (JsonException e)
            {
                reply = Reply.Error(400, "The body is no JSON object: " + e.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply.Body));
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            Console.WriteLine("{0} {1} -> {2}{3}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, reply.Status, reply.Status >= 400 ? " " + reply.Body["Message"] : "");
        }
    }

    /// <summary>An HTTP status and a JSON object to answer with.</summary>
    public sealed class Reply
    {
        public int Status;
        public JObject Body;

        public static Reply Ok(object body)
        {
            return new Reply { Status = 200, Body = JObject.FromObject(body) };
        }

        public static Reply Error(int status, string message)
        {
            return new Reply { Status = status, Body = new JObject { ["Message"] = message } };
        }
    }
}
