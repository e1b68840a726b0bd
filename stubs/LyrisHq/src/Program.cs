// Stands in for the Lyris HQ e-mail marketing server's HTTP API, which the CRM's Lyris services (update.Crm.Application's
// LyrisAPIService) call and which cannot be had here. Runs on 127.0.0.1:
//   mono LyrisHq.exe [Config_0.xml=web/system/Config_0.xml] [lyris.xml=data/lyris.xml beside the exe]
// It listens at the configuration's Lyris.Host value, checks the site id (Lyris.SiteID) and API password
// (Lyris.APIPassword) of each request, keeps mailing lists, demographics, contacts, messages and segments in memory
// (seeded from lyris.xml), prints each call, and runs until it is killed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace LyrisHq
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var configFile = args.Length > 0 ? args[0] : Path.Combine("web", "system", "Config_0.xml");
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "lyris.xml");
            var values = XDocument.Load(configFile).Descendants("WebConfigParameterValue")
                .ToDictionary(e => (string)e.Attribute("Name"), e => (string)e.Element("Value") ?? string.Empty);
            Func<string, string> setting = name =>
            {
                string value;
                if (!values.TryGetValue(name, out value) || value.Length == 0) throw new InvalidOperationException("The configuration " + configFile + " has no " + name + ".");
                return value;
            };

            var uri = new Uri(setting("Lyris.Host").TrimEnd('/') + "/");
            if (uri.Host != "127.0.0.1") throw new InvalidOperationException("Lyris.Host must point at 127.0.0.1, not " + uri.Host + ".");
            var api = new Api(XDocument.Load(dataFile).Root, setting("Lyris.SiteID"), setting("Lyris.APIPassword"));

            var listener = new HttpListener();
            listener.Prefixes.Add(uri.ToString());
            listener.Start();
            Console.WriteLine("Lyris HQ API at " + uri + "API/mailing_list.html; stop it with Ctrl+C.");
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context, api));
            }
        }

        // A call is a form POST to API/mailing_list.html with type, activity and input (the DATASET document).
        private static void Serve(HttpListenerContext context, Api api)
        {
            XElement reply;
            int status = 200;
            string type = null, activity = null;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                type = form["type"];
                activity = form["activity"];
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/API/mailing_list.html", StringComparison.Ordinal))
                {
                    status = 404;
                    reply = Api.Error("No API at " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + ".");
                }
                else
                {
                    reply = api.Handle(type, activity, XElement.Parse(form["input"] ?? "<DATASET />"));
                }
            }
            catch (System.Xml.XmlException e)
            {
                reply = Api.Error("The input is no DATASET document: " + e.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            Console.WriteLine("{0} {1} -> {2} {3}", type, activity, (string)reply.Element("TYPE"), (string)reply.Element("DATA"));
        }
    }
}
